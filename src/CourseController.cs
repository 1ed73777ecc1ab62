using UnityEngine;

// Looks up: "SenceInit" (GameSenceInitor), UI prefab "prefeb/game/core/CourseUiController" (child "GameInfo"), target "StandBridle", canvas "cvsMainMenu".
/// <summary>
/// Controller of the tutorial (GameMode.course): the training shot loop at a fixed 10 m target
/// with unlimited arrows; hits go to the course steps. The end or a skip marks the course passed
/// and stops shooting; going on loads the main menu.
/// </summary>
public class CourseController : GameControl
{
	public CourseUiManager courseUiManager;

	void Awake()
	{
		AwakeProc();
	}

	void Start()
	{
		StartProc();
	}

	void Update()
	{
		if (courseUiManager.isGameUiClick || status == ShootStatus.coursePause)
			return;
		gameStateMachine.StateUpdate();
	}

	protected override void init()
	{
		ReadConfData();
		senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
		InitSence();
		InitGameUi();
		InitGameObjAndParam();
		senceInitor.CreateBridleForCourse();
		environmentManager.AwakeProc();
	}

	public override void InitGameUi()
	{
		courseUiManager = ResourceManager.CreateGameObjFullPath("prefeb/game/core/CourseUiController").GetComponent<CourseUiManager>();
	}

	public override GameUiBaseManager GetGameUi()
	{
		return courseUiManager;
	}

	protected override void StartProc()
	{
		ResetCurBridleCourse();
		status = ShootStatus.showSence;
		StartCoroutine(GoToFinishUi("cvsMainMenu"));
	}

	public override float GetBridleDesignDistance()
	{
		return 10f;
	}

	protected override void ShootParamPrepare()
	{
		base.ShootParamPrepare();
		// The course never runs out of arrows.
		arrowCountManager.arrowCount++;
	}

	public override void SelfHitBridlePorc(int score, int realScore, float distWithCenter = 0, float precisionScore = 0)
	{
		courseUiManager.showPoint(score);
		courseUiManager.gameCourse.RecordHit(score);
		setShootStatus(ShootStatus.showResult);
		cameraManager.NoticeArrowOver();
	}

	public override void JudegeFinishOrGoNextRound()
	{
		if (!cameraManager.isCameraToBridleMoving)
		{
			cameraManager.isCameraToBridleMoving = true;
		}
		status = ShootStatus.nextRound;
	}

	public override void SkipGame()
	{
		EndCourse();
	}

	/// <summary>
	/// Saves the course as passed, so the next start goes to the menu, and stops the shot loop.
	/// </summary>
	public void EndCourse()
	{
		GameDataManager.SetPassCourse();
		status = ShootStatus.coursePause;
	}
}
