/*
 * Builds the shop side of the menu scene in memory and tests buying equipment, the equipment
 * trial, and the coin and diamond packs. ShopScene first registers every prefab the shops clone
 * under an inactive holder, under their Resources paths. It then builds the canvases and screens
 * under an inactive UiCvsManager root, cross-wires the managers and activates the root for one
 * frame. The tests open canvases through UIBaseManager or the top bar buttons, tap items and
 * buttons, then run time forward and check the save data, the stack top, the shown texts, and how
 * GameServices' video and billing switches change what is paid.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu scene's shop canvases and bars, as the scene and the UI prefabs hold them.
public class ShopScene
{
	public GameObject root;
	public TopUiManager top;
	public BottomManager bottom;
	public EquipShopUiManager shop;
	public CoinsShopUi coins;
	public DiamondShopUi diamonds;
	public RechargetGiftUi gifts;
	public GiftBoxUi giftBox;
	public DailyUi daily;
	public ViewAdvForDouble doubler;
	public BuyEquipPush buyPush;

	/// <summary>
	/// Static, and replaced with a new inactive holder each time a scene is built.
	/// </summary>
	static GameObject holder;

	// "prefeb/UI/name:Types": a prefab asset at that Resources path, with its children.
	static void Prefab(string spec, params string[] children)
	{
		// The path is the part before ':'; the object name is the spec after the last '/', types
		// included, so "prefeb/UI/equipItem:EquipItem" makes "equipItem:EquipItem".
		string path = spec.Split(':')[0];
		GameObject obj = Host.Make(spec.Substring(path.LastIndexOf('/') + 1), holder.transform);
		Host.Build(obj, children);
		// Every MonoBehaviour on the prefab is wired by hand, because prefabs under the inactive
		// holder never start.
		foreach (MonoBehaviour c in obj.GetComponents<MonoBehaviour>())
			Host.Wire(c, obj);
		EngineHost.SetPrefab(path, obj);
	}

	static GameObject Canvas(GameObject root, string name, params string[] specs)
	{
		GameObject cvs = Host.Make(name + ":Canvas", root.transform);
		cvs.SetActive(false);
		return Host.Build(cvs, specs);
	}

	/// <summary>
	/// Adds a named child to the canvas, builds its children, then adds T through Host.Add and
	/// returns it.
	/// </summary>
	static T Screen<T>(GameObject cvs, string name, params string[] specs) where T : Component
	{
		GameObject obj = Host.Make(name, cvs.transform);
		Host.Build(obj, specs);
		return Host.Add<T>(obj);
	}

	/// <summary>
	/// Suffixes that turn an award block path into its image and text children.
	/// </summary>
	const string award = "/imgAward:Image", awardText = "/txtAward:Text";

	// Host.Start, then the menu scene's canvases under UiCvsManager, the main menu shown.
	public ShopScene()
	{
		// The constructor starts the host itself, so the shop tests do not call Host.Start.
		Host.Start();
		holder = new GameObject("prefabs");
		holder.SetActive(false);
		// Registers a model for each equipment id from 1 to 12 under prefeb/game/equip/.
		foreach (EquipData data in Enumerable.Range(1, 12).Select(EquipDataManager.GetEquipData))
			Prefab("prefeb/game/equip/" + data.fileName[0]);
		Prefab("prefeb/UI/equipItem:EquipItem", "imgEquip:Image", "imgGole:Image", "recommendFlag:Image", "imgSelect:Image", "txtOwned:Text", "txtPrice:Text");
		Prefab("prefeb/UI/coinsItem:CoinsShopItem", "txtTicket:Text", "txtDesc:Text", "btmBounds/txtAdd:Text", "txtOrgCount:Text", "btnBuy/txtBuy:Text", "imgTicket:Image", "imgCutOff");
		foreach (string gift in new[] { "prefeb/UI/itemGiftWithProp", "prefeb/UI/itemGiftNoProp" })
			Prefab(gift + ":RechargetGiftItem", "imgEquip:Image", "btnBuy:Button", "btnBuy/txtPrice:Text", "txtDesc:Text", "txtEquipContents:Text", "btmContent/txtCoin:Text", "btmContent/txtCash:Text",
				"btmContent/btmEquip/btmBow/palEquipPropData", "btmContent/btmEquip/btmArrow/palEquipPropData");
		Prefab("prefeb/UI/itemEquipPropData", "txtPropName:Text", "txtPropData:Text");
		Prefab("prefeb/UI/palCompleteSuccess", "Text:Text");
		Prefab("prefeb/UI/palBuyGiftSuccess", "Text:Text");
		Prefab("prefeb/UI/btmGiveAway:GiveGiftBorder", "btnTry:Button", "txtEquipName:Text", "btmEquip/imgEquip:Image");
		Prefab("prefeb/UI/btmAward:Image", "imgAward:Image", "txtAward:Text");
		Prefab("prefeb/UI/imgFlagProm:Image");
		Prefab("prefeb/UI/txtBuyFail:Text");
		Prefab("prefeb/UI/giftItem:GiftBoxItem,Image", "txtDesc:Text", "btmaward1/txtData:Text", "btmaward1" + award, "btmaward2/txtData:Text", "btmaward2" + award);
		Prefab("prefeb/UI/dailyItem:DailyItem", "dailyItemShow:Image", "dailyItemShow/txtDesc:Text", "dailyItemShow/btmReceived:Image", "dailyItemShow/btnReceive:Button", "dailyItemShow/imgComplete:Image",
			"dailyItemShow/btmCompleted:Image", "dailyItemShow/percent/sldPercent:Slider", "dailyItemShow/percent/txtPercent:Text",
			"dailyItemShow/award1" + award, "dailyItemShow/award1" + awardText, "dailyItemShow/award2" + award, "dailyItemShow/award2" + awardText);

		// Everything below is built while the root is inactive; it is activated only at the end.
		root = Host.Make("UiCvsManager");
		root.SetActive(false);
		GameObject menu = Canvas(root, "cvsMainMenu");
		top = Screen<TopUiManager>(menu, "palTop:Image", "btnGold/imgGold:Image", "btnGold/txtGold:Text", "btnDiamond/imgDiamond:Image", "btnDiamond/txtDiamond:Text",
			"btnStrength/imgStrength:Image", "btnStrength/txtStrength:Text", "btnStrength/txtCutdown:Text", "btnRechargeGift", "imgHead", "txtName", "palStrengthShop");
		bottom = Screen<BottomManager>(menu, "palBottom", "imgGiftCount/txtCount:Text", "imgDailyCount/txtCount:Text");
		doubler = Screen<ViewAdvForDouble>(menu, "palAdvForDouble", "palAward/award1" + award, "palAward/award1" + awardText, "palAward/award2" + award, "palAward/award2" + awardText, "btnViewAdv");
		// The double reward, daily and recharge gift borders start hidden.
		doubler.gameObject.SetActive(false);
		daily = Screen<DailyUi>(menu, "palDaily", "comleteCond:Image", "comleteCond/imgComplete:Image", "comleteCond/btnReceive:Button", "comleteCond/txtDesc:Text",
			"comleteCond/comeplete1:Image", "comleteCond/comeplete2:Image", "comleteCond/comeplete3:Image", "comleteCond/comeplete4:Image",
			"comleteCond/award1" + award, "comleteCond/award1" + awardText, "comleteCond/award2" + award, "comleteCond/award2" + awardText, "dailyContent", "imgReceive/txtCount:Text");
		daily.gameObject.SetActive(false);
		gifts = Screen<RechargetGiftUi>(menu, "palRechargeGift", "giftContent:VerticalLayoutGroup");
		gifts.gameObject.SetActive(false);

		GameObject eqs = Canvas(root, "cvsEquipShop");
		buyPush = Screen<BuyEquipPush>(eqs, "palPushBuyEquip", "palProp");
		buyPush.gameObject.SetActive(false);
		shop = Screen<EquipShopUiManager>(eqs, "EQSUiControl", "palPropItem/txtPropItem:Text", "palPropItem/sldPropItem:Slider", "palPropItem/txtPercent:Text", "txtName:Text", "palProp",
			"btnBuy:Button,Image", "btnBuy/txtHasEquip:Text", "btnBuy/imgGold:Image", "btnBuy/txtPrice:Text", "btnBuy/imgEquiping", "btnBuy/imgLevLock/txtLev:Text",
			"rtCamera/ErulerBow/Animater", "rtCamera/ErulerArrow/Animater", "rtCamera/ErulerGlave/Animater/wolfarms_skin_new/Glaves1:SkinnedMeshRenderer",
			"rtCamera/ErulerGlave/Animater/wolfarms_skin_new/Glaves2:SkinnedMeshRenderer", "btnBow:Image", "btnArrow:Image", "btnGear:Image", "imgAbout/borderMask:Image",
			"btnPrev:Button,Image", "btnNext:Button,Image", "palMask:Image", "equipContent", "btnAdvForTry:Button", "btnAdvForTry/imgCdBtm/txtDesc:Text",
			"btnAdvForTry/imgCdBtm/txtCutdown:Text", "btnAdvForTry/imgNoCdBtm", "btnAdvForTry/imgEffect:Image,SpriteAnimation", "recommendFlag:Image");
		// Each guide subscriber gets a reference back to the shop.
		shop.gameObject.AddComponent<ShopGuidSubscriber>().equipShopUi = shop;
		shop.gameObject.AddComponent<TresholdGuidSubscriber>().equipShopUi = shop;
		shop.palPropItem.SetActive(false);
		shop.topUiManager = top;
		shop.palTop = top.GetComponent<Image>();
		shop.buyEquipPush = buyPush;
		shop.cvsUi = eqs.GetComponent<Canvas>();
		// The buy-equipment push shares the shop's prop panel and model camera instead of having
		// its own.
		buyPush.palPropItem = shop.palPropItem;
		buyPush.rtCamera = shop.rtCamera;

		// Registered before the loop below, which fetches it by path.
		Prefab("prefeb/UI/imgAwardModel:Image");
		foreach (string name in new[] { "cvsCoinsShop", "cvsDiamondShop" })
		{
			GameObject cvs = Canvas(root, name);
			// DiamondShopUi converts to CoinsShopUi, so this one loop sets the same fields on both
			// shops.
			CoinsShopUi ui = name == "cvsCoinsShop" ? Screen<CoinsShopUi>(cvs, "CoinShopUiController", "content") : Screen<DiamondShopUi>(cvs, "DiamondShopUiController", "content");
			ui.coinsItem = Resources.Load("prefeb/UI/coinsItem", typeof(GameObject)) as GameObject;
			ui.imgAwardModel = Resources.Load("prefeb/UI/imgAwardModel", typeof(GameObject)) as GameObject;
			ui.cvsCoinsShop = cvs;
			ui.palTopUi = top.GetComponent<Image>();
		}
		// Both shops are found back by path, because the loop variable only holds the last one.
		coins = root.transform.Find("cvsCoinsShop/CoinShopUiController").GetComponent<CoinsShopUi>();
		diamonds = root.transform.Find("cvsDiamondShop/DiamondShopUiController").GetComponent<DiamondShopUi>();

		giftBox = Screen<GiftBoxUi>(Canvas(root, "cvsGiftBox"), "GiftBoxUi", "giftContent:VerticalLayoutGroup", "palMask:Image");

		top.coinsShopUi = coins;
		top.diamondShopUi = diamonds;
		top.rechargetGiftUi = gifts;
		gifts.topUiManager = top;
		gifts.cvsUI = menu.GetComponent<Canvas>();
		bottom.dailyUi = daily;
		daily.topUiManager = giftBox.topUiManager = doubler.topUiManager = top;
		daily.bottomManager = giftBox.bottomManager = bottom;
		daily.viewAdvForDouble = doubler;
		// Added last, so UiCvsManager starts with all canvases in place once the root is
		// activated.
		root.AddComponent<UiCvsManager>();
		root.SetActive(true);
		Host.Run(Host.Frame);
	}

	public void Open(string cvs)
	{
		// Pushes the canvas onto the stack, then runs 0.5 s so the screen has shown and filled its
		// list.
		UIBaseManager.PushAndGotoCvs(cvs, true);
		Host.Run(0.5f);
	}

	/// <summary>
	/// Null when no border is open.
	/// </summary>
	public string TopBorder => UIBaseManager.GetCurBorderInfo()?.name;

	public GameObject Item(GameObject content, int i) => content.transform.GetChild(i).gameObject;

	/// <summary>
	/// Total experience to reach a level from level 1: the need of each level from 2 to lev, e.g.
	/// ExpFor(2) is GetLevNeedExp(2) alone, ExpFor(1) is 0, and ExpFor(0) throws because Range gets
	/// a count of -1.
	/// </summary>
	public static int ExpFor(int lev) => Enumerable.Range(2, lev - 1).Sum(GameDataManager.GetLevNeedExp);
}

public class ShopTests
{
	// A tap on the list item showing equipment id.
	static void Pick(ShopScene s, EquipType type, int id)
	{
		// The list shows items in display order, so the equipment id is mapped to its position
		// first.
		s.Item(s.shop.equipContent, EquipDataManager.GetEquipShowIndex(type, id)).GetComponent<EquipItem>().ClickBtnItem();
	}

	/// <summary>
	/// The lock image under the buy button is the lock state the tests read.
	/// </summary>
	static bool Locked(ShopScene s) => s.shop.btnBuy.transform.Find("imgLevLock").gameObject.activeSelf;

	[Fact]
	public void EquipShopShowsTabsLocksAndTheDaysRecommendation()
	{
		var s = new ShopScene();
		s.Open("cvsEquipShop");
		EquipShopUiManager shop = s.shop;
		// bow tab: the recommended bow first, then owned, then the rest; the worn bow selected
		Assert.Equal(new[] { 3, 1, 2, 4, 5 }, EquipDataManager.GetEquipGrpShow(EquipType.bow));
		Assert.Equal(5, shop.equipContent.transform.childCount);
		Assert.True(s.Item(shop.equipContent, 0).transform.Find("recommendFlag").gameObject.activeSelf);
		// Bow 1 is worn, so the second item carries the selection mark, and the bow tab is fully
		// opaque.
		Assert.True(s.Item(shop.equipContent, 1).transform.Find("imgSelect").gameObject.activeSelf);
		Assert.Equal("Wooden Bow", shop.txtName.text);
		Assert.Equal("EQUIPPED", Host.TextOf(shop.gameObject, "btnBuy/txtHasEquip"));
		Assert.False(shop.btnBuy.interactable);
		Assert.Equal(1f, shop.btnBow.GetComponent<Image>().color.a);

		// level 1: the level-9 bow is locked; the recommended level-4 bow is not, only too dear
		Pick(s, EquipType.bow, 5);
		Assert.Equal("Champion Bow", shop.txtName.text);
		Assert.True(Locked(s));
		Assert.Equal("LV.9", Host.TextOf(shop.gameObject, "btnBuy/imgLevLock/txtLev"));
		Assert.False(shop.btnBuy.interactable);
		// Bow 3 is not locked, but 8000 is more than the gold held, so the buy button stays off.
		Pick(s, EquipType.bow, 3);
		Assert.False(Locked(s));
		Assert.True(shop.recommendFlag.gameObject.activeSelf);
		Assert.Equal("8000", Host.TextOf(shop.gameObject, "btnBuy/txtPrice"));
		Assert.False(shop.btnBuy.interactable);

		// arrow tab: the day's arrow first, the worn arrow shown
		shop.ClickArrowBtn();
		Host.Run(0.5f);
		int recommended = EquipDataManager.GetRecommendEquip(EquipType.arrow).id;
		// The arrow list is checked as a set, ids 6 to 9, because its order depends on the day's
		// recommendation.
		Assert.Equal(new[] { 6, 7, 8, 9 }, EquipDataManager.GetEquipGrpShow(EquipType.arrow).OrderBy(id => id));
		Assert.Equal(recommended, EquipDataManager.GetEquipGrpShow(EquipType.arrow)[0]);
		Assert.Equal(4, shop.equipContent.transform.childCount);
		Assert.Equal("Wooden Arrow", shop.txtName.text);
		Assert.Equal(1f, shop.btnArrow.GetComponent<Image>().color.a);
		// Switching tabs turns the old tab's alpha to 0.
		Assert.Equal(0f, shop.btnBow.GetComponent<Image>().color.a);
		Pick(s, EquipType.arrow, recommended);
		Assert.True(shop.recommendFlag.gameObject.activeSelf);
		Assert.False(Locked(s));

		// gear tab: no recommendation; the level-7 glove locked
		shop.ClickGearBtn();
		Host.Run(0.5f);
		Assert.Equal(3, shop.equipContent.transform.childCount);
		Assert.Equal("Leather Glove", shop.txtName.text);
		Pick(s, EquipType.gear, 12);
		Assert.True(Locked(s));
		Assert.False(shop.recommendFlag.gameObject.activeSelf);

		// closed on the gear tab and opened again: the bow tab, and the gear tab still has its glove model
		shop.ClickBackBtn();
		Host.Run(0.5f);
		s.Open("cvsEquipShop");
		Assert.Equal("Wooden Bow", shop.txtName.text);
		shop.ClickGearBtn();
		Host.Run(0.5f);
		Assert.Equal("Leather Glove", shop.txtName.text);
		Assert.NotNull(shop.rtCamera.transform.Find("ErulerGlave/Animater/wolfarms_skin_new"));
	}

	[Fact]
	public void EquipShopBuysWithGoldOrDiamondsWearsAndRefusesWhatCantBePaid()
	{
		var s = new ShopScene();
		// Enough experience for level 2, which the bow 2 check needs.
		GameDataManager.ChangeExp(ShopScene.ExpFor(2));
		s.Open("cvsEquipShop");
		EquipShopUiManager shop = s.shop;
		// the level-2 bow for 2000 gold with 1000: the button is off; a tap anyway buys nothing and opens the coin shop
		Pick(s, EquipType.bow, 2);
		Assert.False(Locked(s));
		Assert.Equal("2000", Host.TextOf(shop.gameObject, "btnBuy/txtPrice"));
		Assert.False(shop.btnBuy.interactable);
		// The tap opens the coin shop and records the equipment shop as the screen that started
		// the purchase.
		shop.ClickBuyBtn();
		Assert.False(EquipDataManager.IsOwnedEquip(2));
		Assert.Equal(1000, GameDataManager.gold);
		Assert.Equal("cvsCoinsShop", UIBaseManager.GetTopUiName());
		Assert.Same(shop, s.top.whoIsDoingIap);
		s.coins.ClickBack();
		Host.Run(0.5f);

		// back on the shop (the worn bow shown again), with the gold
		Assert.Equal("Wooden Bow", shop.txtName.text);
		// 1000 + 1500 = 2500; buying for 2000 leaves 500.
		GameDataManager.ChangeGold(1500);
		Pick(s, EquipType.bow, 2);
		Assert.True(shop.btnBuy.interactable);
		shop.ClickBuyBtn();
		Host.Run(0.5f);
		Assert.Equal(500, GameDataManager.gold);
		Assert.Equal("500", Host.TextOf(s.top.gameObject, "btnGold/txtGold"));
		Assert.True(EquipDataManager.IsOwnedEquip(2));
		Assert.Equal(2, EquipDataManager.GetCurEquipId(EquipType.bow));
		Assert.Equal("EQUIPPED", Host.TextOf(shop.gameObject, "btnBuy/txtHasEquip"));
		Assert.Equal("palCompleteSuccess", s.TopBorder);
		// The shop index now points at bow 2 in the display order.
		Assert.Equal(2, EquipDataManager.GetEquipGrpShow(EquipType.bow)[shop.index]);
		// Closes the success border so later taps reach the shop.
		UIBaseManager.PopRemoveBorder();

		// an owned bow is worn again for nothing
		Pick(s, EquipType.bow, 1);
		Assert.Equal("EQUIP", Host.TextOf(shop.gameObject, "btnBuy/txtHasEquip"));
		// The owned bow is worn again without any gold being spent.
		shop.ClickBuyBtn();
		Assert.Equal(1, EquipDataManager.GetCurEquipId(EquipType.bow));
		Assert.Equal(500, GameDataManager.gold);

		// diamonds: the level-6 bow for 60, once the level and the diamonds are there
		GameDataManager.ChangeExp(ShopScene.ExpFor(6));
		// 10 + 90 = 100 diamonds; the 60 diamond bow leaves 40, and the gold is untouched.
		GameDataManager.ChangeDiamond(90);
		Pick(s, EquipType.bow, 4);
		Assert.False(Locked(s));
		Assert.True(shop.btnBuy.interactable);
		shop.ClickBuyBtn();
		Host.Run(0.5f);
		Assert.Equal(40, GameDataManager.diamond);
		Assert.Equal("40", Host.TextOf(s.top.gameObject, "btnDiamond/txtDiamond"));
		Assert.Equal(500, GameDataManager.gold);
		Assert.Equal(4, EquipDataManager.GetCurEquipId(EquipType.bow));
	}

	[Fact]
	public void EquipTrialNeedsAVideoWearsTheRecommendedBowAndEndsWhenItsTimeIsUp()
	{
		var s = new ShopScene();
		s.Open("cvsEquipShop");
		EquipShopUiManager shop = s.shop;
		GameObject offer = shop.btnAdvForTry.gameObject;
		// no video: the recommended bow shows no trial offer
		Pick(s, EquipType.bow, 3);
		Assert.False(offer.activeSelf);

		// offered, but the video then fails: a prompt, the offer gone, nothing worn
		GameServices.videoAvailable = true;
		// Picking another bow and back again refreshes the trial offer after the video switch
		// changed.
		Pick(s, EquipType.bow, 1);
		Pick(s, EquipType.bow, 3);
		Assert.True(offer.activeSelf && shop.btnAdvForTry.interactable);
		// Video turned off between the offer and the click, so the click finds no video.
		GameServices.videoAvailable = false;
		shop.ClickBtnAdv();
		Host.Run(0.2f);
		Assert.False(offer.activeSelf);
		Assert.NotNull(shop.transform.Find("imgFlagProm(Clone)"));
		Assert.Equal(1, EquipDataManager.GetCurEquipId(EquipType.bow));
		Assert.Equal(EquipRecomStatus.noUse, EquipDataManager.GetRecommandStatus(EquipType.bow));

		// watched: the trial starts and the bow is worn, its time counting down
		GameServices.videoAvailable = true;
		Pick(s, EquipType.bow, 1);
		Pick(s, EquipType.bow, 3);
		shop.ClickBtnAdv();
		Host.Run(1f);
		Assert.Equal(3, EquipDataManager.GetCurEquipId(EquipType.bow));
		Assert.Equal(EquipRecomStatus.inUse, EquipDataManager.GetRecommandStatus(EquipType.bow));
		// Either text is accepted, since a second may already have passed.
		Assert.Contains(Host.TextOf(shop.gameObject, "btnAdvForTry/imgCdBtm/txtCutdown"), new[] { "05:00", "04:59" });
		Assert.False(EquipDataManager.IsOwnedEquip(3));

		// its 300 s are up: the best owned bow is worn again, the trial used, and buying the bow offered
		PlayerPrefs.SetString("equipTryTime1", DateTime.UtcNow.AddSeconds(-GameConfig.equipTryTime - 1).Ticks.ToString());
		Host.Run(1f);
		Assert.Equal(1, EquipDataManager.GetCurEquipId(EquipType.bow));
		Assert.Equal(EquipRecomStatus.invalid, EquipDataManager.GetRecommandStatus(EquipType.bow));
		Assert.Equal("palPushBuyEquip", s.TopBorder);
		Assert.False(offer.activeSelf);

		// "buy" on the offer: the shop guide event shows that bow, handled once
		s.buyPush.ClickBtnBuy();
		Host.Run(0.5f);
		Assert.Null(s.TopBorder);
		Assert.Equal("Composite Bow", shop.txtName.text);
		Assert.Equal(3, EquipDataManager.GetEquipGrpShow(EquipType.bow)[shop.index]);
		// The guide event was consumed, so it will not fire again.
		Assert.False(GameEventManager.CheckHasEvent(GameEventType.ShopGuid, shop.GetComponent<ShopGuidSubscriber>()));
	}

	// A pack bought twice in a row: billing answers unpaid unless the test says paid; a paid pack pays once.
	static void BuyPack(ShopScene s, CoinsShopUi ui, Func<int> balance, string topText, int pack)
	{
		int before = balance();
		CoinsShopItem item = ui.content.transform.GetChild(0).GetComponent<CoinsShopItem>();
		item.ClickBuy();
		Host.Run(0.5f);
		Assert.Equal(before, balance());
		// A failed purchase leaves a fail text under the shop.
		Assert.NotNull(ui.transform.Find("txtBuyFail(Clone)"));

		GameServices.billingPays = true;
		item.ClickBuy();
		item.ClickBuy();
		// Two clicks with 2 s to complete; the balance rises once by the pack size and the fail
		// text is gone.
		Host.Run(2f);
		Assert.Equal(before + pack, balance());
		Assert.Equal((before + pack).ToString(), Host.TextOf(s.top.gameObject, topText));
		Assert.Null(ui.transform.Find("txtBuyFail(Clone)"));
	}

	[Fact]
	public void CoinShopPaysItsPackOnlyWhenBillingPaysAndOnce()
	{
		var s = new ShopScene();
		s.top.ClickCoinShop();
		Host.Run(0.5f);
		Assert.Equal("cvsCoinsShop", UIBaseManager.GetTopUiName());
		// One item per gold pack; the first is 5000 for $0.99.
		Assert.Equal(RechargeDataManager.GetGoldDatasCount(), s.coins.content.transform.childCount);
		GameObject first = s.coins.content.transform.GetChild(0).gameObject;
		Assert.Equal("X 5000", Host.TextOf(first, "txtTicket"));
		Assert.Equal("$0.99", Host.TextOf(first, "btnBuy/txtBuy"));

		BuyPack(s, s.coins, () => GameDataManager.gold, "btnGold/txtGold", 5000);
		// A gold pack leaves the 10 diamonds as they were.
		Assert.Equal(10, GameDataManager.diamond);
	}

	[Fact]
	public void DiamondShopPaysItsPackOnlyWhenBillingPaysAndOnce()
	{
		var s = new ShopScene();
		s.top.ClickDiamondShop();
		Host.Run(0.5f);
		Assert.Equal("cvsDiamondShop", UIBaseManager.GetTopUiName());
		Assert.Equal(RechargeDataManager.GetDiamondDatasCount(), s.diamonds.content.transform.childCount);
		Assert.Equal("X 20", Host.TextOf(s.diamonds.content.transform.GetChild(0).gameObject, "txtTicket"));

		BuyPack(s, s.diamonds, () => GameDataManager.diamond, "btnDiamond/txtDiamond", 20);
		// A diamond pack leaves the 1000 gold as it was.
		Assert.Equal(1000, GameDataManager.gold);
	}
}
