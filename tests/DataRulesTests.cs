using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules of the player's state and the config tables, through the game's own managers,
// with the tables as LoadingManager loads them.
public class DataRulesTests
{
	// A training level as the select screen starts it (TranlevUiManager: curTrainLevel, ResetTargetData).
	static void StartTrainLevel(int level)
	{
		GameDataManager.gameMode = GameMode.train;
		GameDataManager.curTrainLevel = level;
		GameLevTargetManager.ResetTargetData();
	}

	// Rings as GameControl.ScoreProcWithLevMode feeds them.
	static void Hit(params int[] rings)
	{
		foreach (int ring in rings)
			GameLevTargetManager.CheckChangeTargetRecWithRing(ring);
	}

	[Fact]
	public void TrainingLevelPassesOnItsNecessaryTargetsAndPaysByStars()
	{
		Host.Start();
		// level 10: score 25 and fewer than 1 miss necessary, score 45 optional, may end early
		StartTrainLevel(10);
		Assert.Equal(3, GameLevTargetManager.GetTargetCount());
		Hit(10, 10);
		Assert.False(GameLevTargetManager.IsPassThisLev(true));
		Hit(6);
		// the miss target can only be met at the end, so no early success
		Assert.False(GameLevTargetManager.CheckGameSuccessAdvance());
		Assert.False(GameLevTargetManager.CheckGameFailedAdvance());
		Assert.True(GameLevTargetManager.IsPassThisLev(true));
		Assert.Equal(2, GameLevTargetManager.GetFinishStar(true));
		Assert.Equal(1, GameLevTargetManager.GetFinishStar(false));
		Assert.False(GameLevTargetManager.CheckFinishTrainAllTarget(26));
		Assert.True(GameLevTargetManager.CheckFinishTrainAllTarget(45));

		GameLevTargetManager.starCount = 2;
		GameLevTargetManager.BalanceAwardWhenFinish(true);
		float bounds = EquipDataManager.GetPropTypeData((int)PropType.bounds).levelDataList[0].effectData;
		Assert.True(bounds > 0);
		Assert.Equal(Mathf.FloorToInt(350 * 0.75f * (1 + bounds)), GameLevTargetManager.award);

		// one arrow out: a necessary target is lost for good
		GameLevTargetManager.CheckChangeTargetRecOutObj();
		Assert.True(GameLevTargetManager.CheckGameFailedAdvance());
		Assert.False(GameLevTargetManager.IsPassThisLev(true));
		GameLevTargetManager.BalanceAwardWhenFinish(false);
		Assert.Equal(0, GameLevTargetManager.award);

		// level 1 does not end early, even when passed
		StartTrainLevel(1);
		Hit(10, 10);
		Assert.True(GameLevTargetManager.IsPassThisLev(false));
		Assert.False(GameLevTargetManager.CheckGameSuccessAdvance());
	}

	[Fact]
	public void EachTargetTypeCountsItsOwnHits()
	{
		Host.Start();
		// level 3, target 1: two hits of ring 8 or above
		StartTrainLevel(3);
		Hit(7, 8);
		Assert.False(GameLevTargetManager.IsPassTarget(1));
		Hit(10);
		Assert.True(GameLevTargetManager.IsPassTarget(1));

		// level 5, target 1: one hit at ring 10 exactly
		StartTrainLevel(5);
		Hit(9, 9);
		Assert.False(GameLevTargetManager.IsPassTarget(1));
		Hit(10);
		Assert.True(GameLevTargetManager.IsPassTarget(1));

		// level 4, target 1: a bull's eye (realScore 11)
		StartTrainLevel(4);
		Hit(10);
		Assert.False(GameLevTargetManager.IsPassTarget(1));
		GameLevTargetManager.CheckChangeTargetRecHitSomeThing();
		Assert.True(GameLevTargetManager.IsPassTarget(1));

		// level 8, target 2: exactly 45; going over loses it, but it is optional so the level can still pass
		StartTrainLevel(8);
		Hit(10, 10, 10, 10, 5);
		Assert.True(GameLevTargetManager.IsPassTarget(2));
		Assert.Equal(3, GameLevTargetManager.GetFinishStar());
		Hit(1);
		Assert.False(GameLevTargetManager.IsPassTarget(2));
		Assert.True(GameLevTargetManager.IsFailedAdvance(2));
		Assert.False(GameLevTargetManager.CheckGameFailedAdvance());
		Assert.True(GameLevTargetManager.IsPassThisLev());
		Assert.Equal(2, GameLevTargetManager.GetFinishStar());
	}

