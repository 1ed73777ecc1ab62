using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Training and mission levels played in the game scene through GameSenceInitor and
// GameControl (GameScene plays the engine's, the player's and physics' part).
public class GameSceneTests
{
	static readonly Vector2 centre = Vector2.zero;

	// As the training select screen starts a level (after the strength is paid).
	static GameControl Train(int level)
	{
		GameDataManager.gameMode = GameMode.train;
		GameDataManager.curTrainLevel = level;
		GameLevTargetManager.ResetTargetData();
		return GameScene.Load();
	}

	// As a row of the mission list starts its mission; the pool's first slot drew mission id.
	static GameControl Mission(int id)
	{
		GameDataManager.gameMode = GameMode.mission;
		MissionDataManager.GetCurMissionsPool()[0] = id;
		MissionDataManager.curIndex = 0;
		GameLevTargetManager.ResetTargetData();
		return GameScene.Load();
	}

	static void RunToMenu() => Host.RunUntil(() => SceneManager.GetActiveScene().name == UIBaseManager.menuSceneName, 10);

	static string Hud(GameControl game, string path) => Host.TextOf(game.GetGameUi().gameObject, path);

	// The score pop-up ("txtPoints" on cvsGame) of the last hit.
	static string PointsShown()
	{
		Host.Run(0.1f);
		return GameObject.Find("cvsGame").transform.Find("txtPoints(Clone)").GetComponent<Text>().text;
	}

	static int Award(int reward, float starScale) => Mathf.FloorToInt(reward * starScale * EquipDataManager.GetPropAdd(PropType.bounds));

	static int Exp(int times) => Mathf.FloorToInt(GameConfig.expTrain * times * EquipDataManager.GetPropAdd(PropType.skill));

	[Fact]
	public void TrainingLevelPlayedToTheEndPaysStarsGoldAndExpUnlocksTheNextAndReturnsToTheMenu()
	{
		Host.Start();
		int gold = GameDataManager.gold, strength = GameDataManager.strenth;
		GameControl game = Train(1);
		Assert.Equal("STAGE 1", Hud(game, "txtLev"));
		Assert.Equal(5, game.arrowCountManager.arrowCount);

		float[] offsets = { 0, 0.02f, 0.04f, 0.05f };
		for (int i = 0; i < offsets.Length; i++)
		{
			GameScene.Shoot(new Vector2(offsets[i], 0));
			Assert.Equal(10, RingsManager.curRing);
			Assert.Equal(((i + 1) * 10).ToString(), Hud(game, "txtTarget"));
			Assert.Equal((4 - i).ToString(), Hud(game, "GameInfo/GameUiShow/txtArrowCount"));
		}

		// 40 points meet the third target (35) with an arrow left: the level ends early with three stars.
		Assert.Equal(ShootStatus.Sucess, game.getShootStatus());
		Assert.Equal("PASSED", Host.TextOf(GameObject.Find("cvsGame"), "palFinish/txtResult"));
		Assert.Equal(3, GameLevTargetManager.starCount);
		Assert.Equal(gold + Award(100, 1f), GameDataManager.gold);
		Assert.Equal(Exp(2), GameDataManager.exp);
		Assert.Equal(2, GameDataManager.GetUnlockTrainLev());
		Assert.Equal(3, GameDataManager.GetTrainStar(1));
		Assert.Equal(strength + 1, GameDataManager.strenth);

		// the menu opens on the finish screen: what the level paid, and the first level-up's gift over it
		RunToMenu();
		var m = new MenuScene();
		GameObject finish = m.Cvs("cvsTrainFinish");
		Assert.True(m.Shown("cvsTrainFinish"));
		Assert.Equal(("PASSED", Award(100, 1f).ToString()), (Host.TextOf(finish, "txtResult"), Host.TextOf(finish, "txtAward")));
		Assert.Equal(2, GameDataManager.lev);
		Assert.Equal("btmGiveAway", UIBaseManager.GetCurBorderInfo().name);
		Assert.NotNull(finish.transform.Find("btmGiveAway"));
		Assert.Equal(2, EquipDataManager.GetCurEquipId(EquipType.bow));

		// the back key closes the gift, then leaves for the select screen, which opens the next level's border
		MenuScene.Back();
		Assert.True(m.Shown("cvsTrainFinish"));
		Assert.Equal(0, UIBaseManager.GetBorderCount());
		MenuScene.Back();
		Assert.True(m.Shown("cvsTrainSelect"));
		Host.Run(1.3f);
		Assert.Equal("palEnterLevel", UIBaseManager.GetCurBorderInfo().name);
		Assert.Equal("STAGE 2", Host.TextOf(m.train.palEnterLevel, "txtLev"));
	}

