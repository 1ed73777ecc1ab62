using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Classic and rush game parts: ClassicControl and RushControl with their state machines, HUDs (ClassicUiManager, RushUiManager),
// the AI opponent (ClassicDentargMatch, RushDentargMatch) and the finish canvases (ClassicFinishManager,
// RushFinishManager) in the menu scene the game goes back to.
public class MatchTests
{
	// A fresh start of the program in the given mode, with the game scene's prefabs.
	static void Start(GameMode mode)
	{
		Host.Start();
		GameDataManager.gameMode = mode;
		GameScene.MakeAssets();
	}

	// The select screen's choice (level, who shoots first: self 1 is shooter 0, who starts), then the game scene.
	static ClassicControl OpenClassic(int level, int self)
	{
		Start(GameMode.classicsolo);
		var hud = new List<string> { "btnPauseGame:Button", "panelMask:Image", "imgRound/txtRound:Text", "imgAimTime/txtAimTime:Text",
			"imgPrompt/txtPrompt:Text", "imgNotYourTurn:Image" };
		foreach (string p in new[] { "btmPlayer1", "btmPlayer2" })
		{
			hud.AddRange(new[] { p + ":Image", p + "/txtgName:Text", p + "/imgHead:Image", p + "/txtArrowCount:Text" });
			for (int r = 1; r <= 4; r++)
				hud.Add(p + "/btmRound" + r + "/txtScore:Text");
		}
		foreach (string image in new[] { "imgRound", "imgAimTime", "imgPrompt" })
			hud.Add(image + ":Image");
		GameScene.MakeController("ClassicController", 2, typeof(ClassicControl), typeof(ClassicStateMachine));
		GameScene.MakeHud("ClassicUiController", typeof(ClassicUiManager), hud.ToArray());
		return ReplayClassic(level, self);
	}

	static ClassicControl ReplayClassic(int level, int self)
	{
		ClassicDataManager.curLevel = level;
		ClassicDataManager.GeneneralPlayOrder();
		ClassicDataManager.GetCurClassicData().self = self;	// as the draw came out
		return (ClassicControl)GameScene.Open();
	}

	static RushControl OpenRush(int level)
	{
		Start(GameMode.rush);
		var hud = new List<string> { "btnPauseGame:Button", "panelMask:Image", "imgTimeOutFade:Image", "shootCamera:Camera", "imgReady:Image",
			"imgReady/txtReady:Text", "imgTime:Image", "imgTime/txtCutdown:Text", "palFinishProm:Image", "palFinishProm/imgFinish:Image",
			"palGameResult:Image", "palGameResult/btmDistance/txtDistanceData:Text" };
		foreach (string p in new[] { "btmPlayer1", "btmPlayer2" })
			hud.AddRange(new[] { p + ":Image", p + "/txtgName:Text", p + "/imgHead:Image", p + "/btmNormRoud/txtScore:Text" });
		GameScene.MakeController("RushController", 2, typeof(RushControl), typeof(RushStateMachine));
		GameScene.MakeHud("RushUiController", typeof(RushUiManager), hud.ToArray());
		RushDataManager.curLevel = level;
		RushDataManager.GeneneralPlayOrder();
		return (RushControl)GameScene.Open();
	}

	// Where an arrow lands for a ring score: half a ring inside ring r (beside the centre).
	static Vector2 Ring(int r) => new Vector2((10.5f - r) * GameConfig.radiusPerRing, 0);

	static int AiScore => GameDataManager.gameMode == GameMode.rush ? RushDataManager.otherScore : ClassicDataManager.GetScore(false);

	// Physics' part for an AI arrow: it flies straight along its velocity into the face; returns its score.
	static int StrikeAlongFlight(GameObject arrow, BridleManager target)
	{
		Vector3 v = arrow.GetComponent<Rigidbody>().velocity;
		Vector3 p = arrow.transform.position;
		int before = AiScore;
		target.OnCollisionEnter(new Collision(arrow.GetComponent<CapsuleCollider>(), default,
			new ContactPoint { point = p + v * ((target.GetBridleCenterPos().z - p.z) / v.z) }));
		return AiScore - before;
	}