	[Fact]
	public void MissionPoolOffersUnfinishedMissionsAndFinishedOnesStayFinished()
	{
		Host.Start();
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, MissionDataManager.GetCurMissionsPool());
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, PlayerPrefsX.GetIntList("MissionPool"));

		// the second row is played (MissionItemManager.GotoGameCallBack) and won (MissionController.PassThisLev)
		GameDataManager.gameMode = GameMode.mission;
		MissionDataManager.curIndex = 1;
		GameLevTargetManager.ResetTargetData();
		GameLevData levData = MissionDataManager.GetMissionData(1);
		Assert.Same(levData, GameDataManager.GetGameLevData());
		Assert.Equal(levData.gameTargetList.Count, GameLevTargetManager.GetTargetCount());
		MissionDataManager.FinishOneMission(MissionDataManager.GetCurMissionDataId());
		Assert.True(MissionDataManager.GetBitmapMission(1));
		Assert.Equal(2, PlayerPrefsX.GetIntArray("mapsetMission")[0]);
		Assert.Equal(119, MissionDataManager.GetUncompleteMissionCount());
		// its reward is collected from the list, which drops the row and counts it (MissionUIManager)
		MissionDataManager.RemoveMissionAfterAward(1);
		MissionDataManager.SkipAMission();
		Assert.Equal(new[] { 0, 2, 3, 4 }, PlayerPrefsX.GetIntList("MissionPool"));

		// next start
		MissionDataManager.skipMissionCount = 0;
		MissionDataManager.InitMissionData();
		Assert.Equal(new[] { 0, 2, 3, 4 }, MissionDataManager.GetCurMissionsPool());
		Assert.True(MissionDataManager.GetBitmapMission(1));
		Assert.Equal(1, MissionDataManager.skipMissionCount);
		Assert.Equal("1/120", GameDataManager.GetStasticString(GameStasticsType.missionRecord));

		// the pool emptied: the next five in order, the finished one left out
		foreach (int id in new[] { 0, 2, 3, 4 })
		{
			MissionDataManager.FinishOneMission(id);
			MissionDataManager.RemoveMissionAfterAward(0);
		}
		Assert.Equal(5, MissionDataManager.GenerateBitchMission());
		Assert.Equal(new[] { 5, 6, 7, 8, 9 }, MissionDataManager.GetCurMissionsPool());
		Assert.False(MissionDataManager.CanReflushMission());
	}

	static void FinishUpTo(int lastId)
	{
		for (int id = 0; id <= lastId; id++)
			MissionDataManager.FinishOneMission(id);
	}

	static void AssertRandomPools(int minId, int maxId)
	{
		for (int draw = 0; draw < 20; draw++)
		{
			Assert.Equal(5, MissionDataManager.GenerateBitchMission());
			List<int> pool = MissionDataManager.GetCurMissionsPool();
			Assert.Equal(5, pool.Distinct().Count());
			Assert.All(pool, id => Assert.InRange(id, minId, maxId));
		}
	}

	[Fact]
	public void MissionPoolPhasesFollowTheFinishedCount()
	{
		Host.Start();
		// 91 of 120 left: still the first ones in order, no refresh offered
		FinishUpTo(28);
		MissionDataManager.GenerateBitchMission();
		Assert.Equal(new[] { 29, 30, 31, 32, 33 }, MissionDataManager.GetCurMissionsPool());
		Assert.False(MissionDataManager.CanReflushMission());

		// 90 left: random among the front of the unfinished list (all but its last 50)
		FinishUpTo(29);
		Assert.True(MissionDataManager.CanReflushMission());
		AssertRandomPools(30, 69);
		// 61 left: still the middle phase, 11 candidates
		FinishUpTo(58);
		AssertRandomPools(59, 69);

		// 60 left: random among all unfinished
		FinishUpTo(59);
		AssertRandomPools(60, 119);

		// 5 left, then 3: the pool takes them all, no refresh
		FinishUpTo(114);
		Assert.False(MissionDataManager.CanReflushMission());
		Assert.Equal(5, MissionDataManager.GenerateBitchMission());
		Assert.Equal(new[] { 115, 116, 117, 118, 119 }, MissionDataManager.GetCurMissionsPool());
		FinishUpTo(116);
		Assert.Equal(3, MissionDataManager.GenerateBitchMission());
		Assert.Equal(new[] { 117, 118, 119 }, PlayerPrefsX.GetIntList("MissionPool"));
	}

	[Fact]
	public void GiftsAreClaimableOncePerLevelAndPerWin()
	{
		Host.Start();
		Assert.False(GiftDataManager.CheckCanReceiveGift(GiftType.gradeLev));
		Assert.Equal(0, GiftDataManager.GetReceiveGiftCount());

		// level 1 -> 3: two level gifts, each claimed once
		GameDataManager.ChangeExp(750);
		Assert.Equal(3, GameDataManager.lev);
		Assert.Equal(1, GiftDataManager.GetReceiveGiftCount());
		Assert.Equal(new[] { 500, 2 }, GiftDataManager.GetGradeGiftLevData(GiftType.gradeLev).award);
		GiftDataManager.ReceiveGift(GiftType.gradeLev);
		Assert.True(GiftDataManager.CheckCanReceiveGift(GiftType.gradeLev));
		GiftDataManager.ReceiveGift(GiftType.gradeLev);
		Assert.False(GiftDataManager.CheckCanReceiveGift(GiftType.gradeLev));
		Assert.Equal(3, PlayerPrefs.GetInt("giftLevCounts"));

		// wins: one gift per win, up to the cap
		GameDataManager.SetStaticData(GameStasticsType.classicWin, 1);
		Assert.True(GiftDataManager.CheckCanReceiveGift(GiftType.winGame));
		GiftDataManager.ReceiveGift(GiftType.winGame);
		Assert.False(GiftDataManager.CheckCanReceiveGift(GiftType.winGame));
		GameDataManager.SetStaticData(GameStasticsType.rushsWin, 19);
		int claims = 0;
		while (GiftDataManager.CheckCanReceiveGift(GiftType.winGame) && claims < 30)
		{
			GiftDataManager.ReceiveGift(GiftType.winGame);
			claims++;
		}
		Assert.Equal(GameConfig.maxAwardMultiplayWinCount, claims);

		// claims last across starts
		GiftDataManager.levCounts = GiftDataManager.winCounts = 0;
		GameDataManager.Init();
		GiftDataManager.LoadGiftData();
		Assert.Equal(3, GiftDataManager.levCounts);
		Assert.Equal(GameConfig.maxAwardMultiplayWinCount + 1, GiftDataManager.winCounts);
		Assert.Equal(0, GiftDataManager.GetReceiveGiftCount());
	}

	[Fact]
	public void PaymentsLevelsAndStrengthFollowTheStateRules()
	{
		Host.Start();
		int gold = GameDataManager.gold, diamond = GameDataManager.diamond;
		Assert.False(GameDataManager.ChangeGold(-gold - 1));
		Assert.False(GameDataManager.ChangeDiamond(-diamond - 1));
		Assert.Equal(gold, GameDataManager.gold);
		Assert.Equal(diamond, GameDataManager.diamond);
		Assert.True(GameDataManager.ChangeGold(-gold));
		Assert.Equal(0, GameDataManager.gold);

		// 300 exp for level 2, 450 more for level 3
		GameDataManager.ChangeExp(299);
		Assert.Equal(1, GameDataManager.lev);
		GameDataManager.ChangeExp(1 + 450 + 45);
		Assert.Equal(3, GameDataManager.lev);
		Assert.Equal(45, GameDataManager.GetCurLevGradeExp());
		Assert.Equal(0.075f, GameDataManager.CalPrecentGrade(), 4);
		GameDataManager.lev = 1;
		GameDataManager.Init();
		Assert.Equal(3, GameDataManager.lev);
		Assert.Equal(0, GameDataManager.gold);

		// strength: spend three, then let two restore periods and a bit pass on the stored clock
		int full = GameConfig.maxStrenthRestroeThreshold;
		Assert.Equal(full, GameDataManager.strenth);
		for (int i = 0; i < 3; i++)
			Assert.True(CDManager.CastOneStrenth());
		Assert.Equal(full - 3, GameDataManager.strenth);
		MoveStrenthClockBack(2 * GameConfig.strengthRestroreTime + 30);
		float surplus = CDManager.CalStrenthRestoreSurplusTime();
		Assert.Equal(full - 1, GameDataManager.strenth);
		Assert.InRange(surplus, GameConfig.strengthRestroreTime - 35, GameConfig.strengthRestroreTime - 25);
		// restoring stops at the threshold
		MoveStrenthClockBack(10 * GameConfig.strengthRestroreTime);
		CDManager.CalStrenthRestoreSurplusTime();
		Assert.Equal(full, GameDataManager.strenth);
		Assert.Equal(full, PlayerPrefs.GetInt("strenth"));

		// none left: playing is refused
		for (int i = 0; i < full; i++)
			CDManager.CastOneStrenth();
		Assert.False(CDManager.CastOneStrenth());
		Assert.Equal(0, GameDataManager.strenth);
	}

	// CDManager keeps the restore start as UTC ticks under "strenthRestoreTime".
	static void MoveStrenthClockBack(float seconds)
	{
		long ticks = long.Parse(PlayerPrefs.GetString("strenthRestoreTime"));
		PlayerPrefs.SetString("strenthRestoreTime", (ticks - TimeSpan.FromSeconds(seconds).Ticks).ToString());
	}
}
