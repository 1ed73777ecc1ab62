using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Equipment data rules: buying, wearing and the day's recommendations (EquipDataManager), with the tables as loaded.
public class EquipRulesTests
{
	// The shop's purchase (EquipShopUiManager.BuyEquip): pay in the item's currency, then obtain it.
	static bool Buy(int id)
	{
		EquipData data = EquipDataManager.GetEquipData(id);
		bool paid = data.currency == CurrencyType.gold ? GameDataManager.ChangeGold(-data.price) : GameDataManager.ChangeDiamond(-data.price);
		if (paid)
			EquipDataManager.ObtainNewEquip(data);
		return paid;
	}

	static void AssertEveryItemShownOnce(EquipType type)
	{
		Assert.Equal(EquipDataManager.GetEquipsByGrpType(type).OrderBy(id => id), EquipDataManager.GetEquipGrpShow(type).OrderBy(id => id));
	}

	[Fact]
	public void BoughtEquipmentIsOwnedWornAndKept()
	{
		Host.Start();
		Assert.Equal(new[] { 1, 6, 10 }, new[] { EquipType.bow, EquipType.arrow, EquipType.gear }.Select(EquipDataManager.GetCurEquipId));
		// 8000 gold with 1000: refused, nothing obtained
		Assert.False(Buy(3));
		Assert.False(EquipDataManager.IsOwnedEquip(3));
		Assert.Equal(1, EquipDataManager.GetBestOwnedEquip(EquipType.bow).id);

		GameDataManager.ChangeGold(100000);
		Assert.True(Buy(2));
		Assert.True(Buy(7));
		Assert.True(Buy(11));
		Assert.Equal(new[] { 2, 7, 11 }, PlayerPrefsX.GetIntArray("PlayerEquipIds1"));
		Assert.Equal(2, EquipDataManager.GetBestOwnedEquip(EquipType.bow).id);
		float bounds = EquipDataManager.GetPropTypeData((int)PropType.bounds).levelDataList[1].effectData;
		Assert.Equal(1 + bounds, EquipDataManager.GetPropAdd(PropType.bounds));

		// wearing the old bow again: its skill counts, the best owned stays
		EquipDataManager.SetCurEquipId(EquipType.bow, 1);
		Assert.Equal(1, EquipDataManager.GetCurEquipData(EquipType.bow).id);
		Assert.Equal(2, EquipDataManager.GetBestOwnedEquip(EquipType.bow).id);
		Assert.Equal(1 + EquipDataManager.GetEquipPropData(EquipDataManager.GetEquipData(1), PropType.skill), EquipDataManager.GetPropAdd(PropType.skill));
		foreach (EquipType type in new[] { EquipType.bow, EquipType.arrow, EquipType.gear })
			AssertEveryItemShownOnce(type);

		// next start
		EquipDataManager.LoadEquipConf();
		Assert.Equal(new[] { 1, 7, 11 }, EquipDataManager.curEquipsIds[0]);
		Assert.True(new[] { 1, 2, 6, 7, 10, 11 }.All(EquipDataManager.IsOwnedEquip));
		Assert.False(EquipDataManager.IsOwnedEquip(3));
	}

	static void MakeItTomorrow()
	{
		PlayerPrefs.SetString("recommendedDate", DateTime.Now.AddDays(-1).ToString());
		EquipDataManager.LoadEquipConf();
	}

	[Fact]
	public void RecommendationsAreChosenAboveTheBestOwnedAndRenewedEachDay()
	{
		Host.Start();
		// bow: first threshold bow above the best owned; arrow: a diamond or dear arrow above it; gear: none
		Assert.Equal(3, EquipDataManager.GetRecommendEquip(EquipType.bow).id);
		Assert.Contains(EquipDataManager.GetRecommendEquip(EquipType.arrow).id, new[] { 8, 9 });
		Assert.Null(EquipDataManager.GetRecommendEquip(EquipType.gear));
		Assert.Equal(EquipRecomStatus.noUse, EquipDataManager.GetRecommandStatus(EquipType.bow));
		Assert.Equal(EquipRecomStatus.noUse, EquipDataManager.GetRecommandStatus(EquipType.arrow));
		Assert.Equal(3, EquipDataManager.GetEquipGrpShow(EquipType.bow)[0]);
		Assert.True(CDManager.IsNeedPushTryEquip(EquipType.arrow));

		// the arrow's trial is used; the same day keeps all that
		EquipDataManager.ChangeRecommandStatus(EquipType.arrow, EquipRecomStatus.expired);
		string saved = PlayerPrefs.GetString("recommendedEquips");
		EquipDataManager.LoadEquipConf();
		Assert.Equal(saved, PlayerPrefs.GetString("recommendedEquips"));
		Assert.Equal(EquipRecomStatus.expired, EquipDataManager.GetRecommandStatus(EquipType.arrow));
		Assert.False(CDManager.IsNeedPushTryEquip(EquipType.arrow));

		// buying the recommended bow drops it
		GameDataManager.ChangeGold(200000);
		Assert.True(Buy(3));
		Assert.Null(EquipDataManager.GetRecommendEquip(EquipType.bow));
		AssertEveryItemShownOnce(EquipType.bow);

		// a new day: the next threshold bow, a fresh arrow trial
		MakeItTomorrow();
		Assert.Equal(4, EquipDataManager.GetRecommendEquip(EquipType.bow).id);
		Assert.Equal(EquipRecomStatus.noUse, EquipDataManager.GetRecommandStatus(EquipType.arrow));
		Assert.True(CDManager.IsNeedPushTryEquip(EquipType.arrow));

		// a bow better than the recommended one drops it too; with the best arrow owned none is left to offer
		Assert.True(Buy(5));
		Assert.Null(EquipDataManager.GetRecommendEquip(EquipType.bow));
		Assert.Equal(new[] { 1, 3, 5, 2, 4 }, EquipDataManager.GetEquipGrpShow(EquipType.bow));	// owned in order, then the rest
		Assert.True(Buy(9));
		MakeItTomorrow();
		Assert.Null(EquipDataManager.GetRecommendEquip(EquipType.bow));
		Assert.Null(EquipDataManager.GetRecommendEquip(EquipType.arrow));
		Assert.False(CDManager.IsNeedPushTryEquip(EquipType.arrow));
	}
}