	[Fact]
	public void MissionScoresEachHitByItsRingAndIsMarkedFinishedWithoutPayingGold()
	{
		Host.Start();
		int gold = GameDataManager.gold;
		// mission 3 (11 m): hit the bull's-eye once, at least 10 points
		GameControl game = Mission(3);
		Assert.Equal("CHALLENGE4", Hud(game, "txtLev"));
		Assert.Equal(" / 2", Hud(game, "btmGameData/palTagetScore/txtTargetDesc2"));
		Assert.Equal("Hit The Bull's Eye: ", Hud(game, "cvsPause/palFinish/palTargetInFinish/imgBtmTarget1/txtTarget"));

		// rings are 6 cm wide: 10 within 6 cm of the centre, 11 (bull's-eye) within half a ring, 1 up to 60 cm, then 0
		GameScene.Shoot(new Vector2(0, 0.035f));
		Assert.Equal(10, RingsManager.curRing);
		Assert.False(GameLevTargetManager.IsPassTarget(0, false));
		GameScene.Shoot(new Vector2(-0.02f, 0));
		Assert.Equal(10, RingsManager.curRing);
		Assert.True(GameLevTargetManager.IsPassTarget(0, false));
		Assert.Equal("2", Hud(game, "btmGameData/palTagetScore/txtTargetDesc1"));
		var rings = new (float offset, int ring)[] { (0.061f, 9), (0.59f, 1), (0.61f, 0) };
		foreach (var (offset, ring) in rings)
		{
			GameScene.Shoot(new Vector2(offset, 0));
			Assert.Equal(ring, RingsManager.curRing);
		}
		Assert.Equal(30, RingsManager.totalScore);

		Assert.Equal(ShootStatus.Sucess, game.getShootStatus());
		Assert.True(MissionDataManager.GetBitmapMission(3));
		Host.Run(2);
		Assert.Equal("PASSED", Hud(game, "cvsPause/palFinish/txtResult"));
		Assert.Equal(gold, GameDataManager.gold);

		// leaving the finish border goes back to the mission list
		game.GetGameUi().ClickBtnGoLogo();
		RunToMenu();
		Assert.Equal("cvsMissionSelect", UIBaseManager.GetTopUiName());
	}

	[Fact]
	public void TimedMissionCountsDownFromTheFirstTurnStopsInPauseAndEndsOnTime()
	{
		Host.Start();
		// mission 6 (12 m): at least 21 points in 15 seconds
		GameControl game = Mission(6);
		var mission = (MissionController)game;
		var ui = (MissionUiControl)game.GetGameUi();
		Assert.False(ui.txtArrowCount.gameObject.activeSelf);
		Assert.Equal("15", ui.txtCutdown.text);
		Assert.False(mission.isCutDown);
		Host.RunUntil(() => game.getShootStatus() == ShootStatus.idle, 5);
		Assert.True(mission.isCutDown);

		// a precise hit (9 or more at 20 m or less) goes straight to the next round; a poorer one shows its result
		GameScene.Draw();
		GameScene.Release(centre);
		GameScene.Hit(centre);
		Assert.Equal(ShootStatus.nextRound, game.getShootStatus());
		GameScene.Draw();
		GameScene.Release(new Vector2(0.2f, 0));
		GameScene.Hit(new Vector2(0.2f, 0));
		Assert.Equal(ShootStatus.showResult, game.getShootStatus());
		Assert.Equal(17, RingsManager.totalScore);

		ui.ClickBtnPauseBegan();
		ui.ClickBtnPauseEnd();
		float used = mission.lastCutDownTime;
		Host.Run(5);
		Assert.Equal(used, mission.lastCutDownTime);
		ui.ClickBtnResumeEnd();

		Host.RunUntil(() => game.getShootStatus() == ShootStatus.Fail, 16);
		Assert.True(mission.lastCutDownTime >= 15 && mission.lastCutDownTime < 15.1f);
		Assert.True(ui.imgTimeOutFade.gameObject.activeSelf);
		Host.Run(0.3f);
		Assert.Equal("0", ui.txtCutdown.text);
		Assert.False(MissionDataManager.GetBitmapMission(6));
	}