	// The player, holding the drawn bow, aims and lets go; the arrow lands at offset from the (now stopped) target's centre.
	// strike() runs after each frame run here, as the caller's loop runs it after its own frames.
	static void Release(RushControl game, Vector2 offset, Action strike)
	{
		GameObject arrow = game.shooterManager.arrow;
		GameScene.Aim(game, GameScene.Target.GetBridleCenterPos() + (Vector3)offset);
		EngineHost.SetMouseButton(0, false);
		Host.RunUntil(() => { strike(); return game.getShootStatus() != ShootStatus.aiming; }, 5);
		GameScene.Target.OnCollisionEnter(new Collision(arrow.GetComponent<CapsuleCollider>(), default,
			new ContactPoint { point = GameScene.Target.GetBridleCenterPos() + (Vector3)offset }));
	}

	// Plays the rush until the end: the AI's arrows land where they fly, struck in the frame they are shot (the arrow follows
	// a moving target a frame late, RushControl.AdjustOtherArrowFollowBridle); the player draws whenever he can and holds,
	// and shoots at shot() when it gives an offset. Returns the AI's arrow scores.
	static List<int> PlayRush(RushControl game, Func<Vector2?> shot, Func<bool> done)
	{
		var aiArrows = new List<int>();
		ShooterManager ai = game.GetShooterManager(false);
		Action strikeAi = () => { if (game.isAiShooting) aiArrows.Add(StrikeAlongFlight(ai.arrow, GameScene.Target)); };
		Host.RunUntil(() =>
		{
			if (done())
				return true;
			strikeAi();
			ShootStatus s = game.getShootStatus();
			if (s == ShootStatus.idle || s == ShootStatus.drawArrow)
				EngineHost.SetMouseButton(0, true);
			else if (s == ShootStatus.aiming && shot() is Vector2 offset)
				Release(game, offset, strikeAi);
			return false;
		}, 60);
		EngineHost.SetMouseButton(0, false);
		return aiArrows;
	}

	class Played
	{
		public List<int> aiArrows = new List<int>();
		public List<string> prompts = new List<string>();
	}

	// Plays a classic match until done: the AI's arrows land where they fly; the player's arrow lands at aim()
	// (null: the player lets the aim time run out), or strikes struck. Records the AI's arrow scores and the prompts.
	static Played PlayClassic(ClassicControl game, Func<Vector2?> aim, Func<bool> done, Played played = null, GameObject struck = null)
	{
		played ??= new Played();
		GameObject prompt = game.classicUiManager.imgPrompt.gameObject;
		Host.RunUntil(() =>
		{
			string text = Host.TextOf(prompt, "txtPrompt");
			if (prompt.activeSelf && (played.prompts.Count == 0 || played.prompts[^1] != text))
				played.prompts.Add(text);
			if (done())
				return true;
			ShootStatus s = game.getShootStatus();
			if (s == ShootStatus.otherShooting)
				played.aiArrows.Add(StrikeAlongFlight(game.shooterManager.arrow, GameScene.Target));
			else if (s == ShootStatus.idle && aim() is Vector2 offset)
				GameScene.Shoot(offset, struck, () => true);
			return false;
		}, 600);
		return played;
	}

