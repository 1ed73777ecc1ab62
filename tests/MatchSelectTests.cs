using System;
using System.Buffers.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Classic and rush select and matching: ClassicSleceUI / RushSelectUi with their ClassicItem cards and SliderControl, the fee and
// bow-threshold checks, PromptPropLimited, ClassicMatching / RushMatching taking the fee and going to the game scene.
public class MatchSelectTests
{
	GameObject root;
	ClassicSleceUI select;
	GameObject match;
	CoinsShopUi coins;

	// After start-up: the menu scene's canvases under UiCvsManager, then the select screen as the main menu's mode
	// button opens it (MenuUiManager.ClickBtnClassic / ClickBtnOlympicsEnd).
	void OpenSelect(bool rush)
	{
		Host.Start();
		MakePrefabs();
		string selName = rush ? "cvsRushSelect" : "cvsClassicSelect";
		string matchName = rush ? "cvsRushMatch" : "cvsClassicMatch";
		root = Host.Make("UiCvsManager");
		root.SetActive(false);
		foreach (string name in new[] { "cvsMainMenu", selName, matchName, "cvsCoinsShop", "cvsEquipShop" })
			Host.Make(name + ":Canvas", root.transform).SetActive(false);

		GameObject shop = Host.Build(root.transform.Find("cvsCoinsShop").gameObject, "content");
		coins = Host.Add<CoinsShopUi>(shop);
		GameObject coinItem = Host.Build(Host.Make("coinsItem:CoinsShopItem"), "txtTicket:Text", "txtDesc:Text",
			"btmBounds/txtAdd:Text", "txtOrgCount:Text", "btnBuy/txtBuy:Text", "imgTicket:Image", "imgCutOff");
		EngineHost.SetPrefab("prefeb/UI/CoinsItem", coinItem);	// the shop's item template is a prefab asset
		coins.coinsItem = coinItem;

		GameObject cvs = Host.Build(root.transform.Find(selName).gameObject, "imgContent:Image", "sliderControl",
			"palMask:Image", "btnRankings:Button", "buyEquipPush", "topUiManager/btnGold/txtGold:Text",
			"topUiManager/btnDiamond/txtDiamond:Text", "topUiManager/btnStrength/txtStrength:Text",
			"topUiManager/btnStrength/txtCutdown:Text", "topUiManager/txtName:Text", "topUiManager/imgHead:Image");
		select = rush ? Host.Add<RushSelectUi>(cvs) : Host.Add<ClassicSleceUI>(cvs);
		select.sliderControl.selectUi = select;
		select.topUiManager.coinsShopUi = coins;
		Host.Wire(select.topUiManager, select.topUiManager.gameObject);

		match = root.transform.Find(matchName).gameObject;
		foreach (string p in new[] { "imgBtmPlayer1", "imgBtmPlayer2" })
			Host.Build(match, p + ":Image", p + "/btmHead:Image", p + "/btmHead/txtStatus:Text", p + "/btmHead/imgHead:Image",
				p + "/btmHead/imgHead/tx_dz_pp", p + "/btmHead/palMatch:Image,CircularRolling", p + "/btmHead/txtName:Text",
				p + "/imgBtmFee:Image", p + "/imgBtmFee/txtFee:Text");
		Host.Build(match, "btnBack:Button");
		if (rush)
			Host.Add<RushMatching>(match);
		else
			Host.Add<ClassicMatching>(match);

		root.AddComponent<UiCvsManager>();
		root.SetActive(true);
		Host.Run(0.1f);
		GameDataManager.gameMode = rush ? GameMode.rush : GameMode.classicsolo;
		UIBaseManager.PushAndGotoCvs(selName, true, false);
		Host.Run(0.6f);
	}

	static void MakePrefabs()
	{
		GameObject item = Host.Build(Host.Make("ClassicItem:ClassicSoloItem"), "txtFee:Text", "txtPlayerCount:Text",
			"palMap/txtAward:Text", "palMap/imgMapBG:Image", "palRule/Text:Text", "palRule/txtFeeDesc:Text");
		EngineHost.SetPrefab("prefeb/UI/ClassicItem", item);
		for (int i = 1; i <= 6; i++)
			EngineHost.SetPrefab("prefeb/Particles/multimode/tx_dzcj_guangxiao" + i, Host.Make("tx_dzcj_guangxiao" + i));
		GameObject prompt = Host.Make("palPropLimited");
		prompt.SetActive(false);
		Host.Build(prompt, "btmProm/txtProm/txtPlayerPower:Text", "btmProm/txtProm/txtNeedPower:Text", "btnGoshop:Button", "btnPlay:Button");
		Host.Add<PromptPropLimited>(prompt);
		EngineHost.SetPrefab("prefeb/UI/palPropLimited", prompt);
	}