	[Fact]
	public void MissesOnTheFrameAndSceneryThenTheExtraArrowBoughtAndTheLevelFailedPayingNoGold()
	{
		Host.Start();
		GameDataManager.SetUnlockTrainLev(2);
		int gold = GameDataManager.gold;
		// level 2: 18 points needed; fewer than 2 misses; 38 points
		GameControl game = Train(2);

		Vector2 wide = new Vector2(0.7f, 0);
		GameScene.Draw();
		GameScene.Release(wide);
		GameObject arrow = game.shooterManager.arrow;
		GameScene.Hit(wide, GameScene.Frame);
		Assert.Equal(" MISS!", PointsShown());
		Assert.Same(GameScene.Frame.transform, arrow.transform.parent);
		GameScene.Draw();
		GameScene.Release(wide);
		GameScene.Hit(wide, GameScene.ground);
		Assert.Equal(" MISS!", PointsShown());
		Assert.Equal(0, RingsManager.totalScore);
		Assert.Equal(3, game.arrowCountManager.arrowCount);
		Assert.True(GameLevTargetManager.IsFailedAdvance(1), GameLevTargetManager.GetTargetConf(1).type + " " + GameLevTargetManager.IsPassTarget(1));

		for (int i = 0; i < 3; i++)
			GameScene.Shoot(new Vector2(0, 0.59f));
		// the last arrow left the highest unlocked level unpassed: one more arrow is offered for 5 gold
		Assert.Equal(ShootStatus.waitContinue, game.getShootStatus());
		var ui = (GameUiManger)game.GetGameUi();
		Host.Run(Host.Frame);
		Assert.True(ui.palExtraArrow.activeSelf);
		Assert.Equal("5", Hud(game, "palExtraArrow/txtCost"));
		ui.ClickBtnBuyExtraArrow();
		Assert.Equal(gold - 5, GameDataManager.gold);
		Assert.Equal(1, game.arrowCountManager.arrowCount);
		Assert.False(ui.palExtraArrow.activeSelf);

		// offered only once: the last arrow ends the level, failed
		GameScene.Shoot(new Vector2(0, 0.59f));
		Assert.Equal(4, RingsManager.totalScore);
		Assert.Equal(ShootStatus.Fail, game.getShootStatus());
		Assert.Equal("FAILED", Host.TextOf(GameObject.Find("cvsGame"), "palFinish/txtResult"));
		Assert.Equal(gold - 5, GameDataManager.gold);
		Assert.Equal(2, GameDataManager.GetUnlockTrainLev());
		Assert.Equal(0, GameDataManager.GetTrainStar(2));
		Assert.Equal(Exp(1), GameDataManager.exp);	// as coded: exp even for a failed level
		RunToMenu();
		Assert.Equal("cvsTrainFinish", UIBaseManager.GetTopUiName());
	}

	[Fact]
	public void PauseHoldsTheGameResumeGoesOnAndQuitReturnsToTheSelectScreen()
	{
		Host.Start();
		int gold = GameDataManager.gold;
		GameControl game = Train(1);
		var ui = (GameUiManger)game.GetGameUi();
		GameScene.Shoot(centre);

		ui.ClickBtnPauseBegan();
		ui.ClickBtnPauseEnd();
		Assert.Equal(ShootStatus.pause, game.getShootStatus());
		Assert.True(GameObject.Find("cvsGame").transform.Find("palPause").gameObject.activeSelf);
		Assert.False(ui.btnPauseGame.gameObject.activeSelf);
		EngineHost.SetMouseButton(0, true);
		Host.Run(3);
		Assert.Equal(ShootStatus.pause, game.getShootStatus());
		Assert.Equal(4, game.arrowCountManager.arrowCount);
		EngineHost.SetMouseButton(0, false);
		ui.ClickBtnResumeEnd();
		Assert.Equal(ShootStatus.drawArrow, game.getShootStatus());
		Assert.True(ui.btnPauseGame.gameObject.activeSelf);
		GameScene.Shoot(centre);
		Assert.Equal(20, RingsManager.totalScore);

		// the back key pauses too; quitting from the pause border ends the level unpaid
		EngineHost.SetKey(KeyCode.Escape, true);
		Host.Run(Host.Frame);
		EngineHost.SetKey(KeyCode.Escape, false);
		Assert.Equal(ShootStatus.pause, game.getShootStatus());
		ui.ClickBtnGoLogo();
		RunToMenu();
		Assert.Equal("cvsTrainSelect", UIBaseManager.GetTopUiName());
		Assert.Equal(gold, GameDataManager.gold);
		Assert.Equal(1, GameDataManager.GetUnlockTrainLev());
	}

