/*
 * Builds the stage-select grid and starts stages. Awake copies a row template with three cells
 * once per three stages, renames each cell StageCell_N, and removes the slots past the last stage.
 * Refresh locks, marks or highlights the cells from stage_pass. OnHandleAction starts a stage, or
 * for a repeat challenge stage asks for 100 coins through a dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using jalriNor.UI;
using jalriNor.Cs;
using jalriNor.Unity;
using jalriNor.Excel;

public class StageChooseUIManager : AbsUI
{
	public static int MAX_STAGE = 99;
	public GameObject stageCell;
	public UIScrollView scrollView;
	public Color specilColor;
	public GameObject kuangPrefab;

	GameObject frame;
	UIAnchor frameAnchor;
	List<UISprite> btnList = new List<UISprite>();
	List<UILabel> numList = new List<UILabel>();
	List<UISprite> passList = new List<UISprite>();

	void Awake()
	{
        isShowFeatureView = true;
		MAX_STAGE = Singleton<ConfigData>.Instance.GetStageList().Count;

		// With 99 stages this makes 34 rows. The last row would hold stages 100 to 102, so all
		// three of its slots are destroyed.
		for (int i = 0; i < MAX_STAGE / 3 + 1; i ++)
		{
			GameObject row = (GameObject)Instantiate(stageCell);
			row.transform.parent = stageCell.transform.parent;
			for (int j = 1; j < 4; j ++)
			{
				int num = i * 3 + j;
				if (num > MAX_STAGE)
				{
					GameObject t = row.transform.FindChild("StageCell_" + j).gameObject;
					Destroy(t);
					t = row.transform.FindChild("StageNum_" + j).gameObject;
					Destroy(t);
					t = row.transform.FindChild("StagePass_" + j).gameObject;
					Destroy(t);
				}
				else
				{
					GameObject t = row.transform.FindChild("StageCell_" + j).gameObject;
					t.name = "StageCell_" + num;
					// Every fifth stage (5, 10, …) gets the challenge sprite and specilColor.
					if (num % 5 == 0)
					{
						t.GetComponent<UISprite>().spriteName = "challengeButton_2";
					}
					btnList.Add(t.GetComponent<UISprite>());

					t = row.transform.FindChild("StageNum_" + j).gameObject;
					t.GetComponent<UILabel>().text = "" + num;
					if (num % 5 == 0)
					{
						t.GetComponent<UILabel>().color = specilColor;
					}
					numList.Add(t.GetComponent<UILabel>());

					t = row.transform.FindChild("StagePass_" + j).gameObject;
					passList.Add(t.GetComponent<UISprite>());
				}
			}
		}

		Destroy(stageCell);

		frame = Instantiate(kuangPrefab) as GameObject;
		frameAnchor = frame.GetComponent<UIAnchor>();
		// The frame is stretched to the size of the first cell and stays hidden until Show.
		frame.GetComponent<UIStretch>().container = btnList[0].gameObject;
		frame.active = false;
	}

	void Refresh()
	{
		int stage_pass = Singleton<GameContext>.Instance.stage_pass;	
		for (int i = 0; i < btnList.Count; i ++)
		{
			// stage_pass is used as a zero-based index: the cell at that index is the next
			// playable one. Cells before it show the pass mark, and cells after it are locked,
			// grey and unnumbered.
			btnList[i].spriteName = i > stage_pass ? "btn_ch_lo" : (i % 5 == 4 ? "btn_ch_sp" : "btn_ch_no");
			passList[i].enabled = i < stage_pass;
			btnList[i].color = i <= stage_pass ? Color.white : Color.grey;
			numList[i].enabled = i <= stage_pass;
		}

		// When every stage is passed there is no next cell, so the frame stays where it was.
		if (stage_pass < btnList.Count)
        {
            frameAnchor.container = btnList[stage_pass].gameObject;
            frame.transform.parent = btnList[stage_pass].transform;
        }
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
        Debug.Log(uiEvent.name);
		if (uiEvent.name.StartsWith("StageCell"))
		{
			// StageCell_ is 10 characters long, so StageCell_12 gives index 11.
			int index = int.Parse(uiEvent.name.Substring(10, uiEvent.name.Length - 10)) - 1;
			if (index > Singleton<GameContext>.Instance.stage_pass)
			{
				return false;
			}

			StageGame.LevelIndex = index;
			// Index 4, 9, … is a challenge stage; if it was already played today, the dialog asks
			// for 100 coins instead of loading.
			if (StageGame.LevelIndex % 5 == 4)
			{
				StageInfo info = Singleton<ConfigData>.Instance.GetStageList()[StageGame.LevelIndex];
				if (info.TodayPlayed)
				{
					MainUi.Instance.ShowDialog(false, "use 100 coins to get another chance");
					return true;
				}
			}
			Loading.type = 4;
			Application.LoadLevel("Loading");
		}
		else if (uiEvent.name.Equals("main_dialog_stage_play"))
		{
			// The coin check uses the stage index saved by the earlier click. Index % 10 == 4
			// selects the Balloon logging and shop tab; other challenge stages use Wheel.
			if (Singleton<GameContext>.Instance.coins >= 100)
			{
				Loading.type = 4;
				Application.LoadLevel("Loading");

				Singleton<GameContext>.Instance.coins -= 100;
				Singleton<FlurryLogger>.Instance.Cash_Consume("Stage_Another_Chance", 100);
				if (StageGame.LevelIndex % 10 == 4)
				{
					Singleton<FlurryLogger>.Instance.Buy_Balloon("" + (StageGame.LevelIndex + 1));
				}
				else
				{
					Singleton<FlurryLogger>.Instance.Buy_Wheel("" + (StageGame.LevelIndex + 1));
				}
			}
			else
			{
				if (StageGame.LevelIndex % 10 == 4)
				{
					MainUi.Instance.ShowShop("Ballon");
				}
				else
				{
					MainUi.Instance.ShowShop("Wheel");
				}
			}
		}

		return true;
	}

	void Update()
	{
		
	}
	
	public override void Show()
	{
		frame.active = true;
		gameObject.SetActiveRecursively(true);
		Refresh();
		Vector3 pos = scrollView.transform.localPosition;
		// Scrolls so the next stage's row is in view, but never past MAX_STAGE / 3 - 5 rows. For
		// example, stage_pass 10 gives row 3, a shift of 646 minus the current y.
		int row = Singleton<GameContext>.Instance.stage_pass / 3;
		if (row > MAX_STAGE / 3 - 5)
		{
			row = MAX_STAGE / 3 - 5;
		}
		scrollView.MoveRelative(new Vector3(0, 360 - pos.y + 107 * row - 35, 0));
	}
}
