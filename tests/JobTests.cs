/*
 * Each fact runs against a freshly built menu scene. The constructor wipes PlayerPrefs and the
 * statics that the menus write, then sends console output to a log that the assertions search.
 * Start builds the scene and passes commands straight to Program.Run, so a failing command throws
 * into the test instead of printing an error line. Dispose destroys the root so that the next
 * fact's GameObject.Find calls cannot match this fact's objects. Parallel runs are turned off
 * because all facts share these statics, the object list and the PlayerPrefs file.
 */
using System;
using System.IO;
using jalriNor.Cs;
using jalriNor.Unity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene on its own saved game and drives it with the example's commands.
public class JobTests : IDisposable
{
	StringWriter log = new StringWriter();
	GameObject root;

	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		// LevelIndex -1 and a null level name stay put unless a stage is launched, which later
		// asserts rely on.
		StageGame.LevelIndex = -1;
		Loading.type = 0;
		Application.loadedLevelName = null;
		Game.operMode = Game.OperMode.Throw;
		Console.SetOut(log);
	}

	public void Dispose()
	{
		UnityEngine.Object.Destroy(root);
	}

	/// <summary>
	/// This is the same GameContext the scripts read, and it writes straight through to
	/// PlayerPrefs, so values set before Start shape the scene that Start builds.
	/// </summary>
	static GameContext Saved { get { return Singleton<GameContext>.Instance; } }

	void Start(params string[] commands)
	{
		root = Scene.Build();
		foreach (string command in commands)
		{
			Program.Run(command);
		}
	}

	static T Find<T>(string name) where T : Component
	{
		// Throws NullReferenceException when no active object has that name.
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void StageSelectLocksMarksAndFramesTheNextStage()
	{
		Saved.stage_pass = 7;
		Start("show stage");
		Assert.Equal("btn_ch_sp", Find<UISprite>("StageCell_5").spriteName);
		Assert.Equal("btn_ch_no", Find<UISprite>("StageCell_8").spriteName);
		Assert.Equal("btn_ch_lo", Find<UISprite>("StageCell_9").spriteName);
		Assert.NotNull(GameObject.Find("StageCell_99"));
		Assert.Null(GameObject.Find("StageCell_100"));
		Assert.Equal("StageCell_8", GameObject.Find("stage_frame(Clone)").transform.parent.name);
		Assert.Equal(325 + 107 * 2, GameObject.Find("stage_grid").transform.localPosition.y);
		Assert.True(Find<UISprite>("StageCell_7").transform.parent.FindChild("StagePass_1").GetComponent<UISprite>().enabled);
		Assert.True(GameObject.Find("main_feature_view").active);
	}

	[Fact]
	public void PickingAnOpenStageLoadsIt()
	{
		Saved.stage_pass = 7;
		// Cell 9 is locked with seven stages passed and launches nothing; cell 5 then gives
		// LevelIndex 4, since stages count from 0.
		Start("show stage", "click StageCell_9");
		Assert.Null(Application.loadedLevelName);
		Program.Run("click StageCell_5");
		Assert.Equal(4, StageGame.LevelIndex);
		Assert.Equal(4, Loading.type);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void AnotherChanceOnAChallengePlayedTodayCosts100Coins()
	{
		Saved.stage_pass = 20;
		Saved.coins = 150;
		// Today's local date, in the yyyy-MM-dd form that StageInfo.TodayPlayed compares against,
		// marks stage 5 as played today.
		PlayerPrefs.SetString("stage_played_5", DateTime.Now.ToString("yyyy-MM-dd"));
		Start("show stage", "click StageCell_5");
		Assert.Equal("use 100 coins to get another chance", Find<UILabel>("main_dialog_text").text);
		Assert.Null(Application.loadedLevelName);
		Program.Run("click main_dialog_stage_play");
		// 150 coins less the 100 charged.
		Assert.Equal(50, Saved.coins);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Contains("Cash_Consume Stage_Another_Chance 100", log.ToString());
		Assert.Contains("Buy_Balloon 5", log.ToString());
	}

	[Fact]
	public void AnotherChanceWithTooFewCoinsOpensTheShop()
	{
		Saved.stage_pass = 20;
		// One coin short of the 100 needed, so nothing is charged and the shop replaces the stage
		// screen.
		Saved.coins = 99;
		PlayerPrefs.SetString("stage_played_10", DateTime.Now.ToString("yyyy-MM-dd"));
		Start("show stage", "click StageCell_10", "click main_dialog_stage_play");
		Assert.Equal(99, Saved.coins);
		Assert.Null(Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("shop"));
		Assert.Null(GameObject.Find("stage"));
	}

	[Fact]
	public void StageGridDragsFlingsAndSpringsBack()
	{
		Start("show stage", "down 300", "drag 364");
		UIAnchor grid = Find<UIAnchor>("stage_grid");
		Assert.Equal(0.1f, grid.relativeOffset.y, 4);
		Program.Run("up");
		Program.Run("down 300 1");
		Program.Run("drag 900");
		Assert.Equal(0.1f, grid.relativeOffset.y, 4);
		Program.Run("swipe down 5000");
		// wait 1 runs 30 frames, one second, for the fling to play out.
		Program.Run("wait 1");
		Assert.True(grid.relativeOffset.y < -1);
		Program.Run("down 0");
		Program.Run("drag 1200");
		Assert.True(grid.relativeOffset.y > 0.5f);
		Program.Run("up");
		Program.Run("wait 5");
		Assert.Equal(0.5f, grid.relativeOffset.y, 2);
	}

	[Fact]
	public void SettingsDrawTheSavedGame()
	{
		Saved.opermode = 1;
		Saved.soundon = false;
		Start("show setting");
		Assert.Equal("on_button1", Find<UISprite>("main_on_bg1").spriteName);
		Assert.Equal("on_bg1", Find<UISprite>("main_on_bg2").spriteName);
		Assert.Equal("block_green", Find<UISprite>("main_operation_button2").spriteName);
		Assert.Equal(0.27f, Find<UIAnchor>("setting_finger").relativeOffset.x);
	}

	[Fact]
	public void TogglesFlipAndSaveAndMusicFollows()
	{
		Start("show setting", "click main_on_bg2");
		Assert.False(Saved.musicon);
		Assert.Null(SoundManager.Instance.music);
		Program.Run("click main_on_bg2");
		Assert.Equal("m_ingame", SoundManager.Instance.music);
		Program.Run("click main_on_bg3");
		Assert.False(Saved.notificationon);
		Assert.Equal("on_txt1button_off", Find<UISprite>("main_on_circle3").spriteName);
	}

	[Fact]
	public void ControlModeIsSavedAndRestoredAndHidesTheFinger()
	{
		Start("show setting", "click main_operation_button2");
		Assert.Equal(1, Saved.opermode);
		Assert.True(Saved.setting_mode_pressed);
		Assert.Null(GameObject.Find("setting_finger"));
		Assert.Contains("Mode_Clicking 1", log.ToString());
		// The static mode is reset to Throw before the rebuild, so a SightStar value afterwards
		// can only come from the saved opermode.
		UnityEngine.Object.Destroy(root);
		Game.operMode = Game.OperMode.Throw;
		Start("show setting");
		Assert.Equal(Game.OperMode.SightStar, Game.operMode);
		Assert.Null(GameObject.Find("setting_finger"));
	}

	[Fact]
	public void ShopTabsSwitchPanelsAndMarkTheItemsInUse()
	{
		Saved.dart = 1;
		Saved.board = 2;
		Start("show shop");
		Assert.Equal("block_green", Find<UISprite>("shop_darts_1").spriteName);
		Assert.Equal("block_blue", Find<UISprite>("shop_darts_0").spriteName);
		Assert.Equal("block_green", Find<UISprite>("shop_darts_button").spriteName);
		Program.Run("click shop_board_button");
		Assert.Null(GameObject.Find("shop_darts"));
		Assert.Equal("block_green", Find<UISprite>("shop_boards_2").spriteName);
		Assert.Equal("block_green", Find<UISprite>("shop_board_button").spriteName);
		Assert.Equal("block_blue", Find<UISprite>("shop_darts_button").spriteName);
	}

	[Fact]
	public void BuyingAModeAsksBillingWhichAnswersUnpaid()
	{
		// Golf is preset as owned, so its buy click is expected to reach no purchase, while the
		// snooker click reaches the billing stub.
		Saved.mode_golf = true;
		Start("show shop", "click shop_Pattern_button", "click shop_buy_snooker", "click shop_buy_golf");
		Assert.Contains("Purchase 6: unpaid", log.ToString());
		Assert.DoesNotContain("Purchase 7", log.ToString());
		Assert.False(Saved.mode_snooker);
		Assert.NotEqual("Owned", Find<UILabel>("shop_snooker_price").text);
		Assert.Equal("Owned", Find<UILabel>("shop_golf_price").text);
	}

	[Fact]
	public void SpecialOfferCountsDownThenGoesOnToTheNext()
	{
		// The start is set 24 hours less half a second ago, just before the first offer is
		// expected to end.
		StartOffer(24 * 3600 - 0.5);
		Start("show offer");
		Assert.Equal("bg_lto1", Find<UITexture>("offer_picture").mainTexture.name);
		Assert.Equal("$1.99", Find<UILabel>("offer_price").text);
		Assert.Equal("00:00:00", Find<UILabel>("offer_timer").text);
		// Moving the start back takes effect in the next frames because CurrentOffer rereads
		// special_offer_start from PlayerPrefs on each call.
		StartOffer(24 * 3600 + 1);
		Program.Run("wait 1");
		Assert.Equal("bg_lto2", Find<UITexture>("offer_picture").mainTexture.name);
		Assert.Equal("$2.99", Find<UILabel>("offer_price").text);
		Assert.StartsWith("23:59:5", Find<UILabel>("offer_timer").text);
	}

	[Fact]
	public void SpecialOfferClosesOnceAllFiveAreOver()
	{
		// After 192 hours the running total of the offers' hours is expected to be spent, so
		// CurrentOffer returns the offer count.
		StartOffer(192 * 3600);
		// The stage screen is shown first so that the closing offer has a screen to go back to.
		Start("show stage", "show offer");
		Assert.Null(GameObject.Find("offer"));
		Assert.NotNull(GameObject.Find("stage"));
	}

	void StartOffer(double secondsAgo)
	{
		// The start is stored as UTC ticks, the same form CurrentOffer writes and parses.
		PlayerPrefs.SetString("special_offer_start", DateTime.UtcNow.AddSeconds(-secondsAgo).Ticks.ToString());
	}

	[Fact]
	public void ScrollLabelWritesTheParkedCopyAndSlidesBoth()
	{
		Start("text hello", "wait 1");
		Assert.Equal("hello", Find<UILabel>("scroll_text").text);
		Assert.Equal(0.5f, Find<UIAnchor>("scroll_text").relativeOffset.y);
		Program.Run("text again");
		// The second text is expected on a copy made with Instantiate, hence the (Clone) suffix.
		Assert.Equal("again", Find<UILabel>("scroll_text(Clone)").text);
		Program.Run("wait 1");
		Assert.Equal(0.5f, Find<UIAnchor>("scroll_text(Clone)").relativeOffset.y);
		Assert.Equal(1.5f, Find<UIAnchor>("scroll_text").relativeOffset.y);
	}
}
