/*
 * Runs the shop screen, which has three tabs (darts list, boards list, pattern panel) and buttons
 * to buy the snooker and golf modes. OnHandleAction shows exactly one tab's object and hides the
 * other two, then calls UpdateBtn to highlight the matching tab button. Show always reopens on the
 * darts tab. Refresh grays out the mode buttons for modes that GameContext marks as owned.
 */
using UnityEngine;
using jalriNor.UI;
using jalriNor.Cs;
using jalriNor.Unity;

public class ShopUIManager : AbsUI
{
    public GameObject dartScroll;
    public GameObject boardScroll;
    public GameObject pattern;
    public UILabel lbCoin;

    public GameObject pnMain;
    public GameObject golfButton;
    public GameObject snookerButton;

	public UISprite btDart;
	public UISprite btBoard;
	public UISprite btMode;
	public UILabel lbDart;
	public UILabel lbBoard;
	public UILabel lbMode;
	public Color lightColor;
	public Color darkColor;

    public UILabel lbSnooker;
    public UILabel lbGolf;

	bool inited;
	void Awake()
	{
        isShowFeatureView = true;
	}
	void Start()
	{
		UIActionHandler.Instance.onHandleAction += OnHandleAction;
	}

    public void OnDestroy()
    {
        UIActionHandler.Instance.onHandleAction -= OnHandleAction;
    }

    public virtual bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        switch (uiEvent.name)
        {
            case "shop_darts_button":
                {
					dartScroll.SetActiveRecursively(true);
					// The scroll view is shifted by the difference between 105 and its current
					// local y, so the list returns to the same position each time the tab opens.
					// For example, a list at y 300 moves by -195.
					dartScroll.GetComponent<UIScrollView>().MoveRelative(new Vector3(0, 105 - dartScroll.transform.localPosition.y, 0));
					boardScroll.SetActiveRecursively(false);
					pattern.SetActiveRecursively(false);
					initDarts = true;
					UpdateBtn();
                }
                break;
            case "shop_board_button":
                {
					dartScroll.SetActiveRecursively(false);
                    boardScroll.SetActiveRecursively(true);
					pattern.SetActiveRecursively(false);
                    // Same scroll reset as the darts tab, but to y 98. MainUi's boardMode is set
                    // to -1 before the item refresh.
                    boardScroll.GetComponent<UIScrollView>().MoveRelative(new Vector3(0, 98 - boardScroll.transform.localPosition.y, 0));
					MainUi.boardMode = -1;
					MainUi.Instance.RefreshAllItem(true, true, false);
					initBoards = true;
					UpdateBtn();
                }
                break;
            case "shop_Pattern_button":
                {
					dartScroll.SetActiveRecursively(false);
					boardScroll.SetActiveRecursively(false);
					pattern.SetActiveRecursively(true);
					Refresh();
					UpdateBtn();
                }
                break;

            case "shop_buy_snooker":
                {
                    // A purchase is only started when the mode is not yet owned. Refresh right
                    // after it changes the button only if the ownership flag is already true by
                    // then.
                    if (!Singleton<GameContext>.Instance.mode_snooker)
                    {
                        DoodlePlatform.Purchase(6);
						Refresh();
                    }
                }
                break;
            case "shop_buy_golf":
                {
                    if (!Singleton<GameContext>.Instance.mode_golf)
                    {
                        DoodlePlatform.Purchase(7);
						Refresh();
                    }
                }
                break;
        }

        return true;
    }

	bool initDarts;
	bool initBoards;

	/// <summary>
	/// The active tab's button is drawn block_green with lightColor text; the other two use
	/// block_blue and darkColor.
	/// </summary>
	void UpdateBtn()
	{
		btBoard.spriteName = boardScroll.active ? "block_green" : "block_blue";
		btDart.spriteName = dartScroll.active ? "block_green" : "block_blue";
		btMode.spriteName = pattern.active ? "block_green" : "block_blue";

		lbBoard.color = boardScroll.active ? lightColor : darkColor;
		lbDart.color = dartScroll.active ? lightColor : darkColor;
		lbMode.color = pattern.active ? lightColor : darkColor;

	}

    // Update is called once per frame
    void Update()
    {
    }

    public override bool Hide()
    {
		return base.Hide();
    }

    /// <summary>
    /// Always resets to the darts tab: the darts list is active, the other two are hidden, and the
    /// list is scrolled back to y 105, whatever tab was open before.
    /// </summary>
    public override void Show()
    {
        gameObject.active = true;
        pnMain.SetActiveRecursively(true);
        dartScroll.SetActiveRecursively(true);
		boardScroll.SetActiveRecursively(false);
		pattern.SetActiveRecursively(false);
		MainUi.Instance.RefreshAllItem(true, false, false);
		dartScroll.GetComponent<UIScrollView>().MoveRelative(new Vector3(0, 105 - dartScroll.transform.localPosition.y, 0));

        inited = true;
		UpdateBtn();
		Refresh();
    }

	/// <summary>
	/// This only turns buttons to their owned look; it never restores the buyable look when a flag
	/// is false.
	/// </summary>
	public void Refresh()
	{
		if (Singleton<GameContext>.Instance.mode_snooker)
		{
			snookerButton.GetComponent<UISprite>().spriteName = "block_gray";
			lbSnooker.text = "Owned";
			lbSnooker.effectStyle = UILabel.Effect.None;
		}
		if (Singleton<GameContext>.Instance.mode_golf)
		{
			golfButton.GetComponent<UISprite>().spriteName = "block_gray";
			lbGolf.text = "Owned";
			lbGolf.effectStyle = UILabel.Effect.None;
		}
	}
}