	// The player drags the carousel until the tier is centred.
	void DragTo(int tier)
	{
		float dx = (select.sliderControl.index - tier) * select.sliderControl.itemWidth * GameDataManager.screenScale.x;
		EngineHost.SetMousePosition(new Vector3(200, 400, 0));
		EngineHost.SetMouseButton(0, true);
		EngineHost.RunFrame(Host.Frame);
		EngineHost.SetMousePosition(new Vector3(200 + dx, 400, 0));
		EngineHost.RunFrame(Host.Frame);
		EngineHost.SetMouseButton(0, false);
		Host.Run(0.5f);
		Assert.Equal(tier, select.sliderControl.index);
	}

	void ClickTier(int tier)
	{
		DragTo(tier);
		select.GetItem(tier).GetComponent<ClassicSoloItem>().ClickItemBtn();
		Host.Run(0.1f);
	}

	static void PressEscape()
	{
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.RunFrame(Host.Frame);
		EngineHost.SetKey(KeyCode.Escape, false);
		Host.Run(0.1f);
	}

	string PlayerText(int slot, string path) => Host.TextOf(match, "imgBtmPlayer" + slot + "/" + path);

	static string Scene => SceneManager.GetActiveScene().name;

	// The match screen's end: the loading scene (its LoadingManager, data already loaded) goes on to the game scene.
	static void RunLoadingToGame()
	{
		Host.RunUntil(() => Scene == SceneOperator.loadingSceneName, 2);
		Host.MakeLoadingObject();
		Host.RunUntil(() => Scene == SceneOperator.GetGameSceneName(), 10);
	}

	[Fact]
	public void ClassicTierPaidMatchesThenTakesTheFeeAndLoadsTheGame()
	{
		OpenSelect(false);
		Assert.Equal(ClassicDataManager.GetClassicSoloDatas().Count, select.imgContent.transform.childCount);
		Assert.Equal("300", Host.TextOf(select.GetItem(2), "txtFee"));
		Assert.Equal("600", Host.TextOf(select.GetItem(2), "palMap/txtAward"));
		Assert.Equal(1, select.sliderControl.index);

		ClickTier(2);
		Assert.Equal("cvsClassicMatch", UIBaseManager.GetTopUiName());
		Assert.True(match.activeSelf);
		Assert.False(select.gameObject.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("LastClassicGameLev"));
		int self = ClassicDataManager.GetCurClassicData().self;
		Assert.InRange(self, 1, 2);
		Assert.Equal("player" + GameDataManager.userId, PlayerText(self, "btmHead/txtName"));
		Assert.Equal("LOOK FOR", PlayerText(3 - self, "btmHead/txtStatus"));
		Assert.Equal("300", PlayerText(1, "imgBtmFee/txtFee"));
		Assert.Equal(1000, GameDataManager.gold);

		float t = 0;
		Host.RunUntil(() => { t += Host.Frame; return UIBaseManager.GetTopUiName() == "cvsClassicSelect"; }, 5.5f);
		// t starts 0.1 s after the click (ClickTier's run) and counts the check before the first frame: the random 3 to 5 s
		// from the click, up to the frame that reaches it, less two frames; t is a float sum.
		Assert.InRange(t, 3f - 2 * Host.Frame - 0.001f, 5f - Host.Frame + 0.001f);
		Assert.Equal(700, GameDataManager.gold);
		Assert.Equal(GameDataManager.otherShowUserId, PlayerText(3 - self, "btmHead/txtName"));
		Assert.Equal("PREPARE", PlayerText(3 - self, "btmHead/txtStatus"));

		RunLoadingToGame();
		Assert.Equal(GameMode.classicsolo, GameDataManager.gameMode);
		Assert.Equal(700, GameDataManager.gold);
	}