	// The menu scene the finished game goes back to, its canvases as the engine loads them, showing the top one.
	static GameObject OpenFinish<T>(string finish, string select, string match) where T : ClassicFinishManager
	{
		Host.RunUntil(() => SceneManager.GetActiveScene().name == UIBaseManager.menuSceneName, 5);
		GameObject shelf = new GameObject("shelf");
		shelf.SetActive(false);
		GameObject gift = Host.Build(Host.Make("btmGiveAway:GiveGiftBorder", shelf.transform), "btnTry:Button", "txtEquipName:Text", "btmEquip/imgEquip:Image");
		Host.Wire(gift.GetComponent<GiveGiftBorder>(), gift);
		EngineHost.SetPrefab("prefeb/UI/btmGiveAway", gift);
		GameObject root = Host.Make("UiCvsManager");
		root.SetActive(false);
		foreach (string name in new[] { "cvsMainMenu", select, match, finish, "cvsEquipShop" })
			Host.Make(name + ":Canvas", root.transform).SetActive(false);
		GameObject cvs = Host.Build(root.transform.Find(finish).gameObject, "txtResult:Text", "txtAward:Text", "btnBack:Button",
			"btnPlayAgain:Button", "palMask:Image", "btmPlayer1/txtName:Text", "btmPlayer1/txtScore:Text", "btmPlayer2/txtName:Text",
			"btmPlayer2/txtScore:Text");
		Host.Add<T>(cvs).palMask.gameObject.SetActive(false);
		cvs.AddComponent<LevelUpSubscriber>().cvsParent = cvs.AddComponent<FirstLevupSubscriber>().cvsParent = cvs.GetComponent<Canvas>();
		root.AddComponent<UiCvsManager>();
		root.SetActive(true);
		Host.Run(0.1f);
		Assert.True(cvs.activeSelf);
		return cvs;
	}

	static bool Active(GameObject root, string path) => root.transform.Find(path).gameObject.activeSelf;

	[Fact]
	public void ClassicMatchWonInTwoSetsPaysTheAwardAndShowsTheFinishCanvas()
	{
		ClassicControl game = OpenClassic(1, 1);
		GameObject hud = game.classicUiManager.gameObject;
		Assert.Equal(1, ClassicDataManager.curLevel);
		Assert.Equal(GameDataManager.showUserId, Host.TextOf(hud, "btmPlayer1/txtgName"));
		Assert.Equal(GameDataManager.otherShowUserId, Host.TextOf(hud, "btmPlayer2/txtgName"));
		Assert.Equal("SET 1", Host.TextOf(hud, "imgRound/txtRound"));
		Assert.Equal("3", Host.TextOf(hud, "btmPlayer2/txtArrowCount"));
		int exp = GameDataManager.exp;

		// The player, first, puts every arrow in the centre; the level's first AI (row 1) scores 5 to 8.
		Played played = PlayClassic(game, () => Vector2.zero, () => ClassicDataManager.gameRound == 2);
		Assert.Equal(3, played.aiArrows.Count);
		Assert.Equal("30", Host.TextOf(hud, "btmPlayer1/btmRound1/txtScore"));
		Assert.Equal((played.aiArrows[0] + played.aiArrows[1] + played.aiArrows[2]).ToString(), Host.TextOf(hud, "btmPlayer2/btmRound1/txtScore"));
		Assert.Equal("SET 2", Host.TextOf(hud, "imgRound/txtRound"));
		Assert.Equal("3", Host.TextOf(hud, "btmPlayer1/txtArrowCount"));
		PlayClassic(game, () => Vector2.zero, () => game.getShootStatus() == ShootStatus.gameOver, played);

		Assert.Equal(6, played.aiArrows.Count);
		Assert.All(played.aiArrows, s => Assert.InRange(s, 5, 8));
		Assert.Equal(new[] { "SET WON", "SET WON", "YOU WIN" }, played.prompts.FindAll(p => p == "SET WON" || p.StartsWith("YOU ")));
		Assert.Equal(GameResult.win, ClassicDataManager.gameResult);
		// The fee (taken by the matching screen) comes back with the opponent's, raised by the arrow's 5% coin bonus.
		Assert.Equal(1205, GameDataManager.gold);
		Assert.Equal(exp + 419, GameDataManager.exp);	// 400 at level 1, +5% skill of the bow (in float, floored)
		Assert.Equal(1, GameDataManager.classicPlayCount);
		Assert.Equal(1, GameDataManager.classicWinCount);
		Assert.Equal(1, GameDataManager.winSteakCount);
		Assert.Equal(102, GameDataManager.classicWinGold);
		Assert.Equal(1, DailyDataManager.GetCompPercetCount(TaskType.completeClassic));
		Assert.Equal(1, DailyDataManager.GetCompPercetCount(TaskType.winGameTimes));
		Assert.Equal("cvsClassicFinish", UIBaseManager.GetTopUiName());

		GameObject finish = OpenFinish<ClassicFinishManager>("cvsClassicFinish", "cvsClassicSelect", "cvsClassicMatch");
		Assert.Equal("YOU WIN", Host.TextOf(finish, "txtResult"));
		Assert.Equal(GameDataManager.showUserId, Host.TextOf(finish, "btmPlayer1/txtName"));
		Assert.Equal("30", Host.TextOf(finish, "btmPlayer1/txtScore"));
		Assert.Equal((played.aiArrows[3] + played.aiArrows[4] + played.aiArrows[5]).ToString(), Host.TextOf(finish, "btmPlayer2/txtScore"));
		Assert.Equal("205", Host.TextOf(finish, "txtAward"));
		Assert.False(Active(finish, "btnBack"));
		Host.Run(1.6f);
		Assert.True(Active(finish, "btnPlayAgain"));

		// the exp raised the level: the first level-up's gift is over the finish screen; its shop is left for the select screen
		Assert.Equal(2, GameDataManager.lev);
		Assert.Equal("btmGiveAway", UIBaseManager.GetCurBorderInfo().name);
		finish.transform.Find("btmGiveAway").GetComponent<GiveGiftBorder>().ClickBtnGotoShop();
		Host.Run(0.1f);
		Assert.Equal("cvsEquipShop", UIBaseManager.GetTopUiName());
		Assert.False(finish.activeSelf);
		UIBaseManager.BackAndHideCvs(false);
		Assert.Equal("cvsClassicSelect", UIBaseManager.GetTopUiName());
	}

