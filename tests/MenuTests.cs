/*
 * Builds the menu scene's object tree in memory through the Host helpers and drives its screens as
 * a player would, checking the canvases, borders, save data and top bar text that result.
 * MenuScene works in a fixed order. It sets the save state first, then builds the top bar, the
 * canvases under an inactive root and the prefabs on an inactive shelf. It wires the managers to
 * one another, and only then activates the bar and the root and runs three frames. Each test calls
 * Host.Start and puts any extra save data in place before constructing the scene, so the screens
 * read that data when they start. The assertions read the static managers (UIBaseManager's canvas
 * and border stack, GameDataManager, MissionDataManager) as well as the built objects, and
 * Host.Run or RunUntil advances timed behaviour.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The menu scene as the engine loads it after the loading scene: UiCvsManager with its canvases (built inactive
// with the children their screens look up), the top bar and the shop controllers. The save has both gift packs
// bought, so their push stays out, and today signed in unless asked otherwise.
class MenuScene
{
	public GameObject root;
	public TopUiManager top;
	public MenuUiManager menu;
	public TranlevUiManager train;
	public MissionUIManager mission;
	/// <summary>
	/// Parent of every prefab asset built here; it is made inactive before anything is placed under
	/// it, so no prefab component wakes until the engine clones it.
	/// </summary>
	readonly GameObject shelf = new GameObject("shelf");

	/// <summary>
	/// The default signs today so the daily sign-in border does not sit on top of other tests; only
	/// the sign-in test passes false.
	/// </summary>
	public MenuScene(bool signedToday = true)
	{
		if (signedToday)
			SignInDataManager.SignToday();
		// Marks every recharge gift pack bought, however many GiftDataManager reports.
		for (int i = 0; i < GiftDataManager.GetRechargeGiftCount(); i++)
			GiftDataManager.SetRechargeGiftBuy(i);
		shelf.SetActive(false);
		// The name holds a '/', so Prefab registers it under that path as given.
		Prefab("prefeb/UI/imgFlagProm", "imgFlagProm:Image");

		GameObject bar = Host.Make("palTopUi:Image");
		// The bar stays inactive until the end of the constructor, so TopUiManager only starts
		// once the shop controllers are assigned to it.
		bar.SetActive(false);
		Host.Build(bar, "btnGold/txtGold:Text", "btnGold/imgGold:Image", "btnDiamond/txtDiamond:Text", "btnDiamond/imgDiamond:Image",
			"btnStrength/txtStrength:Text", "btnStrength/txtCutdown:Text", "btnStrength/imgStrength:Image", "btnRechargeGift", "txtName:Text");
		// Builds three strength shop items, itemStrength1 to itemStrength3, each with a count and
		// a price text.
		for (int i = 1; i <= 3; i++)
			Host.Build(bar, "palStrengthShop/itemStrength" + i + "/txtCount:Text", "palStrengthShop/itemStrength" + i + "/txtPrice:Text");
		top = Host.Add<TopUiManager>(bar);
		// Hidden after Host.Add, so the strength shop starts closed.
		Hide(top.palStrengthShop);

		root = Host.Make("UiCvsManager");
		// Keeps every canvas manager below it from starting before the wiring further down is
		// done.
		root.SetActive(false);
		// Each spec is a path of child names, optionally followed by ':' and the components to add
		// to the last one.
		GameObject main = Canvas("cvsMainMenu", "palMask:Image", "palProtected:Image", "btnReload", "btnAdv/imgCdBtm/txtCutdown:Text",
			"btnAdv/imgNoCdBtm", "btnAdv/txtReward:Text", "btnAdv/imgEffect:Image,SpriteAnimation", "btnTrain/txtPercent:Text",
			"btnTrain/z_xzanniu_3", "btnMissions/txtPercent:Text", "btnMissions/z_xzanniu_4", "btnClassic/z_xzanniu_2",
			"btnOlympics/z_xzanniu_1", "palSetting/btnSoundInSet:Image", "palSetting/btnMusicInSet:Image",
			"signUi/txtDay:Text", "signUi/imgAward:Image", "signUi/txtAward:Text");
		// Gives both online modes a player count label and online and offline images.
		foreach (string b in new[] { "btnClassic", "btnOlympics" })
			Host.Build(main, b + "/txtType:Text", b + "/imgOnline:Image", b + "/imgOffLine:Image");
		menu = Host.Add<MenuUiManager>(main);
		// The chained assignment hands the same top bar to the main menu and to its sign-in
		// border.
		menu.topUiManager = menu.signUi.topUiManager = top;
		// The mask, the settings border and the sign-in border start hidden; the sign-in border
		// only appears when the menu decides today is unsigned.
		Hide(menu.palMask, Find(main, "palSetting"), menu.signUi.gameObject);

		GameObject cvsTrain = Canvas("cvsTrainSelect", "palMask:Image", "palPrepareMask:Image", "tx_gk_mb", "buyEquipPush", "levBtnManager",
			"palEnterLevel/txtLev:Text", "palEnterLevel/btnPlay:Button", "palEnterLevel/btnPlay/imgStrength/tx_dz_hs",
			"palEnterLevel/btnPlayWithVedio:Button", "palEnterLevel/imgBtmStar1/txtScoreNeed:Text",
			"palEnterLevel/imgBtmStar2/txtScoreNeed:Text", "palEnterLevel/imgBtmStar3/txtScoreNeed:Text");
		train = Host.Add<TranlevUiManager>(cvsTrain);
		train.topUiManager = top;
		// The level list needs a reference back to its screen, and the level button prefab to
		// clone once per training level.
		train.levBtnManager.tranlevUiManager = train;
		train.levBtnManager.levBtnModel = Prefab("levBtn", "btnLev:Button", "txtLev:Text", "imgLock", "imgStar1", "imgStar2", "imgStar3");
		// tx_dz_hs sits under btnPlay/imgStrength, so it is found with a deep search rather than a
		// direct path.
		Hide(train.palEnterLevel, Find(cvsTrain, "tx_dz_hs"));
		GameObject cvsTrainFinish = Canvas("cvsTrainFinish", "txtResult:Text", "txtAward:Text", "palMask:Image");
		Host.Add<TrainFinishManager>(cvsTrainFinish).palMask.gameObject.SetActive(false);
		// Both level-up subscribers get the finish canvas as their parent through one chained
		// assignment.
		cvsTrainFinish.AddComponent<LevelUpSubscriber>().cvsParent = cvsTrainFinish.AddComponent<FirstLevupSubscriber>().cvsParent = cvsTrainFinish.GetComponent<Canvas>();

		// The controller is a child of the mission canvas, which is why cvsMission is read from
		// its parent's Canvas a few lines below.
		GameObject ctrl = Host.Make("MissionUiController", Canvas("cvsMissionSelect").transform);
		Host.Build(ctrl, "contentMissions:GridLayoutGroup", "txtAllMissionFinished", "txtGold:Text", "txtExp:Text", "txtTicket:Text",
			"palPayForSkip:Image", "palMask:Image", "palMaskMission:Image", "palAdv:Image", "btnAdvForFlush:Button", "btnSkipAdv:Button",
			"txtComplete:Text", "buyEquipPush");
		mission = Host.Add<MissionUIManager>(ctrl);
		mission.topUiManager = top;
		mission.cvsMission = ctrl.transform.parent.GetComponent<Canvas>();
		ctrl.AddComponent<LevelUpSubscriber>().cvsParent = ctrl.AddComponent<FirstLevupSubscriber>().cvsParent = mission.cvsMission;
		GameObject giveAway = Prefab("btmGiveAway", "btmGiveAway:GiveGiftBorder", "btnTry:Button", "txtEquipName:Text", "btmEquip/imgEquip:Image");
		// The give-away border is built on the shelf rather than through Host.Add, so its fields
		// are wired separately.
		Host.Wire(giveAway.GetComponent<GiveGiftBorder>(), giveAway);
		// A single prefab serves as both the award icon model and the strength icon model.
		mission.imgAwardModel = mission.imgStrenthModel = Prefab("imgAward", "imgAward:Image");
		mission.missionItem = Prefab("missionItem", "missionItem:Image,MissionItemManager", "txtTarget:Text", "imgGold:Image", "txtGold:Text",
			"txtMissionIdx:Text", "btnFinish:Button", "btnStart:Button", "btnSkip:Button", "imgEffect:Image,SpriteAnimation");
		// The skip payment border and both masks start hidden.
		Hide(mission.palPayForSkip.gameObject, mission.palMask.gameObject, mission.palMaskMission.gameObject);

		// Statistics rows; each one gets a txtData text under staisticsContent, which is the text
		// the statistics test reads back by row name.
		string[] rows = { "btmUserId", "btmWinGold", "btmClassicWin", "btmClassicWinSteak", "btmClassicWinpercent", "btmClassicRecord",
			"btmRushRecord", "btmRushBestScore", "btmTrainingRecord", "btmMissionRecord" };
		// The row paths are built with Select, and the base info and login children are appended
		// before the array is passed as specs.
		GameObject cvsStats = Canvas("cvsStastics", rows.Select(r => "staisticsContent/" + r + "/txtData:Text").Concat(new[] { "palMask:Image",
			"btnGoogleLogin:Button", "btnGoogleLogout:Button", "imgBtmBaseInfo/txtLev:Text", "imgBtmBaseInfo/sldExp:Slider",
			"imgBtmBaseInfo/txtExpPercent:Text", "imgBtmBaseInfo/txtGoogleName:Text", "imgBtmBaseInfo/imgHead:Image" }).ToArray());
		Host.Add<GameStasticsUi>(cvsStats).topUiManager = top;
		// Mode select canvases without children, so the classic and rush buttons have a canvas to
		// show.
		Canvas("cvsClassicSelect");
		Canvas("cvsRushSelect");

		// the shop controllers stay active (coin showers run on them; shop items find them by name)
		CoinsShopUi coins = Host.Make("CoinShopUiController").AddComponent<CoinsShopUi>();
		coins.cvsCoinsShop = Canvas("cvsCoinsShop", "content");
		coins.content = Find(coins.cvsCoinsShop, "content");
		DiamondShopUi diamonds = Host.Make("DiamondShopUiController").AddComponent<DiamondShopUi>();
		GameObject cvsDiamond = Canvas("cvsDiamondShop", "content");
		diamonds.content = Find(cvsDiamond, "content");
		diamonds.coinsItem = Prefab("coinsItem", "coinsItem:Image,CoinsShopItem", "txtTicket:Text", "txtDesc:Text", "btmBounds/txtAdd:Text",
			"txtOrgCount:Text", "btnBuy/txtBuy:Text", "imgTicket:Image", "imgCutOff");
		// The coin and diamond shops reuse the mission screen's award model.
		coins.imgAwardModel = diamonds.imgAwardModel = mission.imgAwardModel;
		coins.palTopUi = diamonds.palTopUi = bar.GetComponent<Image>();
		menu.coinsShopUi = top.coinsShopUi = coins;
		top.diamondShopUi = diamonds;

		// Added while the root is still inactive, so UiCvsManager starts only when the root is
		// activated, with every canvas already built and wired.
		root.AddComponent<UiCvsManager>();
		bar.SetActive(true);
		root.SetActive(true);
		// Three frames let every component run its start-up and first updates before a test reads
		// anything.
		EngineHost.RunFrames(3, Host.Frame);
	}

	/// <summary>
	/// Creates a canvas as a direct child of the root, inactive, builds its children and returns
	/// it.
	/// </summary>
	GameObject Canvas(string name, params string[] specs)
	{
		GameObject cvs = Host.Make(name + ":Canvas", root.transform);
		cvs.SetActive(false);
		return Host.Build(cvs, specs);
	}

	// A prefab asset: built on an inactive shelf so no component starts, then handed to the engine.
	GameObject Prefab(string name, string spec, params string[] children)
	{
		GameObject p = Host.Build(Host.Make(spec, shelf.transform), children);
		// Names without a '/' are registered under prefeb/UI/, so for example "levBtn" becomes
		// prefeb/UI/levBtn.
		EngineHost.SetPrefab(name.Contains('/') ? name : "prefeb/UI/" + name, p);
		return p;
	}

	static void Hide(params GameObject[] objs)
	{
		foreach (GameObject obj in objs)
			obj.SetActive(false);
	}

	/// <summary>
	/// Searches all descendants of root, not only its direct children.
	/// </summary>
	public static GameObject Find(GameObject root, string name) => Host.FindDeep(root.transform, name).gameObject;

	/// <summary>
	/// Looks only at the root's direct children, which is where Canvas puts every canvas.
	/// </summary>
	public GameObject Cvs(string name) => root.transform.Find(name).gameObject;

	/// <summary>
	/// A canvas counts as shown only when it is active and also named at the top of UIBaseManager's
	/// stack.
	/// </summary>
	public bool Shown(string cvsName) => Cvs(cvsName).activeSelf && UIBaseManager.GetTopUiName() == cvsName;

	public string TopText(string path) => Host.TextOf(top.gameObject, path);

	/// <summary>
	/// Returns the mission rows in the order they sit under contentMissions.
	/// </summary>
	public Transform[] Rows() => mission.contentMissions.transform.Cast<Transform>().ToArray();

	// The phone's back key, pressed for one frame.
	public static void Back()
	{
		// A key-down frame followed by a key-up frame, so a screen sees the press exactly once.
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.RunFrame(Host.Frame);
		EngineHost.SetKey(KeyCode.Escape, false);
		EngineHost.RunFrame(Host.Frame);
	}
}

// The menu scene's screens driven as the player's clicks and back key drive them.
public class MenuTests
{
	[Fact]
	public void MainMenuShowsProgressAndOnlineCountsAndEachModeOpensItsCanvas()
	{
		// The main menu is on top right after start-up; with nothing finished, both progress
		// labels begin at 0.
		Host.Start();
		var m = new MenuScene();
		GameObject main = m.Cvs("cvsMainMenu");

		Assert.True(m.Shown("cvsMainMenu"));
		Assert.Equal("0/" + GameDataManager.totalTrainLevel, Host.TextOf(main, "btnTrain/txtPercent"));
		Assert.Equal("0/" + MissionDataManager.GetMissionCount(), Host.TextOf(main, "btnMissions/txtPercent"));
		// The shown player count has to fall between the sum of every mode entry's minOnline and
		// the sum of their maxOnline.
		int classic = int.Parse(Host.TextOf(main, "btnClassic/txtType"));
		Assert.InRange(classic, ClassicDataManager.GetClassicSoloDatas().Sum(d => d.minOnline), ClassicDataManager.GetClassicSoloDatas().Sum(d => d.maxOnline));
		int rush = int.Parse(Host.TextOf(main, "btnOlympics/txtType"));
		Assert.InRange(rush, RushDataManager.GetRushDatas().Sum(d => d.minOnline), RushDataManager.GetRushDatas().Sum(d => d.maxOnline));

		// each mode sets its game mode and shows its select canvas (left by the screens' back button)
		var modes = new (Action click, string cvs, GameMode mode)[] { (m.menu.ClickBtnTrainEnd, "cvsTrainSelect", GameMode.train),
			(m.menu.ClickBtnMissionEnd, "cvsMissionSelect", GameMode.mission), (m.menu.ClickBtnClassic, "cvsClassicSelect", GameMode.classicsolo),
			(m.menu.ClickBtnOlympicsEnd, "cvsRushSelect", GameMode.rush) };
		// After each click, BackAndHideCvs(false) pops the select canvas, so the next mode starts
		// again from the main menu.
		foreach (var (click, cvs, mode) in modes)
		{
			click();
			Assert.Equal(mode, GameDataManager.gameMode);
			Assert.True(m.Shown(cvs));
			Assert.False(main.activeSelf);
			UIBaseManager.BackAndHideCvs(false);
			Assert.True(m.Shown("cvsMainMenu"));
			Assert.False(m.Cvs(cvs).activeSelf);
		}

		// the back key leaves a select screen; the main menu, bottom of the stack, stays
		m.menu.ClickBtnTrainEnd();
		MenuScene.Back();
		Assert.True(m.Shown("cvsMainMenu"));
		// A second back press at the bottom of the stack leaves the main menu shown.
		MenuScene.Back();
		Assert.True(m.Shown("cvsMainMenu"));

		// offline: the next poll (every 5 s) disables both online modes
		EngineHost.SetInternetReachability(NetworkReachability.NotReachable);
		// 5.1 s runs just past one 5 s poll, so the offline state is picked up.
		Host.Run(5.1f);
		Assert.Equal("????", Host.TextOf(main, "btnClassic/txtType"));
		Assert.False(m.menu.btnClassic.interactable);
		Assert.False(m.menu.btnOlympics.interactable);
	}

	[Fact]
	public void SettingsBorderSwitchesSoundAndMusicAndTheBackKeyClosesIt()
	{
		Host.Start();
		var m = new MenuScene();
		GameObject palSetting = MenuScene.Find(m.Cvs("cvsMainMenu"), "palSetting");

		// Two clicks still leave exactly one border, as the count check that follows shows.
		m.menu.ClickBtnSetting();
		m.menu.ClickBtnSetting();
		Assert.True(palSetting.activeSelf && m.menu.palMask.activeSelf);
		Assert.Equal(1, UIBaseManager.GetBorderCount());

		m.menu.ClickBtnSoundInSet();
		Assert.False(MusicManager.isSoundEnable);
		// The sound switch is saved to PlayerPrefs as 0 under soundEnable.
		Assert.Equal(0, PlayerPrefs.GetInt("soundEnable", 1));
		Assert.Equal("shezhi_1", m.menu.btnSoundInSet.GetComponent<Image>().overrideSprite.name);
		// With sound off, the music click records no new sound play; once sound is back on, the
		// click sound is the last one played.
		int plays = EngineHost.AudioPlays.Count;
		m.menu.ClickBtnMusicInSet();
		Assert.False(MusicManager.isMusicEnable);
		Assert.Equal(plays, EngineHost.AudioPlays.Count);
		m.menu.ClickBtnSoundInSet();
		Assert.Equal("shezhi_2", m.menu.btnSoundInSet.GetComponent<Image>().overrideSprite.name);
		Assert.Equal("clickBtn", EngineHost.AudioPlays.Last());

		// the back key closes the border (lifting its ban) before it would leave the canvas
		MenuScene.Back();
		Assert.False(palSetting.activeSelf || m.menu.palMask.activeSelf || UIBaseManager.isBottomBan);
		Assert.Equal(0, UIBaseManager.GetBorderCount());
		Assert.True(m.Shown("cvsMainMenu"));
		// The close button empties the border count just as the back key does.
		m.menu.ClickBtnSetting();
		m.menu.ClickCloseSetting();
		Assert.False(palSetting.activeSelf);
		Assert.Equal(0, UIBaseManager.GetBorderCount());
	}

	[Fact]
	public void VideoForGoldWithoutVideoShowsThePromptAndPaysNothing()
	{
		Host.Start();
		var m = new MenuScene();
		GameObject main = m.Cvs("cvsMainMenu");
		int gold = GameDataManager.gold;

		// The video button is not shown while no video is available.
		Assert.False(m.menu.btnAdv.gameObject.activeSelf);
		m.menu.ClickBtnAdvEnd();
		// The prompt appears within 0.5 s and is gone after 3 s more; no gold is paid and no
		// cool-down starts.
		Host.Run(0.5f);
		Assert.NotNull(main.transform.Find("imgFlagProm(Clone)"));
		Assert.Equal(gold, GameDataManager.gold);
		Assert.False(CDManager.IsAdvGoldInCD());
		Host.Run(3);
		Assert.Null(main.transform.Find("imgFlagProm(Clone)"));

		// with a video: the cool-down starts, the watched video pays once and a second click in the cool-down pays nothing
		GameServices.videoAvailable = true;
		m.menu.ClickBtnAdvEnd();
		// The cool-down starts and the button turns off at the click, before the video pays.
		Assert.True(CDManager.IsAdvGoldInCD() && !m.menu.btnAdv.interactable);
		Host.Run(1.5f);
		Assert.Equal(gold + GameConfig.goldPerAdv, GameDataManager.gold);
		// The top bar's gold text follows the new balance.
		Assert.Equal(GameDataManager.gold.ToString(), m.TopText("btnGold/txtGold"));
		m.menu.ClickBtnAdvEnd();
		Host.Run(1.5f);
		Assert.Equal(gold + GameConfig.goldPerAdv, GameDataManager.gold);
	}

	[Fact]
	public void TrainingPlayOpensTheStrengthShopWithoutStrengthAndSpendsOneWithIt()
	{
		Host.Start();
		// Subtracts the current strength, so the test starts at exactly 0.
		GameDataManager.ChangeStrenth(-GameDataManager.strenth);
		var m = new MenuScene();
		m.menu.ClickBtnTrainEnd();
		// A short run lets the level list fill with one button per training level; only level 1 is
		// unlocked.
		Host.Run(0.1f);
		Transform levels = m.train.levBtnManager.transform;
		Assert.Equal(GameDataManager.totalTrainLevel, levels.childCount);
		Assert.False(levels.Find("btnLev1/imgLock").gameObject.activeSelf);
		Assert.True(levels.Find("btnLev2/imgLock").gameObject.activeSelf);

		// a locked level does nothing; level 1 opens its border with its three targets
		levels.Find("btnLev2").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(0, UIBaseManager.GetBorderCount());
		levels.Find("btnLev1").GetComponent<Button>().onClick.Invoke();
		GameObject border = m.train.palEnterLevel;
		Assert.Equal("palEnterLevel", UIBaseManager.GetCurBorderInfo().name);
		Assert.Equal("STAGE 1", Host.TextOf(border, "txtLev"));
		// The three star targets of level 1 are read in star order: 15, 25 and 35.
		Assert.Equal(new[] { "15", "25", "35" }, new[] { 1, 2, 3 }.Select(i => Host.TextOf(border, "imgBtmStar" + i + "/txtScoreNeed")));
		Assert.True(border.transform.Find("btnPlay").gameObject.activeSelf);

		// no strength: the strength shop opens instead and the scene stays
		m.train.ClickPlayBtn();
		Assert.True(m.top.palStrengthShop.activeSelf);
		// The first strength shop item offers 3, which buying item index 0 then adds to the 0
		// held.
		Assert.Equal("x 3", m.TopText("palStrengthShop/itemStrength1/txtCount"));
		Assert.Equal(0, GameDataManager.strenth);
		Assert.Equal(UIBaseManager.menuSceneName, SceneManager.GetActiveScene().name);

		m.top.ClickBuyStrength(0);
		Assert.Equal(3, GameDataManager.strenth);
		// The level border is still on top after the purchase, so play can be tapped again at
		// once.
		Assert.Equal("palEnterLevel", UIBaseManager.GetCurBorderInfo().name);

		// play spends one strength (a second tap spends nothing) and the loading scene follows
		m.train.ClickPlayBtn();
		m.train.ClickPlayBtn();
		// Two taps spend one strength, 3 to 2, and the top bar shows the new count.
		Assert.Equal(2, GameDataManager.strenth);
		Assert.Equal("2", m.TopText("btnStrength/txtStrength"));
		// Waits up to 3 s for the loading scene; the chosen training level is then 1.
		Host.RunUntil(() => SceneManager.GetActiveScene().name == SceneOperator.loadingSceneName, 3);
		Assert.Equal(1, GameDataManager.curTrainLevel);
	}

	[Fact]
	public void MissionListShowsThePoolAndAFinishedRowPaysItsReward()
	{
		Host.Start();
		// Copies the pool before any change, so pool[i] keeps naming the mission that was at
		// position i.
		var pool = MissionDataManager.GetCurMissionsPool().ToList();
		// the game marks a mission finished when it is passed; its reward waits in the list
		MissionDataManager.FinishOneMission(pool[4]);
		var m = new MenuScene();
		m.menu.ClickBtnMissionEnd();
		Host.Run(0.1f);

		Transform[] rows = m.Rows();
		Assert.Equal(5, rows.Length);
		for (int i = 0; i < 5; i++)
		{
			// Row labels count from 1, so mission id pool[i] shows as CHALLENGE pool[i]+1.
			Assert.Equal("CHALLENGE" + (pool[i] + 1), Host.TextOf(rows[i].gameObject, "txtMissionIdx"));
			Assert.Equal(i == 4, rows[i].Find("btnFinish").gameObject.activeSelf);
			Assert.Equal(i != 4, rows[i].Find("btnStart").gameObject.activeSelf);
		}
		Assert.StartsWith("Minimum point required: ", Host.TextOf(rows[0].gameObject, "txtTarget"));
		// Substring(2) drops the two characters in front of the number in the row's gold text.
		int shown = int.Parse(Host.TextOf(rows[4].gameObject, "txtGold").Substring(2));
		int strenth = GameDataManager.strenth, gold = GameDataManager.gold;

		// Called twice; the asserts below show the reward is paid only once.
		rows[4].GetComponent<MissionItemManager>().RemoveAfterAward();
		rows[4].GetComponent<MissionItemManager>().RemoveAfterAward();
		// the pool's fifth mission pays strength: once, what the row shows
		Assert.Equal(strenth + shown, GameDataManager.strenth);
		Assert.Equal(gold, GameDataManager.gold);
		Assert.True(GameDataManager.exp >= GameConfig.expMission);
		Assert.Equal(GameDataManager.exp.ToString(), m.mission.txtExp.text);
		// The fifth mission leaves the pool and is marked in the finished bitmap, and one second
		// later its row is gone.
		Assert.Equal(pool.Take(4), MissionDataManager.GetCurMissionsPool());
		Assert.True(MissionDataManager.GetBitmapMission(pool[4]));
		Host.Run(1);
		Assert.Equal(4, m.Rows().Length);

		// starting a row plays that row's mission
		m.Rows()[1].GetComponent<MissionItemManager>().GotoGameCallBack();
		Assert.Equal(SceneOperator.loadingSceneName, SceneManager.GetActiveScene().name);
		Assert.Equal(pool[1], GameDataManager.GetGameLevData().id);
	}

	[Fact]
	public void SkippingAMissionCostsDiamondsOrOpensTheDiamondShop()
	{
		Host.Start();
		var pool = MissionDataManager.GetCurMissionsPool().ToList();
		var m = new MenuScene();
		m.menu.ClickBtnMissionEnd();
		Host.Run(0.1f);

		m.Rows()[1].GetComponent<MissionItemManager>().ClickSkipBtn();
		Assert.Equal("palPayForSkip", UIBaseManager.GetCurBorderInfo().name);
		// The skip border remembers which row asked for it.
		Assert.Equal(1, m.mission.curIndex);
		m.mission.ClickSkipYes();
		// The second confirm is ignored: the diamonds fall once, from 10 to 10 minus
		// skipDimondNeed.
		m.mission.ClickSkipYes();
		Assert.Equal(10 - GameConfig.skipDimondNeed, GameDataManager.diamond);
		Assert.True(MissionDataManager.GetBitmapMission(pool[1]));
		// The skipped mission is removed from the pool while the others keep their order.
		Assert.Equal(new[] { pool[0], pool[2], pool[3], pool[4] }, MissionDataManager.GetCurMissionsPool());
		Assert.Equal(1, MissionDataManager.skipMissionCount);
		// After 2.1 s the skipped row is removed from the list too.
		Host.Run(2.1f);
		Assert.Equal(4, m.Rows().Length);

		// short of diamonds: the diamond shop opens and nothing is skipped
		GameDataManager.ChangeDiamond(1 - GameDataManager.diamond);
		m.Rows()[1].GetComponent<MissionItemManager>().ClickSkipBtn();
		m.mission.ClickSkipYes();
		Assert.True(m.Shown("cvsDiamondShop"));
		// The diamond shop opens filled with one item per diamond pack, and no diamonds are spent.
		Assert.Equal(RechargeDataManager.GetDiamondDatasCount(), m.top.diamondShopUi.content.transform.childCount);
		Assert.Equal(1, GameDataManager.diamond);
		Assert.False(MissionDataManager.GetBitmapMission(pool[2]));
		Assert.Equal(4, MissionDataManager.GetCurMissionsPool().Count);
	}

	[Fact]
	public void SignInShowsOnceADayAndPaysTheDaysAwardOnce()
	{
		Host.Start();
		var m = new MenuScene(signedToday: false);
		GameObject sign = m.menu.signUi.gameObject;

		// With today unsigned, the menu opens the sign-in border on top at start-up.
		Assert.True(sign.activeSelf);
		Assert.Equal(sign.name, UIBaseManager.GetCurBorderInfo().name);
		Assert.Equal("DAY 1", Host.TextOf(sign, "txtDay"));
		Assert.Equal("300", Host.TextOf(sign, "txtAward"));
		// the bars are banned while it is shown
		m.top.ClickBtnStrength();
		Assert.Equal(1, UIBaseManager.GetBorderCount());

		int gold = GameDataManager.gold;
		m.menu.signUi.ClickBtnSign();
		// The second sign click pays nothing; 300 is day 1's award.
		m.menu.signUi.ClickBtnSign();
		Assert.Equal(gold + 300, GameDataManager.gold);
		Assert.Equal((gold + 300).ToString(), m.TopText("btnGold/txtGold"));
		Assert.False(sign.activeSelf);
		Assert.False(UIBaseManager.isTopBan || UIBaseManager.isBottomBan);

		// the menu shown again the same day: no sign-in
		m.menu.ClickBtnTrainEnd();
		// Going to a select screen and back, with 0.2 s for the menu to show again, opens no
		// sign-in border the same day.
		MenuScene.Back();
		Host.Run(0.2f);
		Assert.True(m.Shown("cvsMainMenu"));
		Assert.False(sign.activeSelf);
		Assert.Equal(0, UIBaseManager.GetBorderCount());
		Assert.Equal(gold + 300, GameDataManager.gold);

		// the next day (the saved sign date moved back, as a start on the next day reads it): day 2's award
		PlayerPrefs.SetString("lastSignDate", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
		// Reloads the sign data so the moved date is read, as at a start on the next day.
		SignInDataManager.LoadSignData();
		m.menu.ClickBtnTrainEnd();
		MenuScene.Back();
		Host.Run(0.2f);
		Assert.True(sign.activeSelf);
		Assert.Equal("DAY 2", Host.TextOf(sign, "txtDay"));
		Assert.Equal("500", Host.TextOf(sign, "txtAward"));
		m.menu.signUi.ClickBtnSign();
		// 800 is day 1's 300 plus day 2's 500.
		Assert.Equal(gold + 800, GameDataManager.gold);
	}

	[Fact]
	public void StatisticsFromTheTopBarHeadShowTheGameData()
	{
		Host.Start();
		// as the finished games left them: 4 classic games (3 won), 6 rush games (1 won), a streak of 3 since broken
		foreach (var (type, value) in new[] { (GameStasticsType.classicRecord, 4), (GameStasticsType.classicWin, 3),
			(GameStasticsType.rushRecord, 6), (GameStasticsType.rushsWin, 1), (GameStasticsType.classicWinGold, 500),
			(GameStasticsType.timeWinGold, 250), (GameStasticsType.rushBestScore, 88), (GameStasticsType.winSteak, 3), (GameStasticsType.winSteak, 0) })
			GameDataManager.SetStaticData(type, value);
		// With training level 3 unlocked, the training row reads 2 passed; the one finished
		// mission gives 1 in the mission row.
		GameDataManager.SetUnlockTrainLev(3);
		MissionDataManager.FinishOneMission(0);
		var m = new MenuScene();

		m.top.ClickBtnHead();
		Assert.True(m.Shown("cvsStastics"));
		GameObject content = MenuScene.Find(m.Cvs("cvsStastics"), "staisticsContent");
		string Row(string name) => Host.TextOf(content, name + "/txtData");
		Assert.Equal(GameDataManager.showUserId, Row("btmUserId"));
		// Expected values from the data above: 750 is 500 + 250, 4 wins is 3 + 1, and 40% is those
		// 4 wins out of the 4 + 6 games.
		foreach (var (row, text) in new[] { ("btmWinGold", "750"), ("btmClassicWin", "4"), ("btmClassicWinSteak", "3"),
			("btmClassicWinpercent", "40%"), ("btmClassicRecord", "4"), ("btmRushRecord", "6"), ("btmRushBestScore", "88"),
			("btmTrainingRecord", "2/" + GameDataManager.totalTrainLevel), ("btmMissionRecord", "1/" + MissionDataManager.GetMissionCount()) })
			Assert.Equal(text, Row(row));
		GameObject info = MenuScene.Find(m.Cvs("cvsStastics"), "imgBtmBaseInfo");
		// No experience gained, so the player is level 1 with 0 out of baseExp.
		Assert.Equal("lev 1", Host.TextOf(info, "txtLev"));
		Assert.Equal("0/" + GameConfig.baseExp, Host.TextOf(info, "txtExpPercent"));
		Assert.Equal(GameDataManager.showUserId, Host.TextOf(info, "txtGoogleName"));
		Assert.True(MenuScene.Find(m.Cvs("cvsStastics"), "btnGoogleLogin").activeSelf);

		// The back key leaves statistics for the main menu.
		MenuScene.Back();
		Assert.True(m.Shown("cvsMainMenu"));
	}
}