	[Fact]
	public void RushTierPaidMatchesWithThePlayerFirstAndLoadsTheGame()
	{
		OpenSelect(true);
		Assert.Equal(RushDataManager.GetRushDatas().Count, select.imgContent.transform.childCount);
		Assert.Equal("wo scores more in 45 seconds who wins the game", Host.TextOf(select.GetItem(1), "palRule/Text"));

		ClickTier(2);
		Assert.Equal("cvsRushMatch", UIBaseManager.GetTopUiName());
		Assert.Equal(2, PlayerPrefs.GetInt("LastRushGameLev"));
		Assert.Equal(1, RushDataManager.GetCurRushData().self);
		Assert.Equal("player" + GameDataManager.userId, PlayerText(1, "btmHead/txtName"));
		Assert.Equal("300", PlayerText(2, "imgBtmFee/txtFee"));

		Host.RunUntil(() => UIBaseManager.GetTopUiName() == "cvsRushSelect", 5.5f);
		Assert.Equal(700, GameDataManager.gold);
		RunLoadingToGame();
		Assert.Equal(GameMode.rush, GameDataManager.gameMode);
		Assert.Equal(700, GameDataManager.gold);
	}

	[Fact]
	public void FeeAboveTheGoldOpensTheCoinShopAndTakesNothing()
	{
		foreach (bool rush in new[] { false, true })
		{
			OpenSelect(rush);
			ClickTier(4);	// fee 2000, gold 1000
			Assert.Equal("cvsCoinsShop", UIBaseManager.GetTopUiName());
			Assert.Equal(RechargeDataManager.GetGoldDatasCount(), coins.content.transform.childCount);
			Assert.Equal(4, PlayerPrefs.GetInt(rush ? "LastRushGameLev" : "LastClassicGameLev"));
			Host.Run(6);
			Assert.Equal(1000, GameDataManager.gold);
			Assert.Equal(UIBaseManager.menuSceneName, Scene);

			// Gold equal to the fee is enough, and the match spends all of it.
			coins.ClickBack();
			Host.Run(0.5f);
			Assert.True(select.gameObject.activeSelf);
			GameDataManager.ChangeGold(-700);
			ClickTier(2);	// fee 300
			Assert.Equal(rush ? "cvsRushMatch" : "cvsClassicMatch", UIBaseManager.GetTopUiName());
			Host.RunUntil(() => Scene == SceneOperator.loadingSceneName, 7);
			Assert.Equal(0, GameDataManager.gold);
		}
	}

	[Fact]
	public void BowBelowTheThresholdPromptsShopOrPlayAnyway()
	{
		OpenSelect(false);
		ClickTier(3);	// fee 800; threshold: the Hunter Bow, the player has the Wooden Bow
		Assert.Equal("cvsClassicSelect", UIBaseManager.GetTopUiName());
		Assert.Equal(1, UIBaseManager.GetBorderCount());
		GameObject border = root.transform.Find("palPropLimited").gameObject;
		Assert.Equal("110%", Host.TextOf(border, "btmProm/txtProm/txtPlayerPower"));
		Assert.Equal("119%", Host.TextOf(border, "btmProm/txtProm/txtNeedPower"));

		border.GetComponent<PromptPropLimited>().ClickBtnPlay();
		Host.Run(0.1f);
		Assert.Equal(0, UIBaseManager.GetBorderCount());
		Assert.Null(root.transform.Find("palPropLimited"));
		Assert.Equal("cvsClassicMatch", UIBaseManager.GetTopUiName());
		PressEscape();
		Assert.Equal("cvsClassicSelect", UIBaseManager.GetTopUiName());

		select.GetItem(3).GetComponent<ClassicSoloItem>().ClickItemBtn();
		root.transform.Find("palPropLimited").GetComponent<PromptPropLimited>().ClickBtnGoShop();
		Host.Run(0.1f);
		Assert.Equal("cvsEquipShop", UIBaseManager.GetTopUiName());
		Assert.Equal(0, UIBaseManager.GetBorderCount());
		Assert.Equal(2, GameEventManager.GetEventCondData(GameEventType.ThresholdGuid));

		// Bought in the shop, the Hunter Bow meets the threshold: back on the select screen the tier plays at once.
		EquipDataManager.ObtainEquip(2);
		UIBaseManager.EspaseProc();
		Host.Run(0.1f);
		select.GetItem(3).GetComponent<ClassicSoloItem>().ClickItemBtn();
		Assert.Equal(0, UIBaseManager.GetBorderCount());
		Assert.Equal("cvsClassicMatch", UIBaseManager.GetTopUiName());

		// Rush has its own check: tier 3 wants the Composite Bow.
		OpenSelect(true);
		ClickTier(3);
		border = root.transform.Find("palPropLimited").gameObject;
		Assert.Equal("129%", Host.TextOf(border, "btmProm/txtProm/txtNeedPower"));
		border.GetComponent<PromptPropLimited>().ClickBtnPlay();
		Assert.Equal("cvsRushMatch", UIBaseManager.GetTopUiName());
	}