	[Fact]
	public void ClassicSetsAreScoredAndATieGoesToOvertimeUntilOneArrowIsCloser()
	{
		// The AI (shooter 0) starts every arrow; the player answers.
		ClassicControl game = OpenClassic(1, 2);
		GameObject hud = game.classicUiManager.gameObject;
		Assert.Equal(new[] { false, true }, new[] { game.IsSelf(0), game.IsSelf(1) });	// an arrow's shooter index
		int overtimeArrows = 0;
		Func<Vector2?> aim = () =>
		{
			switch (ClassicDataManager.gameRound)
			{
				case 1: return null;	// the aim time runs out: 0
				case 2: return Vector2.zero;
				case 3: return Ring(ClassicDataManager.GetScore(false) - ClassicDataManager.GetScore(true));	// the AI's score
				default: return overtimeArrows++ == 0 ? new Vector2(ClassicDataManager.GetExtalDist(false), 0) : Vector2.zero;
			}
		};
		Played played = PlayClassic(game, aim, () => ClassicDataManager.gameRound == 2);
		Assert.Equal("0", Host.TextOf(hud, "btmPlayer2/btmRound1/txtScore"));
		Assert.Equal("SET LOST", played.prompts.Find(p => p.StartsWith("SET ")));

		PlayClassic(game, aim, () => ClassicDataManager.gameRound == 4, played);
		Assert.Equal(new[] { "SET LOST", "SET WON", "SET DRAWN" }, played.prompts.FindAll(p => p.StartsWith("SET ") && p != "SET 1"));
		Assert.Equal(Host.TextOf(hud, "btmPlayer1/btmRound3/txtScore"), Host.TextOf(hud, "btmPlayer2/btmRound3/txtScore"));
		Assert.Equal("OVERTIME", Host.TextOf(hud, "imgRound/txtRound"));
		Assert.Equal("1", Host.TextOf(hud, "btmPlayer2/txtArrowCount"));
		Assert.Equal(9, played.aiArrows.Count);

		// Overtime: the player's arrow as far from the centre as the AI's is a tie, and the arrow is shot again.
		PlayClassic(game, aim, () => overtimeArrows == 1 && ClassicDataManager.GetScore(false) == 0 && game.getShootStatus() == ShootStatus.otherTurn, played);
		Assert.Equal(4, ClassicDataManager.gameRound);
		Assert.Equal("0", Host.TextOf(hud, "btmPlayer2/btmRound4/txtScore"));
		Assert.Equal("1", Host.TextOf(hud, "btmPlayer2/txtArrowCount"));
		Assert.Contains("OVERTIME: CLOSEST ARROW WINS", played.prompts);
		Assert.DoesNotContain(played.prompts, p => p.StartsWith("OVERTIME ") || p.StartsWith("YOU "));

		PlayClassic(game, aim, () => game.getShootStatus() == ShootStatus.gameOver, played);
		Assert.Equal(11, played.aiArrows.Count);
		Assert.Equal(GameResult.win, ClassicDataManager.gameResult);
		Assert.Equal(new[] { "OVERTIME WON", "YOU WIN" }, played.prompts.GetRange(played.prompts.Count - 2, 2));
		Assert.Equal(1205, GameDataManager.gold);
	}

