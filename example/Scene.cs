// The host's part of Unity: builds the menu scene in code, as Unity would load it, then activates it.
using UnityEngine;
using jalriNor.UI;

public static class Scene
{
	public static GameObject Build()
	{
		GameObject root = new GameObject("UI Root");
		// The root stays inactive while the tree is built, so neither AddComponent nor parenting
		// wakes anything and no Awake runs before the fields below are set. Activating the root at
		// the end wakes the whole tree at once, and the following frame runs every Start.
		root.active = false;

		StageChooseUIManager stage = Add<StageChooseUIManager>("stage", root);
		StageBlocksScroll blocks = Add<StageBlocksScroll>("stage_grid", stage.gameObject);
		blocks.pnCellGroup = blocks.gameObject;
		blocks.gameObject.AddComponent<UIAnchor>();
		stage.scrollView = blocks.gameObject.AddComponent<UIScrollView>();
		// A single template row: the loop runs j = 1, 2, 3 and gives it StageCell, StageNum and
		// StagePass children with those suffixes, each cell being a button.
		stage.stageCell = Add("stage_row", blocks.gameObject);
		for (int j = 1; j < 4; j ++)
		{
			Button("StageCell_" + j, stage.stageCell);
			Add<UILabel>("StageNum_" + j, stage.stageCell);
			Add<UISprite>("StagePass_" + j, stage.stageCell).spriteName = "stage_pass";
		}
		stage.specilColor = new Color(1, 0.8f, 0, 1);
		// The frame object is deactivated after its anchor is added, so it starts hidden and
		// GameObject.Find cannot see it.
		stage.kuangPrefab = Add<UIStretch>("stage_frame", root).gameObject;
		stage.kuangPrefab.AddComponent<UIAnchor>();
		stage.kuangPrefab.active = false;

		SettingUIManager setting = Add<SettingUIManager>("setting", root);
		GameObject[] toggles = new GameObject[3];
		GameObject[] circles = new GameObject[3];
		// The toggles are made in the order sound, music, notification: index 0 is named
		// main_on_bg1 and its circle main_on_circle1, and each circle is a child of its toggle.
		for (int i = 0; i < 3; i ++)
		{
			toggles[i] = Button("main_on_bg" + (i + 1), setting.gameObject).gameObject;
			toggles[i].AddComponent<UIImageButton>();
			circles[i] = Add<UISprite>("main_on_circle" + (i + 1), toggles[i]).gameObject;
			circles[i].AddComponent<UIAnchor>();
		}
		setting.soundButton = toggles[0];
		setting.musicButton = toggles[1];
		setting.notifButton = toggles[2];
		setting.soundCircle = circles[0];
		setting.musicCircle = circles[1];
		setting.notifCircle = circles[2];
		setting.circleOn = 0.7f;
		setting.circleOff = 0.3f;
		setting.slideButton = Button("main_operation_button1", setting.gameObject).gameObject;
		setting.clickButton = Button("main_operation_button2", setting.gameObject).gameObject;
		setting.finger = Add<UIAnchor>("setting_finger", setting.gameObject).gameObject;

		ShopUIManager shop = Add<ShopUIManager>("shop", root);
		// Everything in the shop hangs under shop_main; each tab's label is a child of its tab
		// button, and each price label is a child of its buy button.
		shop.pnMain = Add("shop_main", shop.gameObject);
		shop.lbCoin = Add<UILabel>("shop_coins", shop.pnMain);
		shop.btDart = Button("shop_darts_button", shop.pnMain);
		shop.btBoard = Button("shop_board_button", shop.pnMain);
		shop.btMode = Button("shop_Pattern_button", shop.pnMain);
		shop.lbDart = Add<UILabel>("shop_darts_text", shop.btDart.gameObject);
		shop.lbBoard = Add<UILabel>("shop_board_text", shop.btBoard.gameObject);
		shop.lbMode = Add<UILabel>("shop_Pattern_text", shop.btMode.gameObject);
		shop.lightColor = Color.white;
		shop.darkColor = Color.grey;
		shop.dartScroll = List("shop_darts", shop.pnMain);
		shop.boardScroll = List("shop_boards", shop.pnMain);
		shop.pattern = Add("shop_pattern", shop.pnMain);
		shop.snookerButton = Button("shop_buy_snooker", shop.pattern).gameObject;
		shop.golfButton = Button("shop_buy_golf", shop.pattern).gameObject;
		shop.lbSnooker = Add<UILabel>("shop_snooker_price", shop.snookerButton);
		shop.lbGolf = Add<UILabel>("shop_golf_price", shop.golfButton);
		shop.lbSnooker.text = shop.lbGolf.text = "$0.99";

		SpecialOffer offer = Add<SpecialOffer>("offer", root);
		offer.imPic = Add<UITexture>("offer_picture", offer.gameObject).gameObject;
		offer.lbPrice = Add<UILabel>("offer_price", offer.gameObject).gameObject;
		offer.lbTimer = Add<UILabel>("offer_timer", offer.gameObject);

		ScrollLabel scrollLabel = Add<ScrollLabel>("scroll_label", root);
		scrollLabel.label = Add<UILabel>("scroll_text", scrollLabel.gameObject).gameObject;
		// AddComponent returns the new anchor, so the label starts with a relativeOffset.y of 0.5.
		scrollLabel.label.AddComponent<UIAnchor>().relativeOffset.y = 0.5f;

		// The feature view and the dialog start inactive; MainUi turns them on per screen and per
		// dialog call.
		GameObject featureView = Add("main_feature_view", root);
		featureView.active = false;
		GameObject dialog = Add("main_dialog", root);
		dialog.active = false;

		// Made last, so that its Start, which hides the screens, runs after the screens' own.
		MainUi main = Add<MainUi>("main_ui", root);
		// Only these four are screens that show can open and that MainUi's Start hides, so the
		// scroll label stays visible throughout.
		main.screens = new AbsUI[] { stage, setting, shop, offer };
		main.shop = shop;
		main.featureView = featureView;
		main.dialog = dialog;
		main.dialogText = Add<UILabel>("main_dialog_text", dialog);
		// The text and the play button are children of the dialog, so they are hidden along with
		// it.
		main.dialogPlay = Button("main_dialog_stage_play", dialog).gameObject;

		root.active = true;
		Engine.Frame();
		return root;
	}

	/// <summary>
	/// Setting the parent wakes the new object only when its parent is active in the hierarchy,
	/// which during Build happens only once the root is activated.
	/// </summary>
	static GameObject Add(string name, GameObject parent)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent.transform;
		return gameObject;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		return Add(name, parent).AddComponent<T>();
	}

	static UISprite Button(string name, GameObject parent)
	{
		UISprite sprite = Add<UISprite>(name, parent);
		// UIEvent receives the OnClick that the click command sends by name.
		sprite.gameObject.AddComponent<UIEvent>();
		return sprite;
	}

	// A shop list with three items.
	static GameObject List(string name, GameObject parent)
	{
		// The list object carries the scroll view, and its three sprites are named NAME_0 to
		// NAME_2, in the order MainUi.Mark numbers them.
		GameObject list = Add<UIScrollView>(name, parent).gameObject;
		for (int i = 0; i < 3; i ++)
		{
			Add<UISprite>(name + "_" + i, list);
		}
		return list;
	}
}
