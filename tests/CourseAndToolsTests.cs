using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The tutorial (CourseController, GameCourseManager, CourseUiManager), the simulated challenge players (AIPlayer,
// AIManager) and the developer tools (GameSenceInitor's test mode, TestBowParam, TestRocker).
public class CourseAndToolsTests
{
	// The course's prefabs: the controller with one shooter, and its HUD with the lesson panel "gameCourse", the
	// target board "btmTarget" (two arrows), the skip panel and the award border.
	static void MakeCoursePrefabs()
	{
		GameScene.MakeAssets();
		GameScene.MakeController("CourseController", 1, typeof(CourseController), typeof(GameStateMachine));
		var specs = new List<string> { "btnPauseGame:Button", "panelMask:Image", "btmTarget:Image", "gameCourse/txtPrompt:Text",
			"palSkipGame", "btmGameData", "btnGotoGame:Button", "btnSkip:Button", "palCourseAward" };
		for (int i = 1; i <= 2; i++)
			specs.AddRange(new[] { "btmTarget/imgArrow" + i + "/imgFinish:Image", "btmTarget/imgArrow" + i + "/tx_gkjs_jbshanguang_yin" });
		GameObject hud = GameScene.MakeHud("CourseUiController", typeof(CourseUiManager), specs.ToArray());
		CourseUiManager ui = hud.GetComponent<CourseUiManager>();
		ui.gameCourse.courseUi = ui;
		foreach (string hidden in new[] { "btmTarget", "palSkipGame", "palCourseAward", "btmTarget/imgArrow1/imgFinish",
			"btmTarget/imgArrow1/tx_gkjs_jbshanguang_yin", "btmTarget/imgArrow2/imgFinish", "btmTarget/imgArrow2/tx_gkjs_jbshanguang_yin" })
			hud.transform.Find(hidden).gameObject.SetActive(false);
	}

	static CourseController OpenCourse()
	{
		Host.Start(passedCourse: false);
		Assert.Equal(GameMode.course, GameDataManager.gameMode);
		Assert.Equal(SceneOperator.GetGameSceneName(), SceneManager.GetActiveScene().name);
		MakeCoursePrefabs();
		return (CourseController)GameScene.Open();
	}

	// The player draws and aims for hold seconds, then releases on the target's centre, where the arrow strikes.
	static void HeldShot(GameControl game, float hold)
	{
		GameScene.Draw();
		Host.Run(hold);
		GameScene.Release(Vector2.zero);
		GameScene.Hit(Vector2.zero);
		Host.RunUntil(() => game.getShootStatus() == ShootStatus.drawArrow, 30);
	}

	// Notes each step the lesson panel passes through and the prompts it shows, frame by frame.
	class StepLog : MonoBehaviour
	{
		public GameCourseManager course;
		public List<CourseSteps> steps = new List<CourseSteps>();
		public List<string> prompts = new List<string>();

		void Update()
		{
			string prompt = course.transform.Find("txtPrompt").GetComponent<Text>().text;
			if (steps.Count == 0 || steps[^1] != course.curStep)
				steps.Add(course.curStep);
			if (prompts.Count == 0 || prompts[^1] != prompt)
				prompts.Add(prompt);
		}
	}

	[Fact]
	public void TheFirstStartPlaysTheTutorialToItsAwardAndTheNextStartOpensTheMenu()
	{
		CourseController game = OpenCourse();
		CourseUiManager ui = game.courseUiManager;
		StepLog log = new GameObject("log").AddComponent<StepLog>();
		log.course = ui.gameCourse;

		HeldShot(game, 2.2f);
		GameScene.Shoot(Vector2.zero);
		Assert.True(ui.btmTarget.gameObject.activeSelf);
		GameScene.Shoot(Vector2.zero);
		Assert.True(ui.btmTarget.transform.Find("imgArrow1/imgFinish").gameObject.activeSelf);
		GameScene.Shoot(Vector2.zero, null, () => ui.gameCourse.curStep == CourseSteps.over);
		Host.Run(0.5f);

		Assert.Equal(new[] { CourseSteps.waitForAimStep, CourseSteps.waitForReleaseProm, CourseSteps.waitForReleaseShoot,
			CourseSteps.waitForWindPrompt, CourseSteps.waitForTargetStep, CourseSteps.waitForFinish, CourseSteps.over }, log.steps);
		Assert.Equal(new[] { "Touch and hold to draw the bow", "Drag to move the sight onto the centre", "Release to shoot",
			"The wind pushes the arrow: aim against it, then shoot", "The target moves: follow it and hit it", "" }, log.prompts);
		Assert.Equal(2, ui.gameCourse.passCount);
		Assert.True(ui.btmTarget.transform.Find("imgArrow2/tx_gkjs_jbshanguang_yin").gameObject.activeSelf);
		// the award: shooting stops, the course is saved as passed
		Assert.True(ui.transform.Find("palCourseAward").gameObject.activeSelf);
		Assert.False(ui.btnSkip.gameObject.activeSelf);
		Assert.Equal(ShootStatus.coursePause, game.getShootStatus());
		Assert.Equal(1, PlayerPrefs.GetInt("isPassCourse"));

		ui.ClickBtnGotoGame();
		Host.RunUntil(() => SceneManager.GetActiveScene().name == UIBaseManager.menuSceneName, 5);
		Assert.Equal("cvsMainMenu", UIBaseManager.GetTopUiName());

		// the program started again on this phone (its save kept): the loading scene goes to the menu
		int saved = PlayerPrefs.GetInt("isPassCourse");
		Host.MakeLoadingScene(passedCourse: false);
		GameDataManager.isPassCourse = 0;
		PlayerPrefs.SetInt("isPassCourse", saved);
		Host.RunUntil(() => SceneManager.GetActiveScene().name != SceneOperator.loadingSceneName, 20);
		Assert.Equal(UIBaseManager.menuSceneName, SceneManager.GetActiveScene().name);
		Assert.Equal("cvsMainMenu", UIBaseManager.GetTopUiName());
	}

	// The steps wait for what they teach: a release before 2 s of aiming keeps the release prompt back, arrows off
	// the face don't count for the target lesson; skipping ends the course as passed.
	[Fact]
	public void EachStepWaitsForItsActionAndSkippingPassesTheCourse()
	{
		CourseController game = OpenCourse();
		CourseUiManager ui = game.courseUiManager;
		GameCourseManager course = ui.gameCourse;

		GameScene.Shoot(Vector2.zero);
		Assert.Equal(CourseSteps.waitForReleaseProm, course.curStep);
		HeldShot(game, 2.2f);
		GameScene.Shoot(Vector2.zero);
		Assert.Equal(CourseSteps.waitForTargetStep, course.curStep);
		GameScene.Shoot(new Vector2(0.7f, 0), GameScene.Frame);
		GameScene.Shoot(new Vector2(0, -2), GameScene.ground);
		GameScene.Shoot(Vector2.zero);
		Assert.Equal((CourseSteps.waitForTargetStep, 1), (course.curStep, course.passCount));
		Assert.False(ui.btmTarget.transform.Find("imgArrow2/imgFinish").gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("isPassCourse"));

		ui.ClickBtnSkip();
		Assert.Equal(1, PlayerPrefs.GetInt("isPassCourse"));
		Assert.False(course.gameObject.activeSelf);
		Assert.True(ui.palSkipGame.activeSelf && ui.btmGameData.activeSelf);
		EngineHost.SetMouseButton(0, true);
		Host.Run(1);
		Assert.Equal(ShootStatus.coursePause, game.getShootStatus());
		ui.ClickBtnGotoGame();
		Host.RunUntil(() => SceneManager.GetActiveScene().name == UIBaseManager.menuSceneName, 5);
		Assert.Equal("cvsMainMenu", UIBaseManager.GetTopUiName());
	}

	// The challenge's simulated players (AIManager's AIPlayers, levels 1..7 then again) shoot their planned
	// arrows once the player is done; the player's rank counts those with more rings.
	[Fact]
	public void TheSimulatedPlayersShootTheirArrowsToTheEndAndRankThePlayer()
	{
		Host.Start();
		ChallengeDataManager.InitChallengeData();
		AIManager ai = new GameObject("AIManager").AddComponent<AIManager>();
		Host.Run(Host.Frame);
		Assert.Equal(GameConfig.rankItemCount - 1, ai.aiPlayers.Count);
		Assert.All(ai.aiPlayers, p => Assert.Equal(0, p.aiChallengeData.totalArrows));

		ai.ContinueAiPlay();
		Host.RunUntil(() => AIChallegeDataManager.isGameOver, 30);
		var totals = new List<int>();
		foreach (AIPlayer player in ai.aiPlayers)
		{
			int low = player.level > 1 ? GameConfig.challegeLevValue[player.level - 2] : 0;
			Assert.True(player.aiChallengeData.isFinish);
			Assert.Equal(player.arrowRst.Count, player.aiChallengeData.totalArrows);
			Assert.InRange(player.aiChallengeData.totalRings, low, GameConfig.challegeLevValue[player.level - 1] - 1);
			totals.Add(player.aiChallengeData.totalRings);
		}
		Assert.Equal(1, ai.CalRank(totals.Max()));
		Assert.Equal(2, ai.CalRank(totals.Max() - 1));
		// 299 rings: below the five players of levels 3..7 (300 and more), above those of levels 1 and 2
		Assert.Equal(6, ai.CalRank(299));
	}

	// The plan of every level: its total within the level's bounds, 11 (perfect) counted as 10 and flagged as perfect
	// on that shot alone, and the arrows it needs exactly those it has: 5, plus 1 for each 9 or 10 and 2 for each 11,
	// none left over or missing.
	[Fact]
	public void EveryPlannedChallengeAddsUpWithinItsLevelAndUsesItsBonusArrows()
	{
		Host.Reset();
		ChallengeDataManager.InitChallengeData();
		for (int level = 1; level <= GameConfig.challegeLevValue.Length; level++)
			for (int run = 0; run < 300; run++)
			{
				var player = new AIPlayer { level = level };
				player.InitData(run);
				player.InitLevData();
				int low = level > 1 ? GameConfig.challegeLevValue[level - 2] : 0;
				Assert.InRange(player.preTotalRings, low, GameConfig.challegeLevValue[level - 1] - 1);
				int shots = 0;
				while (!player.aiChallengeData.isFinish)
				{
					Assert.InRange(player.arrowRst[shots], 0, 11);
					player.SimulateOneShoot(1);
					Assert.Equal(player.arrowRst[shots] == 11, player.aiChallengeData.isCurArrowPerf);
					shots++;
				}
				Assert.Equal(player.arrowRst.Count, shots);
				Assert.Equal(player.preTotalRings, player.aiChallengeData.totalRings);
			}
	}

	// The developer plays the game scene itself (a new process): GameSenceInitor's test switches load every
	// table and start the chosen training level; TestBowParam's fields then tune the controller's shooterMovement,
	// whose speed type picks the aim curve the player's drag goes through.
	[Fact]
	public void TheTestSwitchesStartALevelDirectlyAndTheBowParametersChangeTheAim()
	{
		Host.Reset();
		GameDataManager.curTrainLevel = 1;
		EquipDataManager.LoadEquipConf();	// the table the host's equipment models are made from
		GameControl game = GameScene.Load(initor =>
		{
			initor.isTest = true;
			initor.gamemode = GameMode.train;
			initor.level = 3;
			// the test scene's controller aims with shooterMovement (its curves: speed type n moves n+1 times as far)
			GameObject prefab = (GameObject)Resources.Load("prefeb/game/core/GameController", typeof(GameObject));
			Object.DestroyImmediate(prefab.GetComponent<ShooterMoveControl>());
			shooterMovement aim = prefab.AddComponent<shooterMovement>();
			for (int i = 0; i < aim.curveAimSmooth.Length; i++)
				aim.curveAimSmooth[i] = AnimationCurve.Linear(0, 0, 1, i + 1);
			aim.rockerCapsule = Host.Make("rocker:Rigidbody", prefab.transform).GetComponent<Rigidbody>();
		});
		Assert.True(GameDataManager.isGameDataPrepare);
		Assert.False(GameScene.initor.isTest);
		Assert.Equal((GameMode.train, 3), (GameDataManager.gameMode, GameDataManager.curTrainLevel));
		Assert.Equal(15, game.GetBridleDesignDistance());
		Assert.NotNull(GameSDKManager.s_instance);
		Assert.True(MissionDataManager.GetMissionCount() > 0 && ChallengeDataManager.fullArrowCounts > 0 && GameCourseDataManager.courseDatas.Count > 0);

		GameObject tool = Host.Build(new GameObject("TestBowParam"), "inputStability:InputField", "inputDrag:InputField", "inputSpeedType:InputField");
		TestBowParam bowParam = Host.Add<TestBowParam>(tool);
		bowParam.gameUiManger = game.gameUiManager;
		shooterMovement move = game.GetComponent<shooterMovement>();
		bowParam.inputStability.text = "4.5";
		bowParam.OnSpeedChanged();
		bowParam.inputDrag.text = "2";
		bowParam.OnDragChanged();
		Assert.Equal((4.5f, 2f), (move.stability, move.rockerCapsule.drag));

		// the same drag while aiming turns the shooter three times as far at speed type 3 as at 1
		var turns = new List<float>();
		foreach (string type in new[] { "1", "3" })
		{
			bowParam.inputSpeedType.text = type;
			bowParam.OnDSpeedTypeChanged();
			GameScene.Draw();
			float yaw = game.shooterManager.transform.eulerAngles.y;
			for (int i = 0; i < 5; i++)
			{
				EngineHost.SetMousePosition(Input.mousePosition + new Vector3(10, 0, 0));
				Host.Run(Host.Frame);
			}
			turns.Add(Mathf.DeltaAngle(yaw, game.shooterManager.transform.eulerAngles.y));
			GameScene.Release(Vector2.zero);
			GameScene.Hit(Vector2.zero);
			Host.RunUntil(() => game.getShootStatus() == ShootStatus.drawArrow, 30);
		}
		Assert.Equal(2, move.speedType);
		Assert.True(turns[0] > 0);
		Assert.Equal(turns[0] * 3, turns[1], 3);
	}

	// TestRocker: the drag's axes push its capsule each frame, the push held at maxForce along its direction.
	[Fact]
	public void TheRockerIsPushedByTheDragUpToItsMaximumForce()
	{
		Host.Reset();
		GameObject capsule = new GameObject("rocker", typeof(Rigidbody));
		capsule.AddComponent<TestRocker>().maxForce = 0.5f;
		Rigidbody body = capsule.GetComponent<Rigidbody>();
		EngineHost.SetMouseButton(0, true);
		Host.Run(Host.Frame);

		// a slow drag to the right: 10 px a frame is an axis of 0.2, under the cap
		for (int i = 0; i < 3; i++)
		{
			EngineHost.SetMousePosition(Input.mousePosition + new Vector3(10, 0, 0));
			Host.Run(Host.Frame);
		}
		Assert.Equal(3 * 0.2f * Time.fixedDeltaTime, body.velocity.x, 5);
		Assert.Equal(0, body.velocity.y);
		// a fast diagonal drag: both axes at 1, the push cut to 0.5 along the diagonal
		Vector3 before = body.velocity;
		EngineHost.SetMousePosition(Input.mousePosition + new Vector3(100, 100, 0));
		Host.Run(Host.Frame);
		Vector3 push = (body.velocity - before) / Time.fixedDeltaTime;
		Assert.Equal(0.5f, push.magnitude, 4);
		Assert.Equal(push.x, push.y, 5);
		// let go: no push
		EngineHost.SetMouseButton(0, false);
		before = body.velocity;
		EngineHost.SetMousePosition(Input.mousePosition + new Vector3(50, 0, 0));
		Host.Run(Host.Frame);
		Assert.Equal(before, body.velocity);
	}
}