	[Fact]
	public void TheAiLevelRisesAfterAStrongWinAndFallsAfterALoss()
	{
		// First match on the level: the lowest AI.
		ClassicControl game = OpenClassic(1, 1);
		ClassicDentargMatch ai = ClassicDentargMatch.GetInstance();
		Assert.Equal(1, ai.GetAiLev());
		Played played = PlayClassic(game, () => Vector2.zero, () => game.getShootStatus() == ShootStatus.gameOver);
		Assert.All(played.aiArrows, s => Assert.InRange(s, 5, 8));
		Assert.Equal(1, GameDataManager.winSteakCount);

		// Bulls' eyes all through: the next AI is picked from the top rows (7 to 9), and shoots within its row.
		OpenFinish<ClassicFinishManager>("cvsClassicFinish", "cvsClassicSelect", "cvsClassicMatch");
		game = ReplayClassic(1, 1);
		int lev = ai.GetAiLev();
		Assert.InRange(lev, 7, 9);
		GameAiMatch row = ai.GetAiMatchData(1).matchData[lev - 1];
		int gold = GameDataManager.gold, exp = GameDataManager.exp;
		// Every arrow of the player goes into the ground: the match is lost after two sets.
		played = PlayClassic(game, () => Vector2.zero, () => game.getShootStatus() == ShootStatus.gameOver, null, GameScene.ground);
		Assert.Equal(6, played.aiArrows.Count);
		Assert.All(played.aiArrows, s => Assert.InRange(s, Mathf.FloorToInt(row.minScore), Mathf.Min(10, Mathf.FloorToInt(row.maxScore))));
		Assert.Equal(GameResult.fail, ClassicDataManager.gameResult);
		Assert.Equal("0", Host.TextOf(game.classicUiManager.gameObject, "btmPlayer1/btmRound2/txtScore"));
		Assert.Equal(gold, GameDataManager.gold);
		Assert.Equal(exp + 209, GameDataManager.exp);	// half
		Assert.Equal(0, GameDataManager.winSteakCount);
		Assert.Equal(1, GameDataManager.classicWinCount);
		GameObject finish = OpenFinish<ClassicFinishManager>("cvsClassicFinish", "cvsClassicSelect", "cvsClassicMatch");
		Assert.Equal("YOU LOSE", Host.TextOf(finish, "txtResult"));
		Assert.Equal("0", Host.TextOf(finish, "txtAward"));

		// Won one of two, the recent average far below the best: the AI drops one or two rows below the average's row (the one
		// after the last whose minEvaluate the average reaches, kept within 2 and the second-last row), unless one win in two
		// reaches that row's expected win rate: then a single loss leaves the AI where it was.
		List<GameAiMatch> rows = ai.GetAiMatchData(1).matchData;
		int avg = PlayerPrefsX.GetIntList("classicAi_avgEvaluate")[0];
		int avgRow = Mathf.Clamp(rows.FindAll(m => m.minEvaluate <= avg).Count + 1, 2, rows.Count - 1);
		ReplayClassic(1, 1);
		if (rows[avgRow - 1].reWinRate > 0.5f)
			Assert.InRange(ai.GetAiLev(), Mathf.Max(1, avgRow - 2), avgRow - 1);
		else
			Assert.Equal(lev, ai.GetAiLev());
	}

