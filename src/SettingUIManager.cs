/*
 * Runs the settings screen: three on/off toggles (sound, music, notifications) and a choice
 * between two operation modes, all stored on the shared GameContext singleton. Start subscribes
 * OnHandleAction to the global UIActionHandler and copies the saved mode number into
 * Game.operMode; OnDestroy removes that subscription. Every handled event changes a context value
 * and then calls RefreshButtons, which redraws all the controls from those values. The finger hint
 * stays visible until one of the mode buttons has been pressed.
 */
using UnityEngine;
using jalriNor.UI;
using jalriNor.Cs;
using jalriNor.Unity;

public class SettingUIManager : AbsUI 
{
    public GameObject soundButton;
    public GameObject musicButton;
    public GameObject notifButton;
    public GameObject soundCircle;
    public GameObject musicCircle;
    public GameObject notifCircle;
	public GameObject finger;
    public float circleOn;
    public float circleOff;
    public GameObject slideButton;
    public GameObject clickButton;

	void Awake()
	{
        isShowFeatureView = true;
	}

    // Use this for initialization
    void Start()
    {
        UIActionHandler.Instance.onHandleAction += OnHandleAction;
		// opermode 0 maps to Throw and any other value maps to SightStar; OnHandleAction writes
		// these same numbers back.
		if (Singleton<GameContext>.Instance.opermode == 0)
		{
			Game.operMode = Game.OperMode.Throw;
		}
		else
		{
			Game.operMode = Game.OperMode.SightStar;
		}
    }

    public void OnDestroy()
    {
        UIActionHandler.Instance.onHandleAction -= OnHandleAction;
    }

	public override void Show()
	{
		base.Show();
		RefreshButtons();

		// Once setting_mode_pressed is true, the hint stays hidden on every later Show.
		finger.active = !Singleton<GameContext>.Instance.setting_mode_pressed;
		if (finger.active)
		{
			// The hint's x offset is 0.76 in Throw mode and 0.27 in SightStar mode.
			if (Game.operMode == Game.OperMode.Throw)
			{
				finger.GetComponent<UIAnchor>().relativeOffset.x = 0.76f;
			}
			else
			{
				finger.GetComponent<UIAnchor>().relativeOffset.x = 0.27f;
			}
		}
	}

	/// <summary>
	/// Redraws everything from the current state rather than from the event that fired, so the
	/// order in which toggles change does not matter. Each knob sits at circleOn or circleOff
	/// depending on its flag. The selected mode's button is drawn block_green and the other one
	/// block_blue.
	/// </summary>
	void RefreshButtons()
	{
		soundButton.GetComponent<UIImageButton>().SetSprite(Singleton<GameContext>.Instance.soundon, "on_bg1", "on_button1");
        musicButton.GetComponent<UIImageButton>().SetSprite(Singleton<GameContext>.Instance.musicon, "on_bg1", "on_button1");
        notifButton.GetComponent<UIImageButton>().SetSprite(Singleton<GameContext>.Instance.notificationon, "on_bg1", "on_button1");
        soundCircle.GetComponent<UIAnchor>().relativeOffset.x = Singleton<GameContext>.Instance.soundon ? circleOn : circleOff;
        musicCircle.GetComponent<UIAnchor>().relativeOffset.x = Singleton<GameContext>.Instance.musicon ? circleOn : circleOff;
        notifCircle.GetComponent<UIAnchor>().relativeOffset.x = Singleton<GameContext>.Instance.notificationon ? circleOn : circleOff;
        soundCircle.GetComponent<UISprite>().spriteName = Singleton<GameContext>.Instance.soundon ? "on_txt3button_off" : "on_txt1button_off";
        musicCircle.GetComponent<UISprite>().spriteName = Singleton<GameContext>.Instance.musicon ? "on_txt3button_off" : "on_txt1button_off";
        notifCircle.GetComponent<UISprite>().spriteName = Singleton<GameContext>.Instance.notificationon ? "on_txt3button_off" : "on_txt1button_off";
        clickButton.GetComponent<UISprite>().spriteName = Game.operMode == Game.OperMode.SightStar ? "block_green" : "block_blue";
        slideButton.GetComponent<UISprite>().spriteName = Game.operMode == Game.OperMode.Throw ? "block_green" : "block_blue";
	}

    /// <summary>
    /// Returns true for every event name, including names that match no case below. Each mode
    /// button sets both Game.operMode and the saved opermode so that Start restores the same choice
    /// later, logs the choice, and hides the hint for good.
    /// </summary>
    public virtual bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        switch (uiEvent.name)
        {
            case "main_operation_button1":
                Game.operMode = Game.OperMode.Throw;
                Singleton<GameContext>.Instance.opermode = 0;
                RefreshButtons();
                Singleton<FlurryLogger>.Instance.Mode_Sliding(1);
                Singleton<GameContext>.Instance.setting_mode_pressed = true;
                finger.active = false;
                break;
            case "main_operation_button2":
                Game.operMode = Game.OperMode.SightStar;
                Singleton<GameContext>.Instance.opermode = 1;
                RefreshButtons();
                Singleton<GameContext>.Instance.setting_mode_pressed = true;
                Singleton<FlurryLogger>.Instance.Mode_Clicking(1);
                finger.active = false;
                break;
            case "main_on_bg1":
                {
                    Singleton<GameContext>.Instance.soundon = !Singleton<GameContext>.Instance.soundon;
                    RefreshButtons();
                }
                break;
            // Besides flipping the flag, this case acts on playback at once: it stops all music or
            // starts the m_ingame track.
            case "main_on_bg2":
                {
                    Singleton<GameContext>.Instance.musicon = !Singleton<GameContext>.Instance.musicon;
                    if (!Singleton<GameContext>.Instance.musicon)
                    {
                        SoundManager.Instance.StopAllMusic();
                    }
                    else
                    {
                        SoundManager.Instance.PlayMusic("m_ingame");
                    }
                    RefreshButtons();
                }
                break;
            case "main_on_bg3":
                {
                    Singleton<GameContext>.Instance.notificationon = !Singleton<GameContext>.Instance.notificationon;
                    RefreshButtons();
                }
                break;
        }

        return true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
