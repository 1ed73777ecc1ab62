/*
 * Runs a timed match in which the player and an AI shoot at the same target at once. Awake builds
 * the scene, UI, shooters and camera, and Start shows the ready screen; after a delayed notice
 * BeginGame starts the countdown, the wind loop and the AI shot loop. Each frame Update advances
 * the countdown and the AI arrow, then hands the player's turn to RushStateMachine, which reads
 * status. The AI loop chains AiShoot, ResetOtherShooter and GeneralNewShootForOther through
 * coroutines and Invoke until isCutDown turns false. Scores go into the static RushDataManager,
 * which OverRushGameDelay reads to settle gold, experience and statistics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 
/// 
/// 英雄荣耀模式的游戏控制类
/// 和其他游戏模式的区别：AI可以同时射箭
/// 
/// </summary>
public class RushControl : GameControl {

	/// <summary>
	/// 随机数AI射箭后 一段时间后重置
	/// </summary>
	protected float otherTotalAimTime = 0f;
	protected float otherAimInterval;
	/// <summary>
	/// 目标点
	/// </summary>
	protected Vector3 otherTargetPoint= new Vector3(0f, 0f,0f);
    /// <summary>
    /// Target-face point the AI arrow is aimed at, set by CalOtherHitPosA when the AI fires.
    /// </summary>
    protected Vector3 otherHitPos = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// True only while the match clock runs: BeginGame sets it and GameCutDown clears it when time
    /// is up, which also stops the AI and wind coroutines at their next check.
    /// </summary>
    public bool isCutDown = false;
    /// <summary>
    /// 是否敌方正在射击
    /// </summary>
    public bool isAiShooting;
    /// <summary>
    /// The AI arrow in flight; set when the AI fires and followed each frame by OtherShooting until
    /// it leaves the target or is destroyed.
    /// </summary>
    private GameObject otherArrow;
    /// <summary>
    /// 风向改变的次数
    /// </summary>
    int windChangeCount = 0;
    /// <summary>
    /// 箭增能量
    /// </summary>
    private float otherArrowImplus;
    /// <summary>
    /// Target centre x/y at the previous frame, so the AI arrow can be shifted by how far the
    /// target moved since then.
    /// </summary>
    private Vector2 bridleLast = new Vector2(0f,0f);
    /// <summary>
    /// 靶子的位置复位设定
    /// </summary>
    private Vector3 bridleRestoreTargetPos;
    private Vector3 bridleRestoreStartPos;
    private float bridelRestotreLastTime = 0f;
    /// <summary>
    /// 是否开始射箭了
    /// </summary>
    public bool isTurnPrepare = false;
    /// <summary>
    /// Created from a prefab in InitGameUi; GetGameUi returns it, so it must exist before
    /// InitGameObjAndParam runs.
    /// </summary>
    public RushUiManager rushUiManager;


    /// <summary>
    /// Runs the player's per-status work from Update; its gameControl reference must point back at
    /// this object.
    /// </summary>
    public RushStateMachine rushStateMachine;
    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
		// init must run first because it sets senceInitor and cameraManager, which the shooter and
		// camera setup below use.
		init ();
		aimTime = 0f;
		isTimeCritical = false;
        isTurnPrepare = false;
        isBowInRange = true;
        isCutDown = false;
		isAiShooting = false;
		addTimeArrowAndSight = 0f;
		windChangeCount = 0;
		shootResult = ShootResult.outBridle;
        //设置弓箭手的参数
        senceInitor.shooters[0].transform.GetComponent<ShooterManager>().Init(0, true);
        // Shooter slot 0 is initialised with true and slot 1 with false; which slot is the player
        // is decided later from RushData.self.
        senceInitor.shooters[1].transform.GetComponent<ShooterManager>().Init(1, false);
        cameraManager.Init ();
        if(GameConfig.aimViewMode == ViewMode.jointView)
        {
            cameraManager.ResetShootCameraStartRatation(true);
        }

    }

    /// <summary>
    /// Start 的入口
    /// </summary>
    void Start()
    {
        // Runs after Awake, so the shooterManager and bridle that StartProc needs are already set
        // up.
        StartProc();
    }

    /// <summary>
    /// The countdown and the AI arrow are updated before the UI-click check, so both keep running
    /// while the UI holds input; only the player's state machine stops.
    /// </summary>
    void Update()
    {
        GameCutDown();
        //敌人数据更新
        CheckOtherShooting();
        //游戏UI点击、
        if(rushUiManager.isGameUiClick)
        {
            return;
        }
        rushStateMachine.StateUpdate();
    }



    /// <summary>
    /// 初始化
    /// </summary>
    protected override void init()
    {
        // The order matters: InitSence sets shooterManager, InitGameUi creates rushUiManager,
        // which InitGameObjAndParam reads through GetGameUi, and environmentManager.AwakeProc
        // needs the manager found there.
        ReadConfData();
        RushDataManager.InitRushData();
        RushDentargMatch.GetInstance().ResetAiData();
        senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        InitSence();
        InitGameUi();
        InitGameObjAndParam();
        senceInitor.CreateBridleForRush();
        environmentManager.AwakeProc();
    }

    protected override void ReadConfData()
    {
        base.ReadConfData();
    }


    public override void InitGameUi()
    {
        //加载
        string uiPath = "prefeb/game/core/";
        uiPath += "RushUiController";
        rushUiManager = ResourceManager.CreateGameObjFullPath(uiPath).GetComponent<RushUiManager>();
       
    }


    /// <summary>
    /// 初始化场景
    /// </summary>
	protected override void InitSence()
	{
		// Caches slot 0's ShooterManager as shooterManager; the player's arrow, shoot and
		// out-of-target check all read this field.
		InitShooter ();
        senceInitor.gameController = this.gameObject;
        shooterManager = senceInitor.shooters[0].GetComponent<ShooterManager>();
	}



    /// <summary>
    /// 初始化游戏Ui 的公共部分
    /// </summary>
    protected override void InitGameObjAndParam()
    {
        // Looks up GameInfo under the rush UI and then EnvmController under GameInfo, so the UI
        // prefab must hold that hierarchy.
        senceInitor.gameInfo = GetGameUi().transform.Find("GameInfo").gameObject;
       
        cameraManager = GameObject.Find("CameraController").GetComponent<CameraManager>();
        environmentManager = senceInitor.gameInfo.transform.Find("EnvmController").GetComponent<EnvironmentManager>();
    }

    /// <summary>
    /// Resets the target, enters readyForGame and schedules the delayed notice that starts the
    /// match; it also adds one to the stored play count.
    /// </summary>
    protected override void StartProc()
    {
        ResetCurBridle();
        isTimeCritical = false;
        status = ShootStatus.readyForGame;
        rushUiManager.ReadyForGame();
        ChangeShootStatutsDelay();
        GameDataManager.SetStaticData(GameStasticsType.rushRecord, GameDataManager.rushPlayCount + 1);
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Start, RushDataManager.GetCurRushData().umengID, string.Empty, 0, 0);
        StartCoroutine(GoToFinishUi("cvsRushSelect"));
    }

    protected override void ResetCurBridle()
    {
        bridle = senceInitor.GetCurBridle();
        bridleManager = bridle.GetComponent<BridleManager>();
        CalArrowImplus(GetBridleDesignDistance());
        //根据弓箭的长度设定出靶点
        outBridleZ = bridle.transform.position.z;
        // The out-of-target line is the target's z plus the arrow's length along z; with target z
        // 50, collider height 1 and z scale 0.8 it is 50.8.
        outBridleZ += shooterManager.arrow.GetComponent<CapsuleCollider>().height * shooterManager.arrow.transform.localScale.z;

    }

    public override float GetBridleDesignDistance()
    {
        return RushDataManager.GetCurRushData().distBridle;
    }

    /// <summary>
    /// Dispatches on status through a chain of method calls; it mirrors Update but calls the state
    /// methods directly instead of going through RushStateMachine.
    /// </summary>
    protected override void UpdateProc()
    {
        GameCutDown();
        //敌人数据更新
        CheckOtherShooting();
        //游戏UI点击、
        if (rushUiManager.isGameUiClick)
        {
            return;
        }
        if (status == ShootStatus.idle)
        {
            IdleProc();
        }
        else if (status == ShootStatus.nextDrawPrepare)
        {
            DrawPrepare();
        }

        else if(status== ShootStatus.drawArrow)
        {
            DrawArrow();
        }
        else if (status == ShootStatus.aiming)
        {
            aimBeforeShoot();
        }
        else if (status == ShootStatus.shootForecast)
        {
            ShootForecast();
        }
        else if (status == ShootStatus.shooting)
        {
            ShootingProc();
        }
        else if (status == ShootStatus.finish)
        {
            FinishGame();
        }

        else if (status == ShootStatus.nextRound)
        {
            GotoNextRound();
        }
       
    }

 

    /// <summary>
    /// 延时通知一下进入下一阶段
    /// </summary>
    public override void ChangeShootStatutsDelay()
    {

        // Each status waits for its own delay before NoticeNextStatus runs by name; a miss waits
        // GameConfig.timeWaitWhenOutBridle instead of the show-result time.
        if (status == ShootStatus.readyForGame)
        {
            Invoke("NoticeNextStatus", GameConfig.rushReadyTime);
        }
        else if (status == ShootStatus.showResult)
        {
            if (isHitBridle)
            {
                Invoke("NoticeNextStatus", timeWhenshowResult);
            }
            else
            {
                Invoke("NoticeNextStatus", GameConfig.timeWaitWhenOutBridle);
            }
        }
        else if (status == ShootStatus.otherShowResult)
        {
            Invoke("NoticeNextStatus", timeWhenshowResult);
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            Invoke("NoticeNextStatus", timeWhenMoveCnt);
        }
        else if (status == ShootStatus.otherMoveToBridleCenter)
        {
            Invoke("NoticeNextStatus", timeWhenMoveCnt);
        }
        else if (status == ShootStatus.nextRound)
        {
            Invoke("NoticeNextStatus", timeBtwRound);
        }
    }



    /// <summary>
    /// 处理状态改变后关联的事情
    /// </summary>
    protected override void NoticeNextStatus()
    {
        // Moves the flow on after a delayed notice: readyForGame becomes idle and starts the
        // match, showResult becomes moveToBridleCenter, moveToBridleCenter ends in nextRound, and
        // nextRound becomes nextDrawPrepare.
        if (status == ShootStatus.readyForGame)
        {
            status = ShootStatus.idle;
            BeginGame();
        }
        else if (status == ShootStatus.showResult)
        {
            status = ShootStatus.moveToBridleCenter;
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            ViewBridleOver();
        }
        else if (status == ShootStatus.nextRound)
        {
            status = ShootStatus.nextDrawPrepare;
        }
    }


	/// <summary>
	/// 决定射击什么时候进入下一轮
	/// </summary>
	public override void JudegeFinishOrGoNextRound()
	{
		//靶标回中心
		if (cameraManager.isCameraToBridleMoving == false) {
			cameraManager.isCameraToBridleMoving = true;
		}
        // Status goes straight to nextRound, with no check on the clock; the match ends only
        // through GameCutDown.
        status = ShootStatus.nextRound;
    }


	

	/// <summary>
	/// A player hit is reported through SelfHitBridlePorc or SelfHitCollision, so this state only
	/// checks for a miss.
	/// </summary>
	public override void ShootingProc()
	{
		CheckArrowOutBridle ();
	}

	/// <summary>
	/// 查看完靶子，竖直屏模式
	/// </summary>
	void ViewBridleOver()
	{
        // Also called directly from SelfHitBridlePorc on a high-precision hit, skipping the
        // move-to-centre delay.
        status = ShootStatus.nextRound;
    }


    /// <summary>
    /// 游戏开始
    /// </summary>
	public void BeginGame()
	{
        //靶子可以移动
        bridle.GetComponent<BridleManager>().movement.GetComponent<TargetMovement>().ResumeMove();
        rushUiManager.BeginRefreshLastTime();
        isCutDown = true;
        // The AI's first shot and the first wind refresh are scheduled here, after isCutDown is
        // set, because both coroutines do nothing once isCutDown is false.
        GeneralFirstShootForOther();
        StartCoroutine(RefreshWind(0.1f));
    }



	/// <summary>
	/// 玩家射击前的准备
	/// </summary>
	public override void DrawPrepare()
	{
        // Clears the previous shot's hit flags and camera movement before the next draw, so no
        // earlier result carries over into the new round.
        cameraManager.ResetShootCamera ();
		cameraManager.isCameraBackStart = false;
		cameraManager.isCameraGoAhead = false;
		isHitBridle = false;
		addTimeArrowAndSight = 0f;
		isEnterBridle = false;
		status = ShootStatus.drawArrow;

    }


	/// <summary>
	/// 瞄准后射击
	/// </summary>
	public override void aimBeforeShoot()
	{
		// A shot fires on mouse-button release or when the first touch ends, not on press.
		if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
		{
			shoot();
		}
	}


	/// <summary>
	/// 预判器工作
	/// </summary>
	public override void ShootForecast()
	{
		// shootForestLastTime is capped at GameConfig.shootForestTime when status moves to
		// shooting; shoot() resets it to zero for the next arrow.
		shootForestLastTime += Time.deltaTime;
		if(shootForestLastTime >= GameConfig.shootForestTime)
		{
			shootForestLastTime = GameConfig.shootForestTime; 
			status = ShootStatus.shooting;
		}

        cameraManager.CamerShootForestProc();
    }



    /// <summary>
    /// 下一轮的准备
    /// </summary>
    public override void gotoNextRound()
	{
		// Passes 0 to NewRoundPrepare, the same slot index that InitSence takes shooterManager
		// from.
		shooterManager.NewRoundPrepare(0);
	}

	/// <summary>
	/// 比赛结束
	/// </summary>

	public override void FinishGame()
	{
        // Pauses the target and moves to waitForOver, which the state machine maps to a no-op, so
        // FinishGame runs only once while the result coroutine works.
        MusicManager.PlaySoundWithEvent(SoundEvent.finish, -1);
        EquipDataManager.CheckIsTryUnlock();
        DailyDataManager.AddCompPercetCount(TaskType.completeRush, 1);
        //靶子停止移动
        bridleManager.movement.GetComponent<TargetMovement>().PauseMove();
        status = ShootStatus.waitForOver;
        //射击显示UI
        StartCoroutine(OverRushGameDelay());
       
    }


    IEnumerator OverRushGameDelay()
    {
        rushUiManager.ShowFinishProc();
        UIBaseManager.PushUiName("cvsRushFinish", false);
        yield return new WaitForSeconds(2f);
        bool isWin = false;
        // Experience grows by 50 per level above the first and is scaled by the skill factor;
        // expMuti 100 at level 3 with a factor of 1 gives 200, of which a loss pays
        // floor(200*0.5)=100 and a draw floor(200*0.75)=150.
        int expAdd = Mathf.FloorToInt((GameConfig.expMuti + 50 * (RushDataManager.curLevel - 1)) * EquipDataManager.GetPropAdd(PropType.skill));
        //刷新得分
        if (RushDataManager.selfScore > GameDataManager.bestRushScore)
        {
            GameDataManager.SetStaticData(GameStasticsType.rushBestScore, RushDataManager.selfScore);
        }

        if (RushDataManager.selfScore > RushDataManager.otherScore)
        {
            RushDataManager.gameResult = GameResult.win;
            EquipData equipData = EquipDataManager.GetCurEquipData(EquipType.gear);
            // Win gold is the fee back plus the fee raised by the bonus (GetPropAdd gives 1+bonus).
            // For example, a fee of 100 with a 0.2 bonus gives 220.
            int addGlod = Mathf.FloorToInt(RushDataManager.GetCurRushData().fee * (1 + EquipDataManager.GetPropAdd(PropType.bounds)));
            GameDataManager.ChangeGold(addGlod);
            GameDataManager.ChangeExp(expAdd);
            GameDataManager.SetStaticData(GameStasticsType.rushsWin, GameDataManager.rushWinCount + 1);
            GameDataManager.SetStaticData(GameStasticsType.winSteak, GameDataManager.winSteakCount + 1);
            // Half the won gold is added to timeWinGold, with integer division: 221 gold adds 110.
            GameDataManager.SetStaticData(GameStasticsType.timeWinGold, GameDataManager.timeWinGold + addGlod / 2);
            GameSDKManager.s_instance.BeginSumbitGGPScoreProc(GameDataManager.timeWinGold, 1);
            isWin = true;
            DailyDataManager.AddCompPercetCount(TaskType.winGameTimes, 1);

            UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, (int)BonusType.timemode, string.Empty, string.Empty, addGlod, 0);
        }
        else if (RushDataManager.selfScore < RushDataManager.otherScore)
        {
            RushDataManager.gameResult = GameResult.fail;
            GameDataManager.ChangeExp(Mathf.FloorToInt(expAdd * 0.5f));
            GameDataManager.SetStaticData(GameStasticsType.winSteak, 0);
        }
        else
        {
            // A draw returns only the fee but is counted like a win in rushsWin, the win streak,
            // the daily task and isWin.
            RushDataManager.gameResult = GameResult.draw;
            EquipData equipData = EquipDataManager.GetCurEquipData(EquipType.gear);
            int addGlod = Mathf.FloorToInt(RushDataManager.GetCurRushData().fee);
            GameDataManager.ChangeGold(addGlod);
            GameDataManager.ChangeExp(Mathf.FloorToInt(expAdd * 0.75f));
            GameDataManager.SetStaticData(GameStasticsType.rushsWin, GameDataManager.rushWinCount + 1);
            GameDataManager.SetStaticData(GameStasticsType.winSteak, GameDataManager.winSteakCount + 1);
            isWin = true;
            DailyDataManager.AddCompPercetCount(TaskType.winGameTimes, 1);
            UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, (int)BonusType.timemode, string.Empty, string.Empty, addGlod, 0);
        }

        if (isWin)
        {
            UmengTrack.Track(UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Win, RushDataManager.GetCurRushData().umengID, string.Empty, 0, 0);
        }
        else
        {
            UmengTrack.Track(UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Lose, RushDataManager.GetCurRushData().umengID, string.Empty, 0, 0);
        }
        // The match evaluator gets the outcome before the final score is tracked and the game
        // moves to gameOver.
        RushDentargMatch.GetInstance().BalanceEvaluate(isWin);
        TrackRoundScore();
        GameSDKManager.s_instance.HideBanner();
        OverRushGame();
    }

    /// <summary>
    /// Reports the player's total score under an ID built from a level number.
    /// </summary>
    private void TrackRoundScore()
    {
        string targetID = "time_score_" + ClassicDataManager.curLevel;
        int score = RushDataManager.GetScore(true);
        UmengTrack.Track(UmengTrack.TRACK_ID.gameScore, score, targetID, score.ToString(), 0, 0);
    }

    /// <summary>
    /// 结束游戏
    /// </summary>
    private void OverRushGame()
    {
        // Restarts music track 0 and sets gameOver, which the state machine treats as a no-op.
        MusicManager.StopMusic();
        MusicManager.PlayMusic(0);
        status = ShootStatus.gameOver;
    }


    /// <summary>
    /// 射击一个箭出去
    /// </summary>
    public override void shoot()
	{
        // Resets the forecast timer and the pre-calculated rings flag before the new arrow is
        // evaluated.
        shootForestLastTime = 0f;
		isPreCalRings = false;
        //靶子的状态，暂停运动，恢复的过程中需要保持暂停
        bridle.GetComponent<BridleManager>().movement.GetComponent<TargetMovement>().PauseMoveWaitRestore();
		//射箭时的射击时弓箭手的手的姿态
		MusicManager.PlaySound("sound/ArrowShoot");
        // The arrow's forward direction is recorded before CalAndArrowAddVelocity, so it keeps its
        // aim from before launch.
        shooterManager.arrow.GetComponent<ArrowObj>().RecordEulerAngle(shooterManager.arrow.transform.forward);
        Vector3 velocityShoot = CalAndArrowAddVelocity();
		//设置射出的父节点
		shooterManager.arrow.transform.SetParent (null);
		// The arrow is detached from its parent so it flies free of the shooter; isArrowNew marks
		// that this arrow has been used.
		shooterManager.isArrowNew = false;
        //设置射击后的特效的显示
        HideBowAndShooter();
        // Bow and shooter are hidden for the shot and shown again after 0.12 s by name through
        // Invoke.
        Invoke("ResetBowAndShooter", 0.12f);
        StartCoroutine(shooterManager.ShowArrowEffectDelay(0f));
        cameraManager.ResetViewField();
        // Evaluated from the launch velocity just returned, so the result is known while the arrow
        // is still flying.
        ShootResultEvaluate(velocityShoot);
        StartCoroutine(PlayArrowShotingSoundDelay(0f));

    }


    /// <summary>
    /// Chooses the result from the predicted rings: zero or fewer means a miss, anything above
    /// means a hit; it then moves status to shootForecast.
    /// </summary>
    protected override void ShootResultEvaluate(Vector3 velocityShoot = new Vector3())
    {
        preRings = PreCalRingsWithOutRay(velocityShoot);
        if (preRings <= 0)
        {
            shootResult = ShootResult.outBridle;
        }
        else
        {
            shootResult = ShootResult.hitBridle;
        }
        cameraManager.CalCameraToBridleSpeed();
        status = ShootStatus.shootForecast;
    }
    /// <summary>
    /// 瞄准前玩家控制的纠正
    /// </summary>
    protected override void ResetShooter()
    {
        // Uses the moving-target rotation reset when the target moves and the plain reset
        // otherwise; ResetOtherShooter makes the same choice for the AI.
        if(bridleManager.movement.GetComponent<TargetMovement>().IsMoveTarget())
        {
            shooterManager.ResetMoveShootRotation();
        }
        else
        {
            shooterManager.ResetShootRotation();
        }
    }

    /// <summary>
    /// 获取射击UI 的控制类的对象
    /// </summary>
    /// <returns></returns>
    public override GameUiBaseManager GetGameUi()
    {
        // Returns rushUiManager, so rush-only calls such as RecordScore need a cast to
        // RushUiManager.
        return rushUiManager;
    }







    /// <summary>
    /// 决定下一箭射击，应该通过RANDOM 数据获取
    /// </summary>
    private void GeneralFirstShootForOther()
    {
        // The first AI shot waits a random 2 to 3.5 seconds; later shots use the interval from
        // RushDentargMatch.
        float delay = Random.Range(2f, 3.5f);
        StartCoroutine (AiShoot (delay));
    }

    private void GeneralNewShootForOther()
    {
        
        float delay = RushDentargMatch.GetInstance().CalAiShootInterval();
        StartCoroutine (AiShoot (delay));
    }


    /// <summary>
    /// Places the hit (10 - ring + scale) ring radii from the centre in a random direction, with
    /// scale from 0.1 to 0.9; ring 9 with scale 0.3 lands 1.3 radii out.
    /// </summary>
    protected Vector3 CalOtherHitPos()
    {
        int ring = RushDataManager.CalAiOneShootResult();
        Vector3 centerPos = bridle.GetComponent<BridleManager>().GetBridleCenterPos();
        Vector2 addNormal = Random.insideUnitCircle;
        addNormal = addNormal.normalized * GameConfig.radiusPerRing;
        float scale = Random.Range(1, 10) / 10f;
        centerPos.x = centerPos.x + (10 - ring + scale) * addNormal.x;
        centerPos.y = centerPos.y + (10 - ring + scale) * addNormal.y;
        return centerPos;
    }

    /// <summary>
    /// 预测
    /// </summary>
    /// <returns></returns>
    protected Vector3 CalOtherHitPosA()
    {
        // The ring comes from RushDentargMatch as a float, and only x and y move, so the point
        // stays in the target's plane.
        float ring = RushDentargMatch.GetInstance().CalAiOneShootResult();
        Vector3 centerPos = bridle.GetComponent<BridleManager>().GetBridleCenterPos();
        Vector2 addNormal = Random.insideUnitCircle;
        addNormal = addNormal.normalized * GameConfig.radiusPerRing;
        // The offset is (11 - ring) ring radii in a random direction: ring 10 lands one radius
        // from the centre, ring 8 three radii.
        centerPos.x = centerPos.x + (11 - ring) * addNormal.x;
        centerPos.y = centerPos.y + (11 - ring) * addNormal.y;
        return centerPos;

    }

    /// <summary>
    /// One AI shot after delay; if the clock has stopped by then, nothing fires and the loop ends.
    /// </summary>
    IEnumerator AiShoot(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (isCutDown)
        {
            // The AI slot is 2 - self: with self 1 the AI uses slot 1, with self 2 slot 0, the
            // other slot from IsSelf.
            ShooterManager shooter = senceInitor.GetShooterManager(2 - RushDataManager.GetCurRushData().self);
            // While the AI's arrow is not new, it retries every 0.1 s.
            if (!shooter.isArrowNew)
            {
                StartCoroutine(AiShoot(0.1f));
            }
            else
            {
                // The arrow is aimed along the line from its current position to the chosen hit
                // point, so accuracy depends on otherHitPos and not on physics tuning.
                otherArrow = shooter.arrow;
                otherHitPos = CalOtherHitPosA();
                Vector3 normal = otherHitPos - otherArrow.transform.position;
                normal = normal.normalized;
                isAiShooting = true;
                //获取靶子的中心位置
                Vector3 pos = bridle.GetComponent<BridleManager>().GetBridleCenterPos();
                // Seeds bridleLast with the target's position at launch, so the first follow step
                // moves the arrow only by the target's motion after firing.
                bridleLast.x = pos.x;
                bridleLast.y = pos.y;
                //射箭，给箭加速度。
                Rigidbody rigidBody = shooter.arrow.GetComponent<Rigidbody>();
                // The impulse from CalArrowImplus is applied along the aim direction, making the
                // arrow's speed independent of how far away it starts.
                rigidBody.AddForce(normal * otherArrowImplus, ForceMode.Impulse);
                //设置射出的父节点
                shooter.arrow.transform.SetParent(null);
                shooter.isArrowNew = false;
                // ResetOtherShooter runs after 0.2 s and schedules the next AI shot, closing the
                // loop.
                Invoke("ResetOtherShooter", 0.2f);
                //设置射击后的特效的显示
                shooter.ShowArrowEffect();
                MusicManager.PlaySoundWithEvent(SoundEvent.arrowShot, -1);
            }
        }
    }
    /// <summary>
    /// 重设玩家的参数
    /// </summary>
    protected void ResetOtherShooter()
    {
        // Stops the AI loop once time is up: no reset and no new shot are scheduled.
        if (!isCutDown)
        {
            return;
        }
        ShooterManager shooter = senceInitor.GetShooterManager(2 - RushDataManager.GetCurRushData().self);
        if (bridleManager.movement.GetComponent<TargetMovement>().IsMoveTarget())
        {
            shooter.ResetMoveShootRotation();
        }
        else
        {
            shooter.ResetShootRotation();
        }
        senceInitor.ResetShooter(2 - RushDataManager.GetCurRushData().self);
        GeneralNewShootForOther();
    }
    /// <summary>
    /// 调整箭跟着靶子的位置
    /// </summary>
    private void AdjustOtherArrowFollowBridle()
    {
        // Moves the AI arrow by the change in the target centre's x/y since the last frame; a
        // target that moves 0.2 to the right shifts the arrow 0.2 to the right as well.
        Vector3 pos = bridle.GetComponent<BridleManager>().GetBridleCenterPos();
        float x = pos.x - bridleLast.x;
        float y = pos.y - bridleLast.y;
        Vector3 arrowPos = otherArrow.transform.position;
        arrowPos.x += x;
        arrowPos.y += y;
        otherArrow.transform.position = arrowPos;
        bridleLast.x = pos.x;
        bridleLast.y = pos.y;

    }

    /// <summary>
    /// 检查敌人是否开始射击了
    /// </summary>
    private void CheckOtherShooting()
    {
        // Runs every frame from Update, before the UI-click check, so the AI arrow keeps tracking
        // the target even while the UI has input.
        if (isAiShooting)
        {
            OtherShooting();
        }
    }

    /// <summary>
    /// 敌人射击流程
    /// </summary>
    protected void OtherShooting()
    {
        //总是调整箭的位置
        //靶标是静止的时候也调整token， 设计人员要求靶子动或不动时AI行为不一样
        if(otherArrow == null)
        {
            // The arrow may already be destroyed, so tracking stops instead of touching a missing
            // object.
            isAiShooting = false;
            return;
        }
        // Follow first, then test the out-of-target line, so the check sees the arrow's corrected
        // position.
        AdjustOtherArrowFollowBridle();
        CheckOtherArrowOutBridle();

    }


    /// <summary>
    /// 敌人箭出目标
    /// </summary>
    protected void CheckOtherArrowOutBridle()
    {
        // Unlike the player's check, no outTargetBuffer is added to the line here.
        float arrowZ = otherArrow.transform.position.z;
        if (arrowZ >= outBridleZ)
        {
            // Stops tracking at once, while the arrow object is destroyed after
            // GameConfig.timeDestoyOutArrow.
            isAiShooting = false;
            Destroy(otherArrow, GameConfig.timeDestoyOutArrow);
        }
    }


    /// <summary>
    /// Clears otherArrow after destroying it so OtherShooting's null check sees that it is gone.
    /// </summary>
    private void DestroyCurArrow()
    {
        if(otherArrow != null)
        {
            Destroy(otherArrow);
            otherArrow = null;
        }
    }

    /// <summary>
    /// A target paused by shoot() while waiting for restore is sent back to its restore position
    /// before the camera moves on.
    /// </summary>
    public override void GotoNextRound()
    {
        if(bridleManager.movement.GetComponent<TargetMovement>().isPauseWaitRestore())
        {
            bridleManager.movement.GetComponent<TargetMovement>().MoveBrildeToRestore();
        }
        cameraManager.GotoNextRound();
        
    }


    public override void ResetShootCameraPostion()
    {
        cameraManager.ResetShootCameraPostionForCourseAndRush();
    }


    /// <summary>
    /// The first refresh runs 0.1 s after BeginGame, then every GameConfig.rushRefreshWindTime
    /// until isCutDown is false.
    /// </summary>
    IEnumerator RefreshWind(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (isCutDown)
        {
            // windChangeCount is passed before it is incremented, so the refreshes read 0, 1, 2
            // and so on in turn.
            environmentManager.ResetWindParam(windChangeCount);
            environmentManager.resetWindForce();
            windChangeCount++;
            StartCoroutine(RefreshWind(GameConfig.rushRefreshWindTime));
        }
    }


    protected override void CheckArrowOutBridle()
    {
        float arrowZ = shooterManager.arrow.transform.position.z;
        // The player's arrow counts as a miss only once it passes outBridleZ plus
        // GameConfig.outTargetBuffer.
        if (arrowZ >= outBridleZ + GameConfig.outTargetBuffer)
        {
            isHitBridle = false;
            setShootStatus(ShootStatus.showResult);
            Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
            //该类需要被弓箭手类继承，出标处理不一样
            if (IsSelf(shooterManager.arrow.GetComponent<ArrowObj>().shooterIdx))
            {
                cameraManager.NoticeArrowOver();
                GetGameUi().showPoint(-1);
            }
        }
    }

    protected override void CalArrowImplus(float distBridle)
    {
        base.CalArrowImplus(distBridle);
        // Both distances are 10, so the impulse is distBridle divided by
        // GameConfig.otherArrowFlyTime: a distance of 70 and a flight time of 2 give 35.
        float bridleDis1 = 10f;
        float bridleDis2 = 10f;
        float staticFlyTime = GameConfig.otherArrowFlyTime;
        //箭速 = （实际靶体距离 / 绕90度靶的距离） * 绕90度靶的飞行时间
        otherArrowImplus = bridleDis1 * (distBridle / bridleDis2) / staticFlyTime;
    }
    /// <summary>
    /// self is 1-based and shooter indices are 0-based: self 1 means slot 0 is the player.
    /// </summary>
    public override bool IsSelf(int playerIndex)
    {
        return playerIndex == RushDataManager.GetCurRushData().self - 1;
    }
    public override void SelfHitBridlePorc(int score,int realScore,float distWithCenter = 0f, float precisionScore = 0.0f)
    {
        setShootStatus(ShootStatus.showResult);
        ScoreProc(score, true, precisionScore);
        //射固定环数出动画加速杆
        float minLimit = 8;
        // The threshold is 8 precision points, or 9 on level 1; a precision of 8.5 triggers the
        // speed-up on level 2 but not on level 1.
        if (RushDataManager.curLevel == 1)
        {
            minLimit = 9;
        }
        if (precisionScore >= minLimit)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.speedUp, -1);
            cameraManager.isCameraToBridleMoving = true;
            cameraManager.ResetRoundParam();
            ViewBridleOver();
        }
        else
        {
            cameraManager.NoticeArrowOver();
        }
    }



    /// <summary>
    /// The AI's score is recorded without the evaluator update and without changing status, so the
    /// player's turn goes on undisturbed.
    /// </summary>
    public override void OtherHitBridlePorc(int score, int realScore, float distWithCenter = 0f, float precisionScore = 0.0f)
    {
        isAiShooting = false;
        ScoreProc(score, false, precisionScore);
    }

    private void ScoreProc(int score,bool isSelf,float precisionScore)
    {
        RushDataManager.RecordScore(isSelf, score);
        RushUiManager rushUi = (RushUiManager)GetGameUi();
        rushUi.RecordScore(isSelf);
        rushUi.showPoint(score);
        // Only the player's hits feed the evaluator, together with the current wind force, target
        // distance and move cycle.
        if(isSelf)
        {
            //重新计算调整靶子的各项参数
            RushData data = RushDataManager.GetCurRushData();
            float distBridle = data.distBridle;
            float cycleTime = data.bridleMoveCycle;
            RushDentargMatch.GetInstance().RecordEvaluate(precisionScore, environmentManager.windForce, distBridle, cycleTime);
        }
    }


    /// <summary>
    /// Maps self and AI onto shooter slots: self - 1 for the player and 2 - self for the AI.
    /// </summary>
    public override ShooterManager GetShooterManager(bool isSelf)
    {
        if(isSelf)
        {
            return senceInitor.GetShooterManager(RushDataManager.GetCurRushData().self - 1);
        }
        else
        {
            return senceInitor.GetShooterManager(2 - RushDataManager.GetCurRushData().self);
        }
    }

    /// <summary>
    /// The player's effect is hidden with a delay; the AI's effect is hidden for the given arrow.
    /// </summary>
    public override void HideArrowEffect(bool isSelf, GameObject arrow = null)
    {
        if(isSelf)
        {
            GetShooterManager(isSelf).HideArrowEffectDlay();
        }
        else
        {
            GetShooterManager(isSelf).HideArrowEffect(arrow);
        }
    }

    private void GameCutDown()
    {
        if (!isCutDown)
        {
            return;
        }
        else
        {
            RushDataManager.rushLastTime += Time.deltaTime;
            // Time accumulates in RushDataManager.rushLastTime, which InitRushData resets to 0 at
            // the start of each match.
            if (RushDataManager.rushLastTime >= GameConfig.rushTotalTime)
            {
                isCutDown = false;
                status = ShootStatus.finish;
            }
        }
    }

    /// <summary>
    /// A collision shows the result without any score being recorded.
    /// </summary>
    public override void SelfHitCollision()
    {
        setShootStatus(ShootStatus.showResult);
    }

    /// <summary>
    /// isSelf is not read; the answer depends only on whether the player is in shootForecast or
    /// shooting.
    /// </summary>
    public override bool IsShootingAndOutTarget(bool isSelf = true)
    {
        if((getShootStatus() == ShootStatus.shooting)|| (getShootStatus() == ShootStatus.shootForecast))
        {
            return true;
        }
        return false;
    }
}