	[Fact]
	public void RushMatchOf45SecondsAtAMovingTargetIsWonByTheHigherScore()
	{
		RushControl game = OpenRush(1);
		ClassicDataManager.GetCurClassicData().self = 2;	// the last classic match's draw let the AI start
		GameObject hud = game.rushUiManager.gameObject;
		Assert.Equal(GameDataManager.showUserId, Host.TextOf(hud, "btmPlayer1/txtgName"));
		Assert.Equal(GameDataManager.otherShowUserId, Host.TextOf(hud, "btmPlayer2/txtgName"));
		Assert.Equal("45", Host.TextOf(hud, "imgTime/txtCutdown"));
		int exp = GameDataManager.exp;
		var ready = new List<string>();
		Host.RunUntil(() =>
		{
			string text = Host.TextOf(hud, "imgReady/txtReady");
			if (text != "" && !ready.Contains(text))
				ready.Add(text);
			return game.isCutDown;
		}, 5);
		Assert.Equal(new[] { "READY", "GO!" }, ready);
		Vector3 start = GameScene.Target.transform.position;
		var winds = new List<float> { game.environmentManager.windForce };
		var windTimes = new List<float>();
		Host.Run(1.2f);
		Assert.InRange(Vector3.Distance(start, GameScene.Target.transform.position), 0.05f, 2f);
		Assert.Equal("43", Host.TextOf(hud, "imgTime/txtCutdown"));

		// The player's first arrow, a 6, is away when the AI's first arrow is due (2 to 3.5 s after GO): it still comes.
		float aiFirst = 0;
		int arrows = 0;
		List<int> aiArrows = PlayRush(game, () => arrows++ == 0 ? Ring(6) : Vector2.zero, () =>
		{
			if (aiFirst == 0 && game.isAiShooting)
				aiFirst = RushDataManager.rushLastTime;
			if (game.environmentManager.windForce != winds[^1])
			{
				winds.Add(game.environmentManager.windForce);
				windTimes.Add(RushDataManager.rushLastTime);
			}
			return game.getShootStatus() == ShootStatus.waitForOver;
		});
		Assert.InRange(aiFirst, 2f, 3.5f + Host.Frame);
		Assert.Equal(3, windTimes.Count);	// 0.1 s after GO, then every 15 s
		Assert.InRange(windTimes[2] - windTimes[1], 15f - Host.Frame, 15f + Host.Frame);
		Assert.All(winds, w => Assert.InRange(w, 0f, 2f));
		Assert.InRange(aiArrows.Count, 6, 7);	// 2 to 3.5 s after GO, then every 6.2 to 7.7 s
		Assert.All(aiArrows, s => Assert.InRange(s, 5, 8));
		Assert.Equal(6 + 10 * (arrows - 1), RushDataManager.selfScore);
		Assert.Equal(RushDataManager.selfScore.ToString(), Host.TextOf(hud, "btmPlayer1/btmNormRoud/txtScore"));
		Assert.Equal(RushDataManager.otherScore.ToString(), Host.TextOf(hud, "btmPlayer2/btmNormRoud/txtScore"));
		Assert.Equal("0", Host.TextOf(hud, "imgTime/txtCutdown"));
		Assert.Equal("cvsRushFinish", UIBaseManager.GetTopUiName());

		Host.RunUntil(() => game == null || game.getShootStatus() == ShootStatus.gameOver, 3);
		Assert.Equal(GameResult.win, RushDataManager.gameResult);
		Assert.Equal(1205, GameDataManager.gold);
		Assert.Equal(exp + 419, GameDataManager.exp);
		Assert.Equal(1, GameDataManager.rushPlayCount);
		Assert.Equal(1, GameDataManager.rushWinCount);
		Assert.Equal(1, GameDataManager.winSteakCount);
		Assert.Equal(102, GameDataManager.timeWinGold);
		Assert.Equal(RushDataManager.selfScore, GameDataManager.bestRushScore);
		Assert.Equal(1, DailyDataManager.GetCompPercetCount(TaskType.completeRush));
		Assert.Equal(1, DailyDataManager.GetCompPercetCount(TaskType.winGameTimes));

		GameObject finish = OpenFinish<RushFinishManager>("cvsRushFinish", "cvsRushSelect", "cvsRushMatch");
		Assert.Equal("YOU WIN", Host.TextOf(finish, "txtResult"));
		Assert.Equal(RushDataManager.selfScore.ToString(), Host.TextOf(finish, "btmPlayer1/txtScore"));
		Assert.Equal(RushDataManager.otherScore.ToString(), Host.TextOf(finish, "btmPlayer2/txtScore"));
		Assert.Equal("205", Host.TextOf(finish, "txtAward"));
		Host.Run(1.6f);
		Assert.True(Active(finish, "btnPlayAgain"));
		finish.GetComponent<RushFinishManager>().ClickBtnPlayAgain();
		Assert.Equal("cvsRushMatch", UIBaseManager.GetTopUiName());
	}