	[Fact]
	public void MatchingChargesTheFeeOnceWhenTheSearchEnds()
	{
		OpenSelect(false);
		ClickTier(1);
		Host.Run(1);
		// Leaving during the search: nothing is taken, the abandoned search does not go on.
		PressEscape();
		Assert.Equal("cvsClassicSelect", UIBaseManager.GetTopUiName());
		Host.Run(6);
		Assert.Equal(1000, GameDataManager.gold);
		Assert.Equal(UIBaseManager.menuSceneName, Scene);

		select.GetItem(1).GetComponent<ClassicSoloItem>().ClickItemBtn();
		Host.RunUntil(() => GameDataManager.gold != 1000, 5.5f);
		Assert.Equal(900, GameDataManager.gold);
		Assert.False(match.transform.Find("btnBack").gameObject.activeSelf);
		// After the fee is taken the back key no longer leaves.
		PressEscape();
		Assert.True(match.activeSelf);
		RunLoadingToGame();
		Assert.Equal(900, GameDataManager.gold);
	}

	// A picture file of that size (a PNG's signature and header chunk); its file:// address.
	static string Png(int width, int height)
	{
		byte[] png = { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0, 0, 0, 0, 0 };
		BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(16), width);
		BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(20), height);
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
		File.WriteAllBytes(path, png);
		return new Uri(path).AbsoluteUri;
	}

	// A leaderboard entry as the sign-in service answers it, with the player's picture address.
	static string Entry(string headUri) => "{\"data\":{\"headUri\":\"" + headUri + "\",\"score\":11,\"user\":{\"id\":\"g1\",\"name\":\"Robin\"},\"rank\":3}}";

	Image OpponentHead() => match.transform.Find("imgBtmPlayer" + (3 - ClassicDataManager.GetCurClassicData().self) + "/btmHead/imgHead").GetComponent<Image>();

	[Fact]
	public void HeadPicturesFromTheSignInServiceShowOnStatisticsAndTheMatchingScreen()
	{
		// signed in on the statistics screen: the player's picture is downloaded into the head, kept for the other screens
		Host.Start();
		GameServices.signedInSelfJson = Entry(Png(48, 32));
		var m = new MenuScene();
		m.top.ClickBtnHead();
		GameObject info = MenuScene.Find(m.Cvs("cvsStastics"), "imgBtmBaseInfo");
		m.Cvs("cvsStastics").GetComponent<GameStasticsUi>().ClickBtnGGPLogOn();
		Host.Run(0.2f);
		Assert.Equal("Robin", Host.TextOf(info, "txtGoogleName"));
		Rect rect = info.transform.Find("imgHead").GetComponent<Image>().sprite.rect;
		Assert.Equal((48f, 32f), (rect.width, rect.height));
		Assert.Equal(48, GameSDKManager.s_instance.headTexture.width);

		// the opponent found by the search shows its picture when the search ends
		OpenSelect(false);
		GameServices.opponentJson = Entry(Png(20, 10));
		ClickTier(1);
		Host.RunUntil(() => UIBaseManager.GetTopUiName() == "cvsClassicSelect", 5.5f);
		Assert.Equal("Robin", PlayerText(3 - ClassicDataManager.GetCurClassicData().self, "btmHead/txtName"));
		Assert.Equal((20f, 10f), (OpponentHead().sprite.rect.width, OpponentHead().sprite.rect.height));

		// an address on the network (none here): no picture comes and the head keeps its own
		OpenSelect(false);
		GameServices.opponentJson = Entry("http://avatars.example/gp/avatar1.png");
		ClickTier(1);
		Host.RunUntil(() => UIBaseManager.GetTopUiName() == "cvsClassicSelect", 5.5f);
		Assert.Null(GameSDKManager.s_instance.OpponentTexture);
		Assert.Null(OpponentHead().sprite);
	}
}
