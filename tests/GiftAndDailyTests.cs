/*
 * Drives a fresh ShopScene per test through gift packs, gift boxes, daily tasks, the video
 * double-reward offer and level-up gifts. Each test presses the same UI handlers a player would,
 * runs the host clock so borders open and close, then checks balances, owned equipment and which
 * border is on top. Taps are often repeated to show a reward is paid once. The asserted balances
 * start from 1000 gold and 10 diamonds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Gift packs, gift boxes, daily tasks, double reward, level-up and shop-guide events.
public class GiftAndDailyTests
{
	/// <summary>
	/// Checks only the child's own active flag, not its parents'. Transform.Find returns null for a
	/// wrong path, so a bad path throws rather than failing the assert.
	/// </summary>
	static bool Shown(GameObject root, string path) => root.transform.Find(path).gameObject.activeSelf;

	[Fact]
	public void GiftPackGivesItsEquipmentAndCoinsOnlyWhenPaidAndOnce()
	{
		var s = new ShopScene();
		s.top.ClickBtnRechargeGift();
		// Half a second lets the border's opening finish before it is read as the top border.
		Host.Run(0.5f);
		Assert.Equal("palRechargeGift", s.TopBorder);
		// Two packs are listed before any purchase; the first one, row 0, is the starter pack
		// checked below.
		Assert.Equal(2, s.gifts.giftContent.transform.childCount);
		GameObject starter = s.Item(s.gifts.giftContent, 0);
		Assert.Equal("$1.99", Host.TextOf(starter, "btnBuy/txtPrice"));
		Assert.Equal("5000", Host.TextOf(starter, "btmContent/txtCoin"));
		Assert.True(Shown(starter, "btmContent/btmEquip/btmBow"));

		// unpaid: a failure notice, nothing given
		starter.GetComponent<RechargetGiftItem>().ClickBtnBuy();
		Host.Run(0.5f);
		// A refused payment reuses the palCompleteSuccess border, with failure text.
		Assert.Equal("palCompleteSuccess", s.TopBorder);
		Assert.Equal("complete failed!", Host.TextOf(s.root, "cvsMainMenu/palCompleteSuccess/Text"));
		Assert.Equal(1000, GameDataManager.gold);
		Assert.Equal(10, GameDataManager.diamond);
		Assert.False(EquipDataManager.IsOwnedEquip(3));
		Assert.False(GiftDataManager.IsRechargeGiftBuy(0));
		// Pops the notice so the later success border can be checked as the top one.
		UIBaseManager.PopRemoveBorder();

		// paid (two taps): the bow (worn), 5000 coins and 20 cash once; the pack is bought and leaves the list
		GameServices.billingPays = true;
		Host.Run(2f);
		starter.GetComponent<RechargetGiftItem>().ClickBtnBuy();
		// The second tap must not pay again: the totals below are 1000 + 5000 = 6000 gold and 10 +
		// 20 = 30 diamonds, one payment.
		starter.GetComponent<RechargetGiftItem>().ClickBtnBuy();
		Host.Run(1f);
		Assert.Equal(6000, GameDataManager.gold);
		Assert.Equal(30, GameDataManager.diamond);
		Assert.Equal("6000", Host.TextOf(s.top.gameObject, "btnGold/txtGold"));
		Assert.True(EquipDataManager.IsOwnedEquip(3));
		// The pack's bow is both owned and worn, not only added.
		Assert.Equal(3, EquipDataManager.GetCurEquipId(EquipType.bow));
		Assert.True(GiftDataManager.IsRechargeGiftBuy(0));
		Assert.Equal("palBuyGiftSuccess", s.TopBorder);
		Assert.Equal("You have got Composite Bow  +  5000 coins  +  20 cash, enjoy your game!", Host.TextOf(s.root, "cvsMainMenu/palBuyGiftSuccess/Text"));
		Assert.Equal(1, s.gifts.giftContent.transform.childCount);
		// Rebuilding the list still leaves out pack 0. The remaining row is giftIndex 1, so the
		// bought state comes from GiftDataManager, not from the destroyed row.
		s.gifts.InitUi();
		Host.Run(0.5f);
		Assert.Equal(1, s.gifts.giftContent.transform.childCount);
		Assert.Equal(1, s.gifts.giftContent.transform.GetChild(0).GetComponent<RechargetGiftItem>().giftIndex);
	}

	[Fact]
	public void GiftBoxesAreClaimedByLevelAndByWinsEachOnce()
	{
		var s = new ShopScene();
		// Exp to reach level 3 owes level gifts for levels 2 and 3, shown as one row. The single
		// extra classic win owes one win gift, the second row.
		GameDataManager.ChangeExp(ShopScene.ExpFor(3));
		GameDataManager.SetStaticData(GameStasticsType.classicWin, GameDataManager.classicWinCount + 1);
		s.bottom.ClickBtnGift();
		Host.Run(0.5f);
		GameObject content = s.giftBox.giftContent;
		// level 3: the level gift (for levels 2 and 3); one win: the win gift
		Assert.Equal(2, content.transform.childCount);
		Assert.Equal(GiftType.gradeLev, s.Item(content, 0).GetComponent<GiftBoxItem>().type);
		Assert.Equal("500", Host.TextOf(s.Item(content, 0), "btmaward1/txtData"));
		Assert.Equal("2", Host.TextOf(s.Item(content, 0), "btmaward2/txtData"));

		// two taps on the level gift: paid once, the row stays for level 3
		s.Item(content, 0).GetComponent<GiftBoxItem>().ClickBtnReceive();
		s.Item(content, 0).GetComponent<GiftBoxItem>().ClickBtnReceive();
		Host.Run(1f);
		// One payment of 500 gold and 2 diamonds despite two taps: 1500 and 12.
		Assert.Equal(1500, GameDataManager.gold);
		Assert.Equal(12, GameDataManager.diamond);
		// The row stays because level 3's gift is still owed; the badge's 2 counts it plus the win
		// gift.
		Assert.Equal(2, content.transform.childCount);
		Assert.Equal("2", Host.TextOf(s.bottom.gameObject, "imgGiftCount/txtCount"));
		s.Item(content, 0).GetComponent<GiftBoxItem>().ClickBtnReceive();
		Host.Run(1f);
		Assert.Equal(2000, GameDataManager.gold);
		Assert.Equal(14, GameDataManager.diamond);
		// The second claim reaches 2000 gold and 14 diamonds and removes the level row, leaving
		// only the win gift.
		Assert.Equal(1, content.transform.childCount);

		// the win gift: 300 gold and 1 strength
		GiftBoxItem win = s.Item(content, 0).GetComponent<GiftBoxItem>();
		Assert.Equal(GiftType.winGame, win.type);
		Assert.Equal(0, win.index);
		int strength = GameDataManager.strenth;
		win.ClickBtnReceive();
		Host.Run(1f);
		Assert.Equal(2300, GameDataManager.gold);
		Assert.Equal(strength + 1, GameDataManager.strenth);
		// The win gift pays 300 gold and 1 strength but no diamonds.
		Assert.Equal(14, GameDataManager.diamond);
		Assert.Equal(0, content.transform.childCount);
		Assert.Equal(0, GiftDataManager.GetReceiveGiftCount());
		// With nothing left to claim, the count is zero and the bottom badge is hidden.
		Assert.False(s.bottom.imgGiftCount.gameObject.activeSelf);
	}

	static DailyItem Task(ShopScene s, int row) => s.Item(s.daily.dailyContent, row).GetComponent<DailyItem>();

	/// <summary>
	/// Hiding and reopening rebuilds the rows from the current task counts; the second spent a
	/// second so the border finishes opening.
	/// </summary>
	static void ReopenDaily(ShopScene s)
	{
		s.daily.HideSelf();
		s.bottom.ClickBtnDaily();
		Host.Run(1f);
	}

	[Fact]
	public void DailyTaskIsReceivedOnlyWhenCompleteAndOnceThenAllCompletePays()
	{
		var s = new ShopScene();
		// three training levels played today
		DailyDataManager.AddCompPercetCount(TaskType.completeTraining, 3);
		ReopenDaily(s);
		// One row fewer than dailyCount is listed, and task index 3 already reports received
		// before any tap.
		Assert.Equal(DailyDataManager.dailyCount - 1, s.daily.dailyContent.transform.childCount);
		GameObject training = s.Item(s.daily.dailyContent, 0);
		Assert.Equal("3/3", Host.TextOf(training, "dailyItemShow/percent/txtPercent"));
		Assert.True(Shown(training, "dailyItemShow/btnReceive"));
		// the others are not complete: no receive button
		for (int i = 1; i < s.daily.dailyContent.transform.childCount; i++)
		{
			Assert.False(Shown(s.Item(s.daily.dailyContent, i), "dailyItemShow/btnReceive"));
			// An incomplete task shows btmCompleted instead of a receive button.
			Assert.True(Shown(s.Item(s.daily.dailyContent, i), "dailyItemShow/btmCompleted"));
		}

		Task(s, 0).ClickBtnReceive();
		Task(s, 0).ClickBtnReceive();
		Host.Run(1f);
		// The training task pays 300 gold once: 1000 + 300.
		Assert.Equal(1300, GameDataManager.gold);
		Assert.False(Shown(training, "dailyItemShow/btnReceive"));
		Assert.True(Shown(training, "dailyItemShow/btmReceived"));
		Assert.True(Shown(s.daily.comleteCond.gameObject, "comeplete1"));
		Assert.Equal(0, DailyDataManager.GetCanReceiveCount());
		Assert.False(s.bottom.imgDailyCount.gameObject.activeSelf);
		// The all-complete button stays hidden while other tasks are unreceived.
		Assert.False(Shown(s.daily.comleteCond.gameObject, "btnReceive"));

		// the other tasks done and received: the all-complete reward, once; no video, no offer to double it
		DailyDataManager.AddCompPercetCount(TaskType.completeClassic, 2);
		DailyDataManager.AddCompPercetCount(TaskType.completeRush, 2);
		DailyDataManager.AddCompPercetCount(TaskType.winGameTimes, 3);
		ReopenDaily(s);
		Assert.Equal(TaskStatus.received, DailyDataManager.GetShowTaskStatus(3));
		for (int i = 0; i < 3; i++)
			Task(s, i).ClickBtnReceive();
		Host.Run(1f);
		// The three rewards add 500, 500 and 800 gold to 1300, giving 3100, plus 5 diamonds.
		Assert.Equal(1300 + 500 + 500 + 800, GameDataManager.gold);
		Assert.Equal(15, GameDataManager.diamond);
		Assert.True(Shown(s.daily.comleteCond.gameObject, "btnReceive"));
		s.daily.ClickAllComplete();
		s.daily.ClickAllComplete();
		Host.Run(1f);
		// Two taps on all-complete pay 1500 gold and 10 diamonds once: 4600 and 25.
		Assert.Equal(3100 + 1500, GameDataManager.gold);
		Assert.Equal(25, GameDataManager.diamond);
		Assert.Equal(DailyDataManager.dailyCount, DailyDataManager.GetReceiveCount());
		Assert.False(Shown(s.daily.comleteCond.gameObject, "btnReceive"));
		// No video is available, so no double-reward border opens and the top bar is not blocked.
		Assert.Null(s.TopBorder);
		Assert.False(UIBaseManager.isTopBan);
	}

	[Fact]
	public void DoubleRewardIsOfferedOnlyWithAVideoAndPaysTheAwardAgainOnce()
	{
		var s = new ShopScene();
		var types = new List<AwardType> { AwardType.gold, AwardType.diamond };
		var counts = new List<int> { 300, 5 };
		// Without a video the offer returns false and changes nothing on screen.
		Assert.False(s.doubler.CheckHasAdv(types, counts, SDKEventType.viewAdvForDoubleDaily));
		Assert.Null(s.TopBorder);
		Assert.False(s.doubler.gameObject.activeSelf);
		Assert.False(UIBaseManager.isTopBan || UIBaseManager.isBottomBan);

		GameServices.videoAvailable = true;
		Assert.True(s.doubler.CheckHasAdv(types, counts, SDKEventType.viewAdvForDoubleDaily));
		Assert.Equal("palAdvForDouble", s.TopBorder);
		// While the offer is open, both the top and bottom bars are blocked.
		Assert.True(UIBaseManager.isTopBan && UIBaseManager.isBottomBan);
		Assert.Equal("300", Host.TextOf(s.doubler.gameObject, "palAward/award1/txtAward"));
		s.doubler.ClickBtnVeiwAdv();
		s.doubler.ClickBtnVeiwAdv();
		Host.Run(1f);
		// Two taps double once: 300 and 5 again, giving 1300 gold and 15 diamonds; the border
		// closes and both bars are freed.
		Assert.Equal(1300, GameDataManager.gold);
		Assert.Equal(15, GameDataManager.diamond);
		Assert.Null(s.TopBorder);
		Assert.False(UIBaseManager.isTopBan || UIBaseManager.isBottomBan);
		// the bar shows the new balance as the icons land, and the rising "+N" counts go after their time
		Assert.Equal("1300", Host.TextOf(s.top.gameObject, "btnGold/txtGold"));
		// The flying award icons are parented to the doubler's canvas and are destroyed within 1.5
		// seconds.
		Transform canvas = s.doubler.transform.parent;
		Assert.NotNull(canvas.Find("btmAward(Clone)"));
		Host.Run(1.5f);
		Assert.Null(canvas.Find("btmAward(Clone)"));
	}

	[Fact]
	public void LevelUpGiftsAreShownOnceAndTheShopGuideOpensTheShopOnTheirEquipment()
	{
		var s = new ShopScene();
		// the mission screen's object with its event subscribers (its list is not built here)
		GameObject cvs = Host.Make("cvsMissionSelect:Canvas", s.root.transform);
		cvs.SetActive(false);
		GameObject ctrl = Host.Make("MissionUiController", cvs.transform);
		ctrl.SetActive(false);
		MissionUIManager mission = ctrl.AddComponent<MissionUIManager>();
		// Both subscribers get the mission canvas, where the gift border is created and then
		// found.
		ctrl.AddComponent<LevelUpSubscriber>().cvsParent = ctrl.AddComponent<FirstLevupSubscriber>().cvsParent = cvs.GetComponent<Canvas>();
		// The mission screen must be the open UI for its level-up check to show borders.
		s.Open("cvsMissionSelect");

		// the first level-up, checked after a mission reward: the Hunter Bow given and worn, shown once
		GameDataManager.ChangeExp(ShopScene.ExpFor(2));
		mission.CheckHasLevupEvent();
		Host.Run(0.5f);
		Assert.True(EquipDataManager.IsOwnedEquip(2));
		Assert.Equal(2, EquipDataManager.GetCurEquipId(EquipType.bow));
		Assert.Equal("btmGiveAway", s.TopBorder);
		GiveGiftBorder gift = cvs.transform.Find("btmGiveAway").GetComponent<GiveGiftBorder>();
		Assert.Equal("Hunter Bow unlocked", Host.TextOf(gift.gameObject, "txtEquipName"));
		gift.ClickBtnClose();
		// A second check after closing finds nothing: each level's gift is shown once.
		mission.CheckHasLevupEvent();
		Host.Run(0.5f);
		Assert.Null(s.TopBorder);

		// games raise the player to level 5 (the Carbon Arrow's level), then 6, before the next mission reward
		GameDataManager.ChangeExp(ShopScene.ExpFor(4) - ShopScene.ExpFor(2));
		GameDataManager.ChangeExp(ShopScene.ExpFor(5) - ShopScene.ExpFor(4));
		GameDataManager.ChangeExp(ShopScene.ExpFor(6) - ShopScene.ExpFor(5));
		mission.CheckHasLevupEvent();
		// Levels 4 to 6 reached between two checks still open a single border, the Carbon Arrow
		// gift for level 5.
		mission.CheckHasLevupEvent();
		Host.Run(0.5f);
		Assert.Equal(1, UIBaseManager.GetBorderCount());
		gift = cvs.transform.Find("btmGiveAway").GetComponent<GiveGiftBorder>();
		Assert.Equal("Carbon Arrow unlocked", Host.TextOf(gift.gameObject, "txtEquipName"));
		// The try button is disabled on this gift.
		Assert.False(gift.btnTry.interactable);

		// "to the shop": the shop opens on the arrow tab at that arrow
		gift.ClickBtnGotoShop();
		Host.Run(0.5f);
		Assert.Equal("cvsEquipShop", UIBaseManager.GetTopUiName());
		// Going to the shop closes the gift border and leaves no border open.
		Assert.Equal(0, UIBaseManager.GetBorderCount());
		Assert.Equal("Carbon Arrow", s.shop.txtName.text);
		// The shop's selected index points at equipment id 8 in the arrow tab's display order, and
		// that row is highlighted.
		Assert.Equal(8, EquipDataManager.GetEquipGrpShow(EquipType.arrow)[s.shop.index]);
		Assert.True(Shown(s.Item(s.shop.equipContent, s.shop.index), "imgSelect"));
		// The shop-guide event is consumed once the shop opens.
		Assert.Null(GameEventManager.GetEventCondData(GameEventType.ShopGuid));
	}
}