	[Fact]
	public void ARushDrawRefundsTheFeeAndALossLeavesNoGoldToPlayAgain()
	{
		RushControl game = OpenRush(1);
		GameDataManager.ChangeGold(-GameDataManager.gold);	// the matching screen took the last 100
		UnityEngine.Random.InitState(3);	// the AI's chances, drawn the same each run
		int exp = GameDataManager.exp;
		// The player keeps level: as soon as the AI scores, the held bow is let go for the same score.
		PlayRush(game, () => RushDataManager.otherScore > RushDataManager.selfScore
			? Ring(Math.Min(10, RushDataManager.otherScore - RushDataManager.selfScore)) : null,
			() => game == null || game.getShootStatus() == ShootStatus.gameOver);
		Assert.True(RushDataManager.selfScore > 0);
		Assert.Equal(GameResult.draw, RushDataManager.gameResult);
		Assert.Equal(100, GameDataManager.gold);
		Assert.Equal(exp + 314, GameDataManager.exp);	// three quarters
		Assert.Equal(1, GameDataManager.rushWinCount);
		Assert.Equal(1, GameDataManager.winSteakCount);
		GameObject finish = OpenFinish<RushFinishManager>("cvsRushFinish", "cvsRushSelect", "cvsRushMatch");
		Assert.Equal("DRAW", Host.TextOf(finish, "txtResult"));
		Assert.Equal("0", Host.TextOf(finish, "txtAward"));
		Host.Run(1.6f);
		Assert.True(Active(finish, "btnPlayAgain"));

		// Again, the fee paid from those 100: the player draws but never lets go, and loses.
		finish.GetComponent<RushFinishManager>().ClickBtnPlayAgain();
		GameDataManager.ChangeGold(-100);
		UIBaseManager.RemoveCurUI();
		game = (RushControl)GameScene.Open();
		PlayRush(game, () => null, () => game == null || game.getShootStatus() == ShootStatus.gameOver);
		Assert.Equal(GameResult.fail, RushDataManager.gameResult);
		Assert.Equal(0, RushDataManager.selfScore);
		Assert.Equal(0, GameDataManager.gold);
		Assert.Equal(0, GameDataManager.winSteakCount);
		finish = OpenFinish<RushFinishManager>("cvsRushFinish", "cvsRushSelect", "cvsRushMatch");
		Assert.Equal("YOU LOSE", Host.TextOf(finish, "txtResult"));
		Host.Run(1.6f);
		Assert.False(Active(finish, "btnPlayAgain"));
		Assert.True(Active(finish, "btnBack"));
		finish.GetComponent<RushFinishManager>().ClickBtnBack();
		Assert.Equal("cvsRushSelect", UIBaseManager.GetTopUiName());
		Assert.False(finish.activeSelf);
	}
}