	[Fact]
	public void ShotTurnsFromDrawToNextRoundWithSlowMotionForAPerfectShotAndReleaseAfterFifteenSeconds()
	{
		Host.Start();
		GameControl game = Train(1);
		var seen = new List<ShootStatus>();
		bool Saw(ShootStatus status)
		{
			if (seen.Count == 0 || seen[^1] != game.getShootStatus())
				seen.Add(game.getShootStatus());
			return game.getShootStatus() == status;
		}

		Host.RunUntil(() => Saw(ShootStatus.idle), 5);
		// the draw needs the mouse held: let go early and the arrow is not shot
		EngineHost.SetMouseButton(0, true);
		Host.Run(0.1f);
		EngineHost.SetMouseButton(0, false);
		Host.Run(1);
		Assert.True(Saw(ShootStatus.drawArrow));
		Assert.Equal(5, game.arrowCountManager.arrowCount);
		EngineHost.SetMouseButton(0, true);
		Host.RunUntil(() => Saw(ShootStatus.aiming), 2);
		Vector2 ring9 = new Vector2(0.1f, 0);
		GameScene.Release(ring9);
		Assert.Equal(ShootResult.hitBridle, game.shootResult);
		Assert.Equal(4, game.arrowCountManager.arrowCount);
		Host.RunUntil(() => Saw(ShootStatus.shooting), 1);
		GameScene.Hit(ring9);
		Host.RunUntil(() => Saw(ShootStatus.drawArrow), 10);
		Assert.Equal(new[] { ShootStatus.showSence, ShootStatus.idle, ShootStatus.drawArrow, ShootStatus.aiming, ShootStatus.shootForecast,
			ShootStatus.shooting, ShootStatus.showResult, ShootStatus.moveToBridleCenter, ShootStatus.nextRound, ShootStatus.nextDrawPrepare,
			ShootStatus.drawArrow }, seen);

		// aimed at the bull's-eye: no forecast, the arrow flies in slow motion, normal time again at the result
		GameScene.Draw();
		GameScene.Release(centre);
		Assert.Equal(ShootStatus.shooting, game.getShootStatus());
		Assert.Equal(ShootResult.perfecet, game.shootResult);
		Host.Run(0.1f);
		Assert.True(Time.timeScale < 1);
		GameScene.Hit(centre);
		Host.Run(Host.Frame);
		Assert.Equal(1, Time.timeScale);

		// held aiming, the arrow leaves by itself after 15 s
		GameScene.Draw();
		float aimed = Time.time;
		Host.RunUntil(() => game.getShootStatus() != ShootStatus.aiming, 16);
		Assert.InRange(Time.time - aimed, 14.9f, 15.2f);
		Assert.Equal(2, game.arrowCountManager.arrowCount);
	}

	[Fact]
	public void StarsScaleTheAwardAndAReplayKeepsTheBestStarsWithoutUnlockingAgain()
	{
		Host.Start();
		int gold = GameDataManager.gold, strength = GameDataManager.strenth;
		Vector2 ring5 = new Vector2(0.35f, 0), nothing = new Vector2(0.7f, 0);
		GameControl game = Train(1);
		foreach (Vector2 offset in new[] { centre, centre, ring5, nothing, nothing })
			GameScene.Shoot(offset);
		// 25 points: targets 15 and 25 met, 35 not
		Assert.Equal(ShootStatus.Sucess, game.getShootStatus());
		Assert.Equal(2, GameLevTargetManager.starCount);
		Assert.Equal(gold + Award(100, 0.75f), GameDataManager.gold);
		Assert.Equal(Exp(2), GameDataManager.exp);
		RunToMenu();

		gold = GameDataManager.gold;
		GameLevTargetManager.ResetTargetData();
		game = GameScene.Open();
		foreach (Vector2 offset in new[] { centre, ring5, nothing, nothing, nothing })
			GameScene.Shoot(offset);
		Assert.Equal(ShootStatus.Sucess, game.getShootStatus());
		Assert.Equal(1, GameLevTargetManager.starCount);
		Assert.Equal(gold + Award(100, 0.5f), GameDataManager.gold);
		Assert.Equal(Exp(2) + Exp(1), GameDataManager.exp);
		Assert.Equal(2, GameDataManager.GetTrainStar(1));
		Assert.Equal(2, GameDataManager.GetUnlockTrainLev());
		Assert.Equal(strength + 1, GameDataManager.strenth);
	}
}
