/*
 * Runs a single-player archery training round, from scene setup through each shot to the
 * end-of-level result. Awake builds the scene, the UI and the managers in a fixed order. Start
 * resets the current target and begins preloading the finish scene, which stays held back until
 * the status becomes gameOver. Each frame Update hands control to gameStateMachine, except while a
 * UI click is being handled. A shot goes from aimBeforeShoot to shoot, which computes the arrow
 * velocity, predicts the ring, picks a perfect, hit or miss result and applies the force. The
 * protected status field is shared by nearly every method and decides which step runs next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class GameControl : MonoBehaviour
{
    public GameObject bridle;
    public GameObject cameraController;
    public GameSenceInitor senceInitor;
    public ShooterManager shooterManager;
    protected float outRangeImpulse=15;
    /// <summary>
    /// Overwritten by CalArrowImplus whenever a target is reset, so the inspector value only lasts
    /// until the first reset.
    /// </summary>
    public float arrowImplus = 10;
    public float timeBtwRound = 1.5f;       // 比赛两轮之间的间隔
    public float timeWhenMoveCnt;       // 到弓箭靶中心点的移动时间
    public ShootResult shootResult = ShootResult.outBridle;
    public float timeWhenshowResult = 1f;   //显示结果最短显示时间
    /// <summary>
    /// Shared by nearly every method here; UpdateProc dispatches on it and most steps end by
    /// assigning the next value.
    /// </summary>
    protected ShootStatus status = ShootStatus.idle;    //当前状态
    /// <summary>
    /// Written by saveBefStatus and read back by resumeStatus, so a pause can return to whatever
    /// step was running.
    /// </summary>
    protected ShootStatus statusBefPause = ShootStatus.idle;
    public AnimationCurve curve;
    /// <summary>
    /// Start of the slow-motion curve; TimeScaleChange measures its progress from this time.
    /// </summary>
    public float startTime;
    public GameObject gameInfo;
    public Vector3 offsetArrowAndSight;
    public float addTimeArrowAndSight;
    public Vector3 curOffsetArrowAndSight;
    public bool isBowInRange;
    public float preRings = 0;
    /// <summary>
    /// World z beyond which a flying arrow counts as having missed; it is the target's z plus one
    /// arrow length, set by ResetCurBridle and ResetCurBridleCourse.
    /// </summary>
    protected float outBridleZ;
    public AIManager aiManager;

    public GameUiManger gameUiManager;
    public CameraManager cameraManager;
    public BridleManager bridleManager;
    public EnvironmentManager environmentManager;
    protected AimTimeManager aimTimeManager;
    public ArrowCountManager arrowCountManager;
    /// <summary>
    /// Cleared by ShootParamPrepare at every shot.
    /// </summary>
    protected bool isPreCalRings=false;
    /// <summary>
    /// Set the first time the extra-arrow offer is shown, so JudegeFinishOrGoNextRound offers it at
    /// most once per game.
    /// </summary>
    protected bool isAddShootTime;
    /// <summary>
    /// Seconds accumulated by WaitAiGameOver since ChallengeModeFinish reset it to zero.
    /// </summary>
    protected float waitTimeForAi;
    public bool isEnterBridle;
    public float aimTime;
    public bool isTimeCritical;
    public bool isHitBridle;
    public float shootForestLastTime;
    protected AsyncOperation async;
    /// <summary>
    /// Guards GoToFinishUi so the finish scene is requested only once.
    /// </summary>
    protected bool isDoAsync = false;
    public Vector3 arrowHitTargetPositon;
    public GameStateMachine gameStateMachine;

    public float cutDownTime;

    void Awake()
    {
        AwakeProc();

    }

    /// <summary>
    /// init must run first, because it assigns shooterManager (through InitSence) and cameraManager
    /// (through InitGameObjAndParam), and the calls below use both.
    /// </summary>
    protected virtual void AwakeProc()
    {
        init();
        status = ShootStatus.idle;
        shootResult = ShootResult.outBridle;
        isPreCalRings = false;
        isBowInRange = true;
        isDoAsync = false;
        shooterManager.Init(0, true);
        cameraManager.Init();
        if (GameConfig.aimViewMode == ViewMode.jointView)
        {
            cameraManager.ResetShootCameraStartRatation(true);
        }
    }

    // Use this for initialization
    void Start()
    {
        StartProc();
    }

    // Update is called once per frame
    void Update()
    {
        // While the UI is consuming a click, the state machine is not advanced, so a UI tap cannot
        // also count as a shot press.
        if (gameUiManager.isGameUiClick)
        {
            return;
        }

        gameStateMachine.StateUpdate();
    }

    virtual protected void ReadConfData()
    {
        timeBtwRound = GameConfig.timeBtwRound;
        timeWhenMoveCnt = GameConfig.timeWhenMoveCnt;
        timeWhenshowResult = GameConfig.timeWhenshowResult;
    }

    /// <summary>
    /// The order matters: config values first, then senceInitor, which InitSence needs, then the
    /// UI, which InitGameObjAndParam searches, and environmentManager is only woken after it has
    /// been assigned.
    /// </summary>
    virtual protected void init()
    {
        ReadConfData();
        senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        InitSence();
        InitGameUi();
        InitGameObjAndParam();
        senceInitor.CreateBridle();
        environmentManager.AwakeProc();
    }

    public virtual void InitGameUi()
    {
        string gameUiPrefab = "prefeb/game/core/TrainUiController";
        gameUiManager = ResourceManager.CreateGameObjFullPath(gameUiPrefab).GetComponent<GameUiManger>();
    }

    virtual protected void InitGameObjAndParam()
    {
        // The UI prefab must contain GameInfo, and under it EnvmController and GameUiShow;
        // GameUiShow has to carry both AimTimeManager and ArrowCountManager, otherwise the lookups
        // below fail.
        senceInitor.gameInfo = GetGameUi().transform.Find("GameInfo").gameObject;
        cameraManager = GameObject.Find("CameraController").GetComponent<CameraManager>();
        environmentManager = senceInitor.gameInfo.transform.Find("EnvmController").GetComponent<EnvironmentManager>();
        aimTimeManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<AimTimeManager>();
        arrowCountManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<ArrowCountManager>();
    }

    protected void InitShooter()
    {
        // Only direct children named exactly "ShootPlayer" are added, in child order.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (this.transform.GetChild(i).gameObject.name == "ShootPlayer")
            {
                senceInitor.shooters.Add(this.transform.GetChild(i).gameObject);
            }
        }
    }

    virtual protected void InitSence()
    {
        InitShooter();
        senceInitor.gameController = this.transform.gameObject;
        // Takes the first entry of senceInitor.shooters, so at least one ShootPlayer child is
        // required.
        shooterManager = senceInitor.shooters[0].GetComponent<ShooterManager>();   //目前之考虑单人模式
    }

    //根据距离计算要给箭施加的冲量大小
    virtual protected void CalArrowImplus(float distBridle)
    {
        // Sets arrowImplus to the speed that covers distBridle in a flight time that grows with
        // distance and shrinks with bow strength. Example: arrowFlyTime 0.5,
        // arrowFlyAddTimeWithDist 0.1, distance 30 and strength 0 give 0.5 + 2 × 0.1 = 0.7 s and
        // 30 / 0.7 ≈ 42.9; strength 1 halves the time to 0.35 s and gives ≈ 85.7.
        EquipData bowEquipData = EquipDataManager.GetCurEquipData(EquipType.bow);
        //重量：小于0，就按0处理；
        float strength = EquipDataManager.GetEquipPropData(bowEquipData, PropType.strength, 0);
        
        // A negative strength would lengthen the flight time, so it is treated as 0.
        if (strength < 0) {
            strength = 0;
        }

        float minDist = 10;
        float addLastTimePerMeter = GameConfig.arrowFlyAddTimeWithDist;
        float timeHalfSecond = GameConfig.arrowFlyTime;      //前十米的飞行时间
        // The extra time is added per 10 m beyond the first 10 m; distances under 10 m reduce it
        // instead.
        float lastTime = timeHalfSecond + (distBridle - minDist) / 10 * addLastTimePerMeter;
        lastTime /=(1+strength);
        // The 0.2 s floor caps the speed at strong bows or short distances.
        lastTime = lastTime < 0.2f ? 0.2f:lastTime;
        float forwardImpalse = minDist;
        // Reduces to distBridle / lastTime, because forwardImpalse equals minDist.
        arrowImplus = forwardImpalse * (distBridle / minDist) / lastTime;
    }

    virtual protected void ResetCurBridle()
    {
        // Pulls the current target from senceInitor and recomputes impulse, the distance label and
        // the miss line for it; it must run again whenever the target changes.
        bridle = senceInitor.GetCurBridle();
        bridleManager = bridle.GetComponent<BridleManager>();
        CalArrowImplus(GetBridleDesignDistance());
        GetGameUi().ResetDistanceShow(GetBridleDesignDistance());
        outBridleZ = bridle.transform.position.z;
        // Adds the arrow's length along z (collider height × z scale), e.g. target at z 50 with
        // height 1 and scale 0.8 gives 50.8.
        outBridleZ += shooterManager.arrow.GetComponent<CapsuleCollider>().height * shooterManager.arrow.transform.localScale.z;
    }

    virtual public float GetBridleDesignDistance()
    { 
        // Example: distBridle 20, bridleDistAdd 5 and bridleIndex 2 give 30.
        GameLevData gameLevData = GameDataManager.GetGameLevData();
        return gameLevData.distBridle + gameLevData.bridleDistAdd*senceInitor.bridleIndex;
    }

    virtual protected void ResetCurBridleCourse()
    {
        // Same as ResetCurBridle, but the speed is always computed for a fixed 10 m and the
        // distance label is left unchanged.
        bridle = senceInitor.GetCurBridle();
        bridleManager = bridle.GetComponent<BridleManager>();
        float distBridle = 10f;
        CalArrowImplus(distBridle);
        outBridleZ = bridle.transform.position.z;
        outBridleZ += shooterManager.arrow.GetComponent<CapsuleCollider>().height * shooterManager.arrow.transform.localScale.z;
    }

    //状态机的转换协程
    virtual protected void SetGameStatuSProcs()
    {
    }

    virtual protected void GotoNexProc()
    { }

    private void CheckBowInRange()
    {
        // isBowInRange becomes true only when the bow's strength property is at least the target's
        // distBridle.
        EquipData bowEquipData = EquipDataManager.GetCurEquipData(EquipType.bow);
        //重量：小于0，就按0处理；
        float strength = EquipDataManager.GetEquipPropData(bowEquipData, PropType.strength, 0);

        if (strength >= bridleManager.distBridle)
        {
            isBowInRange = true;
        }
        else
        {
            isBowInRange = false;
        }
    }

    virtual protected void StartProc()
    {
        // The target has to be set first, because bridleManager, arrowImplus and outBridleZ all
        // come from it.
        ResetCurBridle();
        GameDataManager.isTrainNewPass = false;
        gameUiManager.BeginGame();
        status = ShootStatus.showSence;
        // Starts preloading the train-select scene now; GoToFinishUi activates it only once the
        // status reaches gameOver.
        StartCoroutine(GoToFinishUi("cvsTrainSelect"));
        //Umeng 关卡统计
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Start, GameDataManager.GetGameLevData().umengID, string.Empty, 0, 0);
    }

    //游戏状态自动转换
    virtual protected void UpdateProc()
    {
        // Runs exactly one status handler per frame, chosen by status; statuses with no branch do
        // nothing here.
        if (gameUiManager.isGameUiClick)
        {
            return;
        }
        //等待射击倒计时
        if (status == ShootStatus.idle)
        {
            //  PC/Android
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
            {
                beginShoot();
            }
        }
        else if (status == ShootStatus.showSence)
        {
            ShowPlayerTurn();
        }
        //准备拉弓
        else if (status == ShootStatus.nextDrawPrepare)
        {
            DrawPrepare();
        }
        //当拉弓状态时
        else if (status == ShootStatus.drawArrow)
        {
            shooterManager.DrawArrow();
        }
        //射击前瞄准时
        else if (status == ShootStatus.aiming)
        {
            aimBeforeShoot();
        }
        else if(status == ShootStatus.shootForecast){
            
            ShootForecast();
        }
        else if (status == ShootStatus.shooting)
        {
            ShootingProc();
        }
        else if (status == ShootStatus.showResult)
        {
            ShowResultProc();
        }
        else if (status == ShootStatus.waitContinue)
        {
            WaitForContinue();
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

    public virtual void beginShoot()
    {
        status = ShootStatus.drawArrow;
    }

    public void CheckTargetLife()
    {
        if (senceInitor.CheckOverBridleLife())//超过靶子生命周期
        {
            ResetCurBridle();
            OtherColliderManager.ResetBridleManager();
        }
    }

    public virtual void DrawPrepare()
    {
        // Resets everything the previous shot changed: camera flags, hit flag and sight offset
        // timing. Wind is rerolled, the pause button is shown again and the target's movement
        // resumes before drawing begins.
        cameraManager.ResetShootCamera();         //让镜头看向射手
        cameraManager.isCameraBackStart = false;
        cameraManager.isCameraGoAhead = false;
        isHitBridle = false;
        addTimeArrowAndSight = 0;

        //风向和风力是随机发生的。
        environmentManager.resetWindForce();
        GameObject pauseBtn = GetGameUi().btnPauseGame.gameObject;
        pauseBtn.SetActive(true);
        isEnterBridle = false;
        bridleManager.movement.GetComponent<TargetMovement>().ResumeMove();
        status = ShootStatus.drawArrow;        ///　启动协程步骤２:修改状态为拉弓状态
    }

    public ShootStatus getShootStatus()
    {
        return status;
    }

    public void setShootStatus(ShootStatus curStatus)
    {
        status = curStatus;
    }

    public void saveBefStatus()
    {
        statusBefPause = status;
    }

    public void resumeStatus()
    {
        status = statusBefPause;
    }

    // 射击前瞄准时
    virtual public void aimBeforeShoot()
    {
        // The aim timer starts on the first aiming frame, and its duration drives the automatic
        // shot below.
        if (!aimTimeManager.isTiming)
        {
            aimTimeManager.isTiming = true;
        }

        // Releasing the press fires at once; the return keeps the time-out check below from firing
        // a second shot in the same frame.
        if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
        {
            shoot();
            return;
        }

        // If the player holds too long, the shot fires when duration reaches
        // GameConfig.maxAimTime.
        if (aimTimeManager.duration >= GameConfig.maxAimTime)
        {
            shoot();
        }

    }

    virtual public void shoot()
    {
        // ShootParamPrepare must come first: it pauses the target so the prediction below aims at
        // a still target, and it decrements the arrow count that the last-arrow rules read.
        ShootParamPrepare();
		MusicManager.PlaySound("sound/ArrowShoot");
        // The arrow's facing is recorded before any force is applied.
        shooterManager.arrow.GetComponent<ArrowObj>().RecordEulerAngle(shooterManager.arrow.transform.forward);
        // Sets shootResult and the next status, which PlayArrowShotingSoundDelay later reads to
        // choose the sound.
        AddVelocityAndCalResultEvaluate();
        // Unparented after the force is applied, so the arrow flies in world space instead of
        // following the shooter.
        shooterManager.arrow.transform.SetParent(null);
        GetGameUi().RefreshArrowCountUi();
        HideBowAndShooter();

        // Invoked by method name; renaming ResetBowAndShooter would silently stop the bow and arm
        // from reappearing 0.12 s later.
        Invoke("ResetBowAndShooter", 0.12f);
        StartCoroutine(shooterManager.ShowArrowEffectDelay(0f));
        cameraManager.ResetViewField();
        StartCoroutine(PlayArrowShotingSoundDelay(0));
    }

    protected void  AddVelocityAndCalResultEvaluate()
    {
        // Builds the full launch velocity: forward speed, plus a sideways term that carries the
        // arrow from its position to the sight over the flight time, plus wind. It predicts the
        // result from that velocity before any perfect-shot scaling, then applies it as a velocity
        // change that ignores mass.
        Rigidbody rb = shooterManager.arrow.GetComponent<Rigidbody>();
        Vector3 shootForcePower = CalShootVelocityToArrow(rb);
        // The camera derives timeShooting from the forward speed, and the sideways terms below are
        // divided by that time.
        cameraManager.CalShootingTime(shootForcePower);

        Vector3 extraForcePower = CalExtralVelocityToArrow(rb, cameraManager.timeShooting);
        var allVelocity = shootForcePower + extraForcePower;
        CalResultEvaluate(allVelocity);
        allVelocity = AdjustPerfVelocity(allVelocity);
        rb.AddForce(allVelocity, ForceMode.VelocityChange);
    }

    virtual protected void ShootParamPrepare()
    {
        bridleManager.movement.GetComponent<TargetMovement>().PauseMove();
        shootForestLastTime = 0;
        isPreCalRings = false;
        shooterManager.isArrowNew = false;
        // Because the count drops here, every later check of arrowCount <= 0 during this shot
        // means the arrow in flight is the last one.
        arrowCountManager.arrowCount--;
        aimTimeManager.isTiming = false;
    }

    /// <summary>
    /// Unlike AddVelocityAndCalResultEvaluate, it pushes both velocity parts onto the rigidbody
    /// immediately and does no prediction or perfect scaling.
    /// </summary>
    protected Vector3 CalAndArrowAddVelocity()
    {
        Rigidbody rb = shooterManager.arrow.GetComponent<Rigidbody>();
        Vector3 shootForcePower = AddShootVelocityToArrow(rb);
        cameraManager.CalShootingTime(shootForcePower);

        Vector3 extraForcePower = AddExtralVelocityToArrow(rb);
        return shootForcePower + extraForcePower;
    }

    protected Vector3 AddShootVelocityToArrow(Rigidbody rb)
    {
        Vector3 force = shooterManager.transform.forward * arrowImplus;
        rb.AddForce(force, ForceMode.VelocityChange);
        return force;
    }

    protected Vector3 CalShootVelocityToArrow(Rigidbody rb)
    {
        return shooterManager.transform.forward * arrowImplus;
    }

    protected Vector3 AddExtralVelocityToArrow(Rigidbody rb)
    {
        // Only the x and y gap to the sight is used; z is zeroed so the forward speed is not
        // changed.
        offsetArrowAndSight = shooterManager.sight.transform.position - shooterManager.arrow.transform.position;
        offsetArrowAndSight.z = 0;
        Vector3 sightRelative = offsetArrowAndSight / cameraManager.timeShooting;      //瞄准
        Vector3 windRelate = environmentManager.AddWindOffset(shooterManager.arrow, GetBridleDesignDistance()) / cameraManager.timeShooting;
        Vector3 force = windRelate + sightRelative;
        rb.AddForce(force, ForceMode.VelocityChange);
        return force;
    }

    protected Vector3 CalExtralVelocityToArrow(Rigidbody rb, float timeFly)
    {
        offsetArrowAndSight = shooterManager.sight.transform.position - shooterManager.arrow.transform.position;
        offsetArrowAndSight.z = 0;
        // Dividing the gap by the flight time gives the sideways speed that closes it during
        // flight, e.g. 0.6 m over 0.6 s gives 1 m/s.
        Vector3 sightRelative = offsetArrowAndSight / timeFly;      //瞄准
        Vector3 windRelate = environmentManager.AddWindOffset(shooterManager.arrow, GetBridleDesignDistance()) / timeFly;
        return windRelate + sightRelative;
    }

    protected virtual void CalResultEvaluate(Vector3 velocityShoot = default(Vector3))
    { 
        // Example: if GameConfig.minBullEye were 9, a prediction of 9.4 is perfect and goes
        // straight to shooting; 3.2 is a hit and 0 a miss, and both of those pass through
        // shootForecast first.
        preRings = PreCalRingsWithOutRay(velocityShoot);
        if (IsShootWithSlowCamera(preRings))
        {
            shootResult = ShootResult.perfecet;
            status = ShootStatus.shooting;
        }
        else
        {
            if (preRings <= 0)
            {
                shootResult = ShootResult.outBridle;
            }
            else
            {
                shootResult = ShootResult.hitBridle;
            }
            status = ShootStatus.shootForecast;
        }
    }

    protected virtual Vector3 AdjustPerfVelocity(Vector3 arrowVelocity)
    {
        // For a perfect shot the camera sets a new flight time, and the velocity is scaled by old
        // time / new time so the arrow still lands on the predicted point. Example: 0.6 s
        // stretched to 1.2 s gives factor 0.5, half the speed over twice the time. The camera
        // speeds are computed only after the time is final.
        if (shootResult == ShootResult.perfecet)
        {
            //1 判断是否贴近度高，相机是否调慢
            //2 这事同时箭的速度减慢，速度都那么多倍
            float timeOld = cameraManager.timeShooting;
            cameraManager.SetShootingTimeWhenPerfect();
            float factor = timeOld / cameraManager.timeShooting;
            Vector3 perfectAddSpeed = arrowVelocity * factor;
            cameraManager.CalCameraToBridlePerfSpeed();
            return perfectAddSpeed;

        }
        else
        {
            cameraManager.CalCameraToBridleSpeed();
            return arrowVelocity;
        }
    }

    //与之类似的是AdjustPerfVelocity，不过是调整预判断效果的结果
    virtual protected void ShootResultEvaluate(Vector3 velocityShoot = default(Vector3))
    {
        // Classifies like CalResultEvaluate but also sets the camera-to-target speed here, and
        // does not rescale any velocity.
        preRings = PreCalRingsWithOutRay(velocityShoot);

        if (IsShootWithSlowCamera(preRings))
        {
            shootResult = ShootResult.perfecet;
            cameraManager.CalCameraToBridlePerfSpeed();
            status = ShootStatus.shooting;
        }
        else
        {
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
    }

    protected void ShootProcDelay()
    {
    }

    //游戏中看向某点
    public void LookatPoint(GameObject srcObj, Vector3 targetPoint, float maxDegressDetal = 10f)
    {
        // Turns srcObj toward targetPoint by at most maxDegressDetal degrees per second, scaled by
        // Time.deltaTime so the turn rate does not depend on frame rate.
        Vector3 oldCamPos = srcObj.transform.position;
        Quaternion oldCameraRotation = srcObj.transform.rotation;
        var lookatPosition = (targetPoint - oldCamPos).normalized;

        //旋转角度(四元数)
        Quaternion lookatRotation = Quaternion.LookRotation(lookatPosition);
        srcObj.transform.rotation = Quaternion.RotateTowards(oldCameraRotation, lookatRotation, maxDegressDetal * Time.deltaTime);
    }

    //英雄射出箭之前：不能放慢直射的镜头
    virtual public void ShootForecast(){
        // Counts time in the forecast phase and switches to shooting once
        // GameConfig.shootForestTime is reached; the camera forecast step still runs on that
        // switching frame.
        shootForestLastTime += Time.deltaTime;
        if (shootForestLastTime >= GameConfig.shootForestTime)
        {
            shootForestLastTime = GameConfig.shootForestTime;
            status = ShootStatus.shooting;
        }
        cameraManager.CamerShootForestProc();
    }

    protected System.Collections.IEnumerator PlayArrowShotingSoundDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayArrowShootSound();
    }

    protected float PreCalRingsWithOutRay(Vector3 velocityShoot = default(Vector3))
    {
        // 获取箭预计落点的位置
        float predictionMag = Getppredictionmagnitude(velocityShoot);

        //计算环位并保存预计落点的记录环位的碰撞体大小
        return bridleManager.CalPrecisionScore(predictionMag);
    }

    virtual protected float Getppredictionmagnitude(Vector3 velocityShoot = default(Vector3))
    {
        // Straight-line prediction with no gravity: position + velocity × flight time. Example:
        // arrow at (0, 1.5, 0) with velocity (0.5, 0, 50) and time 0.6 reaches (0.3, 1.5, 30);
        // against a target at (0, 1.5, 30) that is 0.3.
        Vector3 lastPredictionPosition = new Vector3(0, 0, 0);
        // 箭飞行到靶子的时间
        float flyTime = GetShootTime();
        lastPredictionPosition = shooterManager.arrow.transform.position + velocityShoot * flyTime;
        arrowHitTargetPositon = lastPredictionPosition;
        Vector3 bridlePosition = new Vector3(0, 0, 0);
        bridlePosition = bridle.transform.position;
        // 计算箭预计落点和靶子原点的误差
        Vector3 subPosition = lastPredictionPosition - bridlePosition;
        // Only the distance in the target's x-y plane counts, so a gap along the flight axis does
        // not lower the score.
        subPosition.z = 0;
        return subPosition.magnitude;
    }

    //检测箭是否出界(只在射击环节才检测)
    virtual protected void CheckArrowOutBridle()
    {
        float arrowZpos = shooterManager.arrow.transform.position.z;
        // Ends the shot as a miss once the arrow passes the miss line plus
        // GameConfig.outTargetBuffer. Switching to showResult stops UpdateProc from calling
        // ShootingProc again for this arrow.
        if (arrowZpos >= outBridleZ +GameConfig.outTargetBuffer)
        {
            GameLevTargetManager.CheckChangeTargetRecOutObj();
            isHitBridle = false;
            setShootStatus(ShootStatus.showResult);
            bridleManager.movement.GetComponent<TargetMovement>().PauseMove();
            Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
            cameraManager.NoticeArrowOver();
            // -1 is the point value passed to the UI for an arrow that left the target area.
            GetGameUi().showPoint(-1);
        }
    }

    public System.Collections.IEnumerator ChangeStateDelay(float delay, ShootStatus status)
    {
        yield return new WaitForSeconds(delay);
        // The status parameter shadows the field, so this writes the passed value into the field
        // through setShootStatus.
        setShootStatus(status);
    }

    protected void TimeScaleChange()
    {
        // Curve progress runs from 0 to 1 over twice the flight time; e.g. timeShooting 0.6 gives
        // 1 / 1.2, so 0.6 s after startTime the curve is read at 0.5.
        float invTimeFly = (1f / (cameraManager.timeShooting * 2));
        //慢动作期间：按箭飞行时间的两倍来归一化曲线进度
        Time.timeScale = curve.Evaluate((Time.time - startTime) * invTimeFly);//（0，1）代表一个完整的慢动作-》正常耗时过程
        // fixedDeltaTime is scaled by the same curve value so the number of physics steps per
        // slowed second stays the same.
        Time.fixedDeltaTime = GameDataManager.fixedDeltaTime* curve.Evaluate((Time.time - startTime)* invTimeFly);
    }

    public virtual void FinishGame()
    {
        // PassTargetModeFinish sets status to Sucess or Fail, so it must run before the win or
        // lose event below is chosen.
        MusicManager.PlaySoundWithEvent(SoundEvent.finish);
        EquipDataManager.CheckIsTryUnlock();
        PassTargetModeFinish();
        if (status == ShootStatus.Sucess)
        {
            UmengTrack.Track(UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Win, GameDataManager.GetGameLevData().umengID, string.Empty, 0, 0);
        }
        else
        {
            UmengTrack.Track(UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Lose, GameDataManager.GetGameLevData().umengID, string.Empty, 0, 0);
        }
        DailyDataManager.AddCompPercetCount(TaskType.completeTraining, 1);
        // A score event is recorded on every fifth training level (5, 10, 15, and so on).
        if (GameDataManager.curTrainLevel % 5 == 0)
        {
            string recordStr = "training_" + GameDataManager.curTrainLevel;
            UmengTrack.Track(UmengTrack.TRACK_ID.gameScore, 0, recordStr,RingsManager.totalScore.ToString(), 0, 0);
        }
    }

    public float GetShootTime()
    {
        return cameraManager.timeShooting;
    }

    void ChallengeModeFinish()
    {
        status = ShootStatus.Sucess;
        ChallengeDataManager.surplusArrowCount = arrowCountManager.arrowCount;
        ChallengeDataManager.curRings = RingsManager.totalScore;
        // The challenge ends when no arrows remain or the last round index is reached; e.g. with 3
        // rounds, index 2 ends it. Otherwise the index advances and the finish UI is shown.
        if (ChallengeDataManager.surplusArrowCount <= 0 || ChallengeDataManager.curIndex >= ChallengeDataManager.GetRoundDataCount() - 1)
        {
            int gold = ChallengeDataManager.BalanceReward();
            GameDataManager.ChangeGold(gold);//挑战模式奖励多少
            ChallengeDataManager.CheckBreakRecord();
            if (GameConfig.isUseSDK)
            {
                GameSDKManager.s_instance.googleUploadLB(RingsManager.totalScore,0);
            }
            // Lets the AI finish its game; WaitAiGameOver then polls for the result with
            // waitTimeForAi counting from zero.
            aiManager.ContinueAiPlay();
            status = ShootStatus.waitAiGame;
            waitTimeForAi = 0;
            gameUiManager.ShowWaitAiPal();
        }
        else 
        {
            ChallengeDataManager.curIndex++;
            ShowFinishUI(false);
        }
    }

    protected void ShowFinishUI(bool isFinish = true)
    {
        GetGameUi().FinishPassTargetGame();
    }

    private void PassTrainLev()
    {
        // The next level is unlocked, and strength raised by 1, only when the current level is the
        // highest unlocked one; e.g. unlocked 4 while playing 4 gives 5, while replaying 3 changes
        // nothing.
        int curRecLev = GameDataManager.GetUnlockTrainLev();
        if (GameDataManager.curTrainLevel >= curRecLev)
        {
            curRecLev++;
            GameDataManager.ChangeStrenth(1);
            GameDataManager.SetUnlockTrainLev(curRecLev);
            GameDataManager.SetNewTrainingFlag(true);
        }
        int preStar = GameDataManager.GetTrainStar(GameDataManager.curTrainLevel);
        // A first pass is marked by the level having no stars yet; AwardForThisLev doubles the
        // experience for it.
        if (preStar == 0)
        {
            GameDataManager.isTrainNewPass = true;
        }
        else
        {
            GameDataManager.isTrainNewPass = false;
        }
        int starAvailable = GameLevTargetManager.GetFinishStar(true);
        GameLevTargetManager.starCount = starAvailable;
        GameLevTargetManager.BalanceAwardWhenFinish(true);
        // Stars are only ever raised, so a weaker replay keeps the earlier best.
        if (starAvailable > preStar)
        {
            GameDataManager.SetTrainStar(GameDataManager.curTrainLevel, starAvailable);
        }
        GameDataManager.SetTrainHisRcd(GameDataManager.curTrainLevel, RingsManager.totalScore);
    }

    private void UnPassThisLev()
    {
        GameLevTargetManager.BalanceAwardWhenFinish(false);
        status = ShootStatus.Fail;
        GameLevTargetManager.result = false;
    }

    protected virtual void PassThisLev()
    {
        status = ShootStatus.Sucess;
        PassTrainLev();
        GameLevTargetManager.result = true;
    }

    protected virtual void AwardForThisLev()
    {
        // Runs on both pass and fail. isTrainNewPass is cleared at StartProc and set only by
        // PassTrainLev, so a failed level always gets the single rate.
        int passLevAwardGold = GameLevTargetManager.award;
        GameDataManager.ChangeGold(passLevAwardGold);
        if (GameDataManager.isTrainNewPass)
        {
            // Example: expTrain 10 and a skill factor of 1.25 give floor(25) = 25 on a first pass
            // and floor(12.5) = 12 otherwise.
            GameDataManager.ChangeExp(Mathf.FloorToInt(GameConfig.expTrain * 2 * EquipDataManager.GetPropAdd(PropType.skill)));
        }
        else
        {
            GameDataManager.ChangeExp(Mathf.FloorToInt(GameConfig.expTrain * EquipDataManager.GetPropAdd(PropType.skill)));
        }
        UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, (int)BonusType.single, string.Empty, string.Empty, passLevAwardGold, 0);
    }

    protected virtual void OverGameDelay()
    {
        // Both branches are the same; PassTargetShow is called here to show any targets newly met
        // at the finish.
        if (PassTargetShow(true))
        {
            StartCoroutine(OverTrainGameDelay());
        }
        else
        {
            StartCoroutine(OverTrainGameDelay());
        }
    }

    protected void PassTargetModeFinish()
    {
        if (GameLevTargetManager.IsPassThisLev(true))
        {
            PassThisLev();
        }
        else
        {
            UnPassThisLev();
        }
        AwardForThisLev();
        OverGameDelay();
    }

    public bool PassTargetShow(bool isFinish)
    {
        bool isPassedSomeObj = false;
        int count = 0;
        // Each target that is not yet marked passed and is now met gets shown in the next UI slot
        // (0, 1, …) and marked passed, so each target is announced only once.
        for (int i = 0; i < GameLevTargetManager.GetTargetCount(); i++)
        {
            if (GameLevTargetManager.IsPassed(i) == false && GameLevTargetManager.IsPassTarget(i, isFinish))
            {
                GetGameUi().ShowPassTarget(i, count);
                count++;
                GameLevTargetManager.SetPassed(i, true);
                isPassedSomeObj = true;
            }
        }
        return isPassedSomeObj;
    }

    IEnumerator OverTrainGameDelay(bool isFinish=true)
    {
        // After a 2 s wait, OverTrainGame sets gameOver, which is the signal GoToFinishUi waits
        // for before activating the preloaded scene.
        GetGameUi().ShowFinishTrainProc();
        UIBaseManager.PushUiName("cvsTrainFinish", false);

        yield return new WaitForSeconds(2);
        GameSDKManager.s_instance.HideBanner();
        OverTrainGame();
    }

    protected IEnumerator ShowFinishUIDelay(bool isFinish=true)
    {
        UIBaseManager.PushUiName("cvsMissionSelect",false);
        yield return new WaitForSeconds(1.5f);
        ShowFinishUI(true);
    }

    void OverTrainGame()
    {
        MusicManager.StopMusic();
        MusicManager.PlayMusic(0);
        status = ShootStatus.gameOver;
    }

    void WaitAiGameOver()
    {
        // Success is declared only when the AI game is over and at least 2 s have passed since
        // waitTimeForAi was reset; until then the waiting UI keeps refreshing.
        waitTimeForAi += Time.deltaTime;
        float maxWaitAiTime = 2f;
        if (AIChallegeDataManager.isGameOver)
        {
            if(waitTimeForAi>=maxWaitAiTime)
                { 
                    gameUiManager.WaitingForAiEnd();
                    status = ShootStatus.Sucess;
                    ChallengeDataManager.rank = aiManager.CalRank(RingsManager.totalScore);
                    gameUiManager.NoticeWaitAiOk();
                }
                else
                {
                    gameUiManager.WaitingForAi();
                }
        }
        else
        {
            gameUiManager.WaitingForAi();
        }
    }


    /// <summary>
    /// 射中靶子后，慢动作开始
    /// </summary>
    virtual public void ShootingProc()
    {
        // Slow motion is applied only while the camera follows the arrow, and only for a perfect
        // shot or a last arrow that hits.
        CheckArrowOutBridle();
        if (cameraManager.isFollowArrow)
        {
            if (shootResult == ShootResult.perfecet)
            {
                TimeScaleChange();
            }
            else  if (arrowCountManager.arrowCount <=0 && shootResult == ShootResult.hitBridle)
            {
                TimeScaleChange();
            }
        }

    }

    virtual public void OtherShootingProc()
    {
        CheckArrowOutBridle();
    }

    public void ShowResultProc()//对应非完美射击的贴近目标后的0.5秒后等待时间（既GameConfig.timeWhenshowResult的时长）戛然而止的状况。
    {
        // Puts time back to normal after any slow motion; the comparisons avoid rewriting values
        // that are already correct.
        if (Time.timeScale != 1.0f)
        {
            Time.timeScale = 1.0f;
        }
        if (Time.fixedDeltaTime != GameDataManager.fixedDeltaTime)
        {
            Time.fixedDeltaTime = GameDataManager.fixedDeltaTime;
        }
    }

    //游戏中看向靶子
    void LookatTarget(GameObject srcObj, GameObject targetObj, float maxDegressDetal = 0.5f)
    {
        Vector3 oldCamPos = srcObj.transform.position;
        Quaternion oldCameraRotation = srcObj.transform.rotation;
        var lookatPosition = (targetObj.transform.position - oldCamPos).normalized;

        //旋转角度(四元数)
        Quaternion lookatRotation = Quaternion.LookRotation(lookatPosition);
        // Unlike LookatPoint, the step is in degrees per call and is not scaled by Time.deltaTime,
        // so the turn speed follows the frame rate.
        srcObj.transform.rotation = Quaternion.RotateTowards(oldCameraRotation, lookatRotation, maxDegressDetal);
    }

    //计算风力造成的水平偏移
    private Vector3 CalOffsetWithWind()
    {
        // Sideways drift from wind over the flight: speed = windImpulse / mass, signed by
        // direction. Example: impulse 0.5 and mass 0.1 give 5 m/s, which over 0.6 s is 3 m to the
        // right, or -3 for the other direction.
        Vector3 windOffset = new Vector3(0, 0, 0);
        Rigidbody rb = shooterManager.arrow.GetComponent<Rigidbody>();
        //箭的飞行时间
        float shootTime = GetShootTime();
        //计算得到风力施加下的速度
        float velocity = environmentManager.windImpulse / rb.mass;

        if (environmentManager.windDirection == WindDirection.right)
        {
            windOffset.x = velocity * shootTime;
        }
        else
        {
            windOffset.x = -velocity * shootTime;
        }
        return windOffset;
    }

    protected void HideBowAndShooter() {
        shooterManager.bow.gameObject.SetActive(false);
        // The shooter must have a child named "wolfarms_skin_new"; Find would return null
        // otherwise.
        shooterManager.transform.Find("wolfarms_skin_new").gameObject.SetActive(false);
    }

    protected virtual void ResetBowAndShooter() {
        shooterManager.bow.gameObject.SetActive(true);
        shooterManager.transform.Find("wolfarms_skin_new").gameObject.SetActive(true);

        //手臂的旋转
        shooterManager.rightElbow.transform.localRotation = Quaternion.Euler(shooterManager.inityRightElbowArmEuler);
        ResetShooter();
        ResetBowStringDelay();
    }

    protected virtual void ResetShooter() {
        // A moving target needs a different shooter rotation reset from a still one.
        if (bridleManager.movement.GetComponent<TargetMovement>().IsMoveTarget()) {
            shooterManager.ResetMoveShootRotation();
        } else {
            shooterManager.ResetShootRotation();
        }
    }

    void ResetBowStringDelay()
    {
        shooterManager.ResetBowString();
    }

    virtual protected void NoticeNextStatus()
    {
        // Advances one step per scheduled call: showResult to moveToBridleCenter, then the
        // finish-or-next check, then nextRound to nextDrawPrepare; any other status is left as it
        // is.
        if (status == ShootStatus.showResult)
        {
            status = ShootStatus.moveToBridleCenter;
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            JudegeFinishOrGoNextRound();
        }
        else if (status == ShootStatus.nextRound)
        {
            status = ShootStatus.nextDrawPrepare;
        }
    }

    virtual public void JudegeFinishOrGoNextRound()
    {
        // With no arrows left the game finishes, unless an extra arrow can be offered: the player
        // is on the highest unlocked level, has not been offered one yet, has not passed, and has
        // at least GameConfig.castForExtralArrow gold.
        if (arrowCountManager.arrowCount <= 0)
        {
            status = ShootStatus.finish;
            //加箭业务：如果与加箭环境匹配，那么就加箭
            if (GameDataManager.GetUnlockTrainLev() == GameDataManager.curTrainLevel && isAddShootTime == false && GameLevTargetManager.IsPassThisLev(true) == false && GameDataManager.gold >= GameConfig.castForExtralArrow)
            {
                status = ShootStatus.waitContinue;
            }
        }
        else
        {
            // With arrows still left, the level ends early once the total score meets every
            // target.
            if (GameLevTargetManager.CheckFinishTrainAllTarget(RingsManager.totalScore)) //当前射击完，分数满足了当前关的所有目标
            {
                status = ShootStatus.finish;
                return;
            }
            if (!cameraManager.isCameraToBridleMoving)
            {
                cameraManager.isCameraToBridleMoving = true;
            }
            status = ShootStatus.nextRound;
        }
    }

    virtual public void ChangeShootStatutsDelay()
    {
        // Each call schedules exactly one NoticeNextStatus after a delay that depends on the
        // status; calling it twice in the same status schedules two advances.
        if (status == ShootStatus.showResult)
        {
            // A hit waits timeWhenshowResult so the ring sound can play, and a miss waits
            // GameConfig.timeWaitWhenOutBridle.
            if (isHitBridle) //多等待一段时间，以播放落环号音,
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

    //如果超过靶子的生命周期，则重置当前靶子
    virtual public void gotoNextRound()
    {
        // Prepares the aim timer and shooter for the next arrow, then replaces the target if it
        // has used up its life.
        aimTimeManager.reset();
        shooterManager.NewRoundPrepare(0);
        CheckTargetLife();
    }

    private void DestroyCurArrow()
    {
        Destroy(shooterManager.arrow);
        shooterManager.arrow = null;
    }

    virtual public GameUiBaseManager GetGameUi()
    {
        return gameUiManager;
    }

    virtual public void PlayArrowShootSound()
    {
        if (shootResult == ShootResult.perfecet)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.arrowShotPerf);
        }
        else
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.arrowShot);
        }
    }

    public void CheckHasAsync(string finishUiNmae)
    {
        // Only starts the preload if none has started; GoToFinishUi checks the same flag again.
        if (!isDoAsync)
        {
            StartCoroutine(GoToFinishUi(finishUiNmae));
        }
    }

    //异步加载结束界面场景，游戏结束后再激活
    protected IEnumerator GoToFinishUi(string finishUiNmae)
    {
        if (!isDoAsync)
        {
            isDoAsync = true;
            async = UIBaseManager.PushCvsAndLoadSenceAsync(finishUiNmae, false,false);
            // Holding activation back lets the scene load in the background without switching to
            // it mid-game.
            async.allowSceneActivation = false;
            // The loop has no exit: it polls every frame, allows activation once status is
            // gameOver, and ends only when the coroutine stops with this component.
            while (true)
            {
                if (!async.isDone)
                {
                    if (status == ShootStatus.gameOver)
                    {
                        async.allowSceneActivation = true;
                        yield return async;
                    }
                    else
                    {
                        yield return null;
                    }
                }
                else
                {
                    yield return null;
                }
            }
        }
    }

    //单人模式，看不到对手的状态
    virtual public bool IsSelf(int playerIndex)
    {
        // Single player, so every player index counts as the local player.
        return true;
    }

    virtual public void SelfHitBridlePorc(int score, int realScore, float distWithCenter = 0, float precisionScore = 0)
    {
        ScoreProcWithLevMode(score, realScore);
        setShootStatus(ShootStatus.showResult);
        cameraManager.NoticeArrowOver();
    }

    virtual public void OtherHitBridlePorc(int score, int realScore, float distWithCenter = 0, float precisionScore = 0)
    {
        cameraManager.NoticeArrowOver();
    }

    virtual public bool IsShootingAndOutTarget(bool isSelf=true)
    {
        // True during either shot phase; any other status is logged as a warning and returns
        // false.
        if (getShootStatus() == ShootStatus.shooting || getShootStatus() == ShootStatus.shootForecast)
        {
            return true;
        }
        Debug.LogWarning("status=" + getShootStatus());
        return false;
    }

    virtual public bool IsHitBridle()
    {
        // Strictly greater than 1, so a predicted 1.0 counts as not hitting.
        if (preRings > 1)
        {
            return true;
        }
        return false;
    }
    
    virtual public void SelfHitCollision()
    {
		GameLevTargetManager.CheckChangeTargetRecOutObj();
        setShootStatus(ShootStatus.showResult);
    }

    virtual public void OtherHitCollision()
    { 
	}

    protected void ScoreProcWithLevMode(int score,int realScore)
    {
        // The cast requires GetGameUi to return a GameUiManger; an override returning another
        // GameUiBaseManager type would throw here.
        GameUiManger gameUi = (GameUiManger)GetGameUi();
        gameUi.showPoint(score);

        RingsManager.curRing = score;
        RingsManager ringsManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<RingsManager>();
        ringsManager.AddScore(score);

        gameUi.RefreshScoreUi();
        // Zero or negative scores skip the ring record and hit count; a realScore of 11 also
        // triggers the extra hit record.
        if (score > 0)
        {
            GameLevTargetManager.CheckChangeTargetRecWithRing(score);

            bridleManager.hitCount++;

            if (realScore == 11)
            {
                GameLevTargetManager.CheckChangeTargetRecHitSomeThing();
            }

        }

        // Announces targets met during play (isFinish false), before the level ends.
        PassTargetShow(false);
    }

    virtual public ShooterManager GetShooterManager(bool isSelf)
    {
        return shooterManager;
    }

    virtual public void HideArrowEffect(bool isSelf,GameObject arrow=null)
    {
        GetShooterManager(isSelf).HideArrowEffectDlay();
    }

    virtual public void IdleProc()
    {
        // Same start-of-shot input check as the idle branch of UpdateProc.
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            beginShoot();
        }
    }

    virtual public void ShowPlayerTurn()
    {
        cameraManager.ShowSinglePalyerTurn();
    }

	virtual public void DrawArrow()
	{
		shooterManager.DrawArrow ();
	}



    virtual public void MoveToBridleCenter()
    {
    }

    public void WaitForContinue()
    {
        // Shows the extra-arrow panel only on the first waitContinue frame; the flag also blocks a
        // second offer in JudegeFinishOrGoNextRound.
        if (isAddShootTime == false)
        {
            isAddShootTime = true;
            gameUiManager.RefershExtralArrowBorder();
            gameUiManager.ShowExtraArrowBorder();
        }
    } 

    virtual public void GotoNextRound()
    {
        cameraManager.GotoNextRound();
    }

	/// <summary>
	/// This and the following empty virtual members do nothing in this class, so calling them has
	/// no effect unless they are overridden.
	/// </summary>
	virtual public void GameSuccessProc()
	{
	}

	virtual public void GameFailedProc()
	{
	}

	virtual public void GameOverProc()
	{
	}

	virtual public void GotoPlayerTurn()
    {
    }

	virtual public void OtherDrawArrow()
	{
	}

	virtual public void OtherAiming()
	{
	}

	virtual public void OtherIdle()
	{
	}

	virtual public void OtherShowResult()
	{
	}

	virtual public void OtherMoveToBridleCenter()
	{
	}

	virtual public void NextArrowPrapre()
	{
	}

	virtual public void JudeWhoWin()
	{
	}

	virtual public void PauseProc()
	{
	}

    virtual public void DoNothing() {
    }
	virtual public void WaitForOver()
	{
	}

    virtual public bool IsLastArrowHitTarget() {
        // True for a perfect or normal hit on the last arrow; only outBridle is excluded.
        return arrowCountManager.arrowCount <= 0&&shootResult != ShootResult.outBridle;
    }

    virtual public bool IsShootWithSlowCamera(float preRings)
    {
        // Two ways to get slow motion: a prediction at or above GameConfig.minBullEye, or any
        // scoring prediction on the last arrow. E.g. with minBullEye 9, a 4.0 on the final arrow
        // still qualifies, while a 4.0 with arrows left does not.
        if (preRings >= GameConfig.minBullEye)
        {
            return true;
        }
        if (arrowCountManager.arrowCount <= 0 && preRings >0)
        {
            return true;
        }
        return false;
    }

    virtual public void ResetShootCameraPostion() {
        // Clears the aim offset, then puts the shoot camera back at the fixed single-player start
        // position.
        cameraManager.ResetAimOffset();
        cameraManager.shootCamera.transform.position = GameConfig.SingelModeStartPos;
    }

    virtual public void SkipGame() { }
}
