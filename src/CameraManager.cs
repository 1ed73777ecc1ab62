/*
 * Drives the shooting camera through each shot. LateUpdate reads the controller's shoot status
 * every frame and dispatches to one routine: push the camera forward while aiming, follow the
 * arrow in flight, ease toward the arrow after a bridle hit, return between rounds, or slide back
 * to the aim point for the next turn. Most moves share one pattern: a first call stores a start
 * position, direction and distance in shared fields and sets a flag, and later calls advance a
 * timer and place the camera at start plus direction scaled by curveBack. Because those fields and
 * timers are shared, only one move should run at a time. Init must run before Start, which reads
 * the camera and controller it assigns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour
{

    public Camera mapCamera ;
    public Camera shootCamera ;
    public GameObject shootPlayer;
    public GameObject gameController;
    public GameControl gameControl;
    public GameObject bridle;
    /// <summary>
    /// Z gap between bridle and camera at which the follow routines stop translating the camera and
    /// only turn it. ResetBridleParam sets it to 4.5 for a bridle distance of 10 or less, otherwise
    /// to GameConfig.distLastBtwCameraAndArrow. It also sets the final backward speed in
    /// CalCameraToBridleSpeed and CalCameraToBridlePerfSpeed.
    /// </summary>
    private float distLastBtwCameraAndArrow = 2.5f;
    public float timeWhenshowResult;
    /// <summary>
    /// Only ChangeCamera assigns this, and it always uses shootCamera.
    /// </summary>
    private Camera curCamera;
    private GameObject arrow;
    /// <summary>
    /// Filled from GameConfig.offsetCameraForStartShoot by ReadConfData; the classic follow
    /// routines blend curOffset's x and y from zero toward it.
    /// </summary>
    public Vector3 offset;
    /// <summary>
    /// Start offset from the arrow for the perfect-shot follow. ResetInitPerfOffset picks it
    /// together with minOffsetPerf from the same list index, so the two always form a matched pair.
    /// </summary>
    public Vector3 initOffsetPerf;
    public Vector3 minOffsetPerf;

    public bool isCameraBack = false;
    /// <summary>
    /// Expected flight time. CalShootingTime computes it from distance and speed,
    /// SetShootingTimeWhenPerfect forces it to 0.4, and the perfect-speed setups halve it before
    /// use.
    /// </summary>
    public float timeShooting;
    public float lastTimeShooting;
    public bool isFollowArrow= false;
    public bool isFollowArrowOver;
    public GameObject gameInfo;
    /// <summary>
    /// Maps a normalized time from 0 to 1 to the fraction of a move's distance covered; every eased
    /// camera move in this class samples it.
    /// </summary>
    public AnimationCurve curveBack;
    GameObject aimOffsetObj;
    public Vector3 aimOffset;
    public GameSenceInitor senceInitor;
	/// <summary>
	/// Each list holds exactly four entries once ResetInitPerfList has run; entry i of one list
	/// pairs with entry i of the other.
	/// </summary>
	private List<Vector3> initOffsetPerfList;
	private List<Vector3> minOffsetPerfList;

    public void Init()
    {
        // Steps run in a fixed order: config, then the controller, then the camera found under its
        // shooter, and only then the field of view, which needs shootCamera. Transform.Find
        // returns null for a missing child, so a missing TestCamera or AimCamera child throws
        // here.
        ReadConfData();
        Destroy(transform.Find("TestCamera").gameObject);
        gameControl = senceInitor.gameController.GetComponent<GameControl>();
        shootCamera = gameControl.shooterManager.transform.Find("AimCamera").GetComponent<Camera>();
        ResetViewField();
        isCameraToBridleMoving = false;
        isCameraBack = false;
        isTurnPrepare = false;
        isFollowArrow = false;
        isFollowArrowOver = false;
        resetCamera();
        
    }
    public void ResetAimOffset()
    {
        // Takes a world-space snapshot of AimOffsetObj. Later moves of that object are not
        // reflected until this runs again. ResetBridleParam reads aimOffsetObj, which is assigned
        // only here.
        aimOffsetObj = gameControl.shooterManager.transform.Find("AimOffsetObj").gameObject;
        aimOffset = aimOffsetObj.transform.position;
    }
    public void ResetViewField()
    {
        shootCamera.fieldOfView = GameConfig.viewOfShootCamare;
    }

    void Start()
	{
        // The rotation is recorded before anything else moves the camera; ResetShootCameraFoward
        // and the classic turn routine rotate back to it.
        shootCameraStartRatation = shootCamera.transform.rotation;
        ResetShootCameraPostion();
        // The arrow must be fetched before ResetBridleParam, which reads its position.
        arrow = gameControl.shooterManager.GetCurArrow();
        ResetBridleParam();
	}
    public void ResetShootCameraPostion()
    {
        gameControl.ResetShootCameraPostion();
    }
    public void ResetShootCameraPostionForCourseAndRush()
    {
        // Refreshes aimOffset first, so the camera lands on the current AimOffsetObj position.
        ResetAimOffset();
        shootCamera.transform.position = aimOffset;
    }
    private void ResetBridleParam(){
       
		// Looks up the scene object named SenceInit by name on every call. The bridle distance
		// depends on the game mode. In train or mission it is the base distance plus bridleDistAdd
		// per bridleIndex: for example 20 + 5 * 2 = 30. Classic uses the current round's entry,
		// with gameRound counted from 1. Rush uses one fixed value. Any other mode keeps the
		// default of 10.
		GameSenceInitor senceInit = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        bridle = senceInit.GetCurBridle();
		Vector3 arrowPos = arrow.transform.position;
        // Camera rest position, taken from AimOffsetObj's local position; CameraBack and
        // ResetShootCamera return the camera to it.
        initLocalposShootCamera = aimOffsetObj.transform.localPosition;
		float brildeZ = bridle.transform.position.z;
		// This distance is recomputed in CalShootingTime and CalCameraToBridlePerfSpeed.
		distInitBtwArrowAndBridle = brildeZ - arrowPos.z;
		float distBridle = 10;
		if (GameDataManager.gameMode == GameMode.train|| GameDataManager.gameMode == GameMode.mission) {  
            GameLevData data =  GameDataManager.GetGameLevData();
            distBridle = data.distBridle+data.bridleDistAdd*senceInit.bridleIndex;
		} else if (GameDataManager.gameMode == GameMode.classicsolo) {
            ClassicSoloData data = ClassicDataManager.GetCurClassicData();
            distBridle = data.roundDatas[ClassicDataManager.gameRound - 1].distBridle;
        }else if(GameDataManager.gameMode == GameMode.rush)
        {
            RushData data = RushDataManager.GetCurRushData();
            distBridle = data.distBridle;
        }

		ResetInitPerfList(distBridle);
		// A bridle at 10 or closer uses a larger stop gap of 4.5 instead of the configured one.
		if (distBridle <= 10) {
			distLastBtwCameraAndArrow = 4.5f;
		} else {
			distLastBtwCameraAndArrow = GameConfig.distLastBtwCameraAndArrow;
        }
	}

	Vector3 initLocalposShootCamera;
	private float distInitBtwArrowAndBridle;
    private void ReadConfData()
    {
        offset = GameConfig.offsetCameraForStartShoot;
    }
    private void ResetInitPerfOffset()
    {
		// The integer form of Random.Range excludes the upper bound, so the index is 0 to 3 and
		// matches the four entries. It reads the lists, so ResetInitPerfList must have run.
		int randomIndex = UnityEngine.Random.Range(0, 4);
		initOffsetPerf = initOffsetPerfList [randomIndex];
		minOffsetPerf = minOffsetPerfList [randomIndex];
    }


    private void ResetInitPerfList(float distBridle)
    {
		// Builds four start/end offset pairs chosen by distance band: up to 15, exactly 25, up to
		// 35, up to 45, up to 55. The check for exactly 25 comes before the 35 band, so 25 gets
		// its own set while 20 or 30 fall into the 35 band. Beyond 55 every offset stays zero.
		initOffsetPerfList = new List<Vector3> ();
		minOffsetPerfList = new List<Vector3> ();
		Vector3 firstvec1 = new Vector3 (0f,0f,0f);
		Vector3 firstvec21 = new Vector3 (0f,0f,0f);
		Vector3 firstvec2 = new Vector3 (0f,0f,0f);
		Vector3 firstvec22 = new Vector3 (0f,0f,0f);
		Vector3 firstvec3 = new Vector3 (0f,0f,0f);
		Vector3 firstvec23 = new Vector3 (0f,0f,0f);
		Vector3 firstvec4 = new Vector3 (0f,0f,0f);
		Vector3 firstvec24 = new Vector3 (0f,0f,0f);
		if (distBridle <= 15) {
			firstvec1 = new Vector3 (2f, 0f, 3.3f);
			firstvec21 = new Vector3 (0.4f, 0f, 3.3f);

			firstvec2 = new Vector3 (2f, -0.2f, 3.2f);
			firstvec22 = new Vector3 (0.4f, -0.2f, 3.2f);

			firstvec3 = new Vector3 (0.1f, -0.3f, 1f);
			firstvec23 = new Vector3 (0.1f, -0.3f, 1f);

			firstvec4 = new Vector3 (1.5f, 0.1f, 2.8f);
			firstvec24 = new Vector3 (0.4f, 0.1f, 2.5f);
		} else if (distBridle == 25) {
			firstvec1 = new Vector3 (2f, 0f, 3.3f);
			firstvec21 = new Vector3 (0.4f, 0f, 3.3f);

			firstvec2 = new Vector3 (2f, -0.2f, 3.5f);
			firstvec22 = new Vector3 (0.4f, -0.2f, 3.5f);

			firstvec3 = new Vector3 (0.4f, -0.3f, 1.6f);
			firstvec23 = new Vector3 (0.1f, -0.3f, 1f);

			firstvec4 = new Vector3 (1.5f, 0.1f, 3f);
			firstvec24 = new Vector3 (0.4f, 0.1f, 3f);
		} else if (distBridle <= 35) {
			firstvec1 = new Vector3 (2f, 0f, 3.3f);
			firstvec21 = new Vector3 (0.4f, 0f, 3.3f);

			firstvec2 = new Vector3 (2f, -0.2f, 3.5f);
			firstvec22 = new Vector3 (0.4f, -0.2f, 3.5f);

			firstvec3 = new Vector3 (0.4f, -0.3f, 1.8f);
			firstvec23 = new Vector3 (0.1f, -0.3f, 1.5f);

			firstvec4 = new Vector3 (1.5f, 0.1f, 3f);
			firstvec24 = new Vector3 (0.4f, 0.1f, 3f);
		} else if (distBridle <= 45) {
			firstvec1 = new Vector3 (2f, 0f, 4f);
			firstvec21 = new Vector3 (0.4f, 0f, 4f);

			firstvec2 = new Vector3 (2f, -0.2f, 4f);
			firstvec22 = new Vector3 (0.4f, -0.2f, 4f);

			firstvec3 = new Vector3 (0.4f, -0.3f, 2f);
			firstvec23 = new Vector3 (0.1f, -0.3f, 1.5f);

			firstvec4 = new Vector3 (1.5f, 0.1f, 3f);
			firstvec24 = new Vector3 (0.4f, 0.1f, 3f);
        } else if (distBridle <= 55) {
			firstvec1 = new Vector3 (2f, 0f, 5f);
			firstvec21 = new Vector3 (0.4f, 0f, 2.2f);

			firstvec2 = new Vector3 (2f, -0.2f, 4f);
			firstvec22 = new Vector3 (0.4f, -0.2f, 3f);

			firstvec3 = new Vector3 (0.1f, -0.4f, 1f);
			firstvec23 = new Vector3 (0.1f, -0.4f, 1f);

			firstvec4 = new Vector3 (1.5f, 0.1f, 4f);
			firstvec24 = new Vector3 (0.4f, 0.1f, 4f);
		}
			
        


		//初始化三种点：定点，近点，垂直方向上最高点

		firstvec1.x = -firstvec1.x;
		// The tables store x as a positive size, and the negation puts every offset on the
		// negative-x side. For example, a distance of 40 gives a first pair of start (-2, 0, 4)
		// and end (-0.4, 0, 4).
		firstvec21.x = -firstvec21.x;
		firstvec2.x = -firstvec2.x;
		firstvec22.x = -firstvec22.x;
		firstvec3.x = -firstvec3.x;
		firstvec23.x = -firstvec23.x;
		firstvec4.x = -firstvec4.x;
		firstvec24.x = -firstvec24.x;
		// Add order fixes the pairing: initOffsetPerfList[i] goes with minOffsetPerfList[i].
		initOffsetPerfList.Add (firstvec1);
		initOffsetPerfList.Add (firstvec2);
		initOffsetPerfList.Add (firstvec3);
		initOffsetPerfList.Add (firstvec4);
		minOffsetPerfList.Add (firstvec21);
		minOffsetPerfList.Add (firstvec22);
		minOffsetPerfList.Add (firstvec23);
		minOffsetPerfList.Add (firstvec24);
    }

    private void ResetInitPerfListForClassic(float distBridle)
    {
        // Uses the same distance bands and the same x and y values as ResetInitPerfList, but every
        // z is 1.
        initOffsetPerfList = new List<Vector3>();
        minOffsetPerfList = new List<Vector3>();
        Vector3 firstvec1 = new Vector3(0f, 0f, 0f);
        Vector3 firstvec21 = new Vector3(0f, 0f, 0f);
        Vector3 firstvec2 = new Vector3(0f, 0f, 0f);
        Vector3 firstvec22 = new Vector3(0f, 0f, 0f);
        Vector3 firstvec3 = new Vector3(0f, 0f, 0f);
        Vector3 firstvec23 = new Vector3(0f, 0f, 0f);
        Vector3 firstvec4 = new Vector3(0f, 0f, 0f);
        Vector3 firstvec24 = new Vector3(0f, 0f, 0f);
        if (distBridle <= 15)
        {
            firstvec1 = new Vector3(2f, 0f, 1f);
            firstvec21 = new Vector3(0.4f, 0f, 1f);

            firstvec2 = new Vector3(2f, -0.2f, 1f);
            firstvec22 = new Vector3(0.4f, -0.2f, 1f);

            firstvec3 = new Vector3(0.1f, -0.3f, 1f);
            firstvec23 = new Vector3(0.1f, -0.3f, 1f);

            firstvec4 = new Vector3(1.5f, 0.1f, 1f);
            firstvec24 = new Vector3(0.4f, 0.1f, 1f);
        }
        else if (distBridle == 25)
        {
            firstvec1 = new Vector3(2f, 0f, 1f);
            firstvec21 = new Vector3(0.4f, 0f, 1f);

            firstvec2 = new Vector3(2f, -0.2f, 1f);
            firstvec22 = new Vector3(0.4f, -0.2f, 1f);

            firstvec3 = new Vector3(0.4f, -0.3f, 1f);
            firstvec23 = new Vector3(0.1f, -0.3f, 1f);

            firstvec4 = new Vector3(1.5f, 0.1f, 1f);
            firstvec24 = new Vector3(0.4f, 0.1f, 1f);
        }
        else if (distBridle <= 35)
        {
            firstvec1 = new Vector3(2f, 0f, 1f);
            firstvec21 = new Vector3(0.4f, 0f, 1f);

            firstvec2 = new Vector3(2f, -0.2f, 1f);
            firstvec22 = new Vector3(0.4f, -0.2f, 1f);

            firstvec3 = new Vector3(0.4f, -0.3f, 1f);
            firstvec23 = new Vector3(0.1f, -0.3f, 1f);

            firstvec4 = new Vector3(1.5f, 0.1f, 1f);
            firstvec24 = new Vector3(0.4f, 0.1f, 1f);
        }
        else if (distBridle <= 45)
        {
            firstvec1 = new Vector3(2f, 0f, 1f);
            firstvec21 = new Vector3(0.4f, 0f, 1f);

            firstvec2 = new Vector3(2f, -0.2f, 1f);
            firstvec22 = new Vector3(0.4f, -0.2f, 1f);

            firstvec3 = new Vector3(0.4f, -0.3f, 1f);
            firstvec23 = new Vector3(0.1f, -0.3f, 1f);

            firstvec4 = new Vector3(1.5f, 0.1f, 1f);
            firstvec24 = new Vector3(0.4f, 0.1f, 1f);
        }
        else if (distBridle <= 55)
        {
            firstvec1 = new Vector3(2f, 0f, 1f);
            firstvec21 = new Vector3(0.4f, 0f, 1f);

            firstvec2 = new Vector3(2f, -0.2f, 1f);
            firstvec22 = new Vector3(0.4f, -0.2f, 1f);

            firstvec3 = new Vector3(0.1f, -0.4f, 1f);
            firstvec23 = new Vector3(0.1f, -0.4f, 1f);

            firstvec4 = new Vector3(1.5f, 0.1f, 1f);
            firstvec24 = new Vector3(0.4f, 0.1f, 1f);
        }



        //初始化三种点：定点，近点，垂直方向上最高点

        firstvec1.x = -firstvec1.x;
        // Same sign flip as in ResetInitPerfList.
        firstvec21.x = -firstvec21.x;
        firstvec2.x = -firstvec2.x;
        firstvec22.x = -firstvec22.x;
        firstvec3.x = -firstvec3.x;
        firstvec23.x = -firstvec23.x;
        firstvec4.x = -firstvec4.x;
        firstvec24.x = -firstvec24.x;
        initOffsetPerfList.Add(firstvec1);
        initOffsetPerfList.Add(firstvec2);
        initOffsetPerfList.Add(firstvec3);
        initOffsetPerfList.Add(firstvec4);
        minOffsetPerfList.Add(firstvec21);
        minOffsetPerfList.Add(firstvec22);
        minOffsetPerfList.Add(firstvec23);
        minOffsetPerfList.Add(firstvec24);
    }

    void LateUpdate()
    {
        // Unity runs LateUpdate after every Update, so the camera uses the positions the arrow
        // received this frame. In the move-to-bridle statuses, a missed bridle calls
        // JudegeFinishOrGoNextRound on every frame that status lasts.
        ShootStatus curShootStatus = gameControl.getShootStatus();
		if (curShootStatus == ShootStatus.aiming) {
            CameraGoAhead();
		} else if (curShootStatus == ShootStatus.shooting) {
			CameraShootingProc ();
        } else if(curShootStatus == ShootStatus.otherShooting)  {
            CameraOtherShootingProc();
        } else if (curShootStatus == ShootStatus.showResult|| curShootStatus == ShootStatus.otherShowResult) {
            if(isFollowArrowOver)
            {
                FollowArrowOver();
            }
            // The turn step is defRotation * deltaTime. At 60 fps that is 200 degrees, above the
            // 180-degree maximum between two rotations, so the camera faces the arrow within the
            // frame. Above about 67 fps the step falls below 180 degrees.
            LookatTarget(shootCamera.gameObject,arrow,defRotation*Time.deltaTime);
        } else if (curShootStatus == ShootStatus.moveToBridleCenter|| curShootStatus == ShootStatus.otherMoveToBridleCenter) {
            if (gameControl.isHitBridle) {
                  CameraViewArrow ();
            } else {
                 gameControl.JudegeFinishOrGoNextRound ();
            }
        } else if(curShootStatus == ShootStatus.finish)  {
            if (isCameraBack )
            {
                isCameraBack = false;
            }
        }
    }

	public void GotoNextRound(){
        // Once a move toward the arrow has begun, it is finished at once. Otherwise CameraBack
        // advances one step per call, so the caller has to keep calling until the camera is back.
        if (isCameraToBridleMoving){
			ViewBridleOver ();
        }else{
            CameraBack();
		}
	}

    public void ResetShootCamera()
    {
        isCameraBack = false;
        isCameraGoAhead = false;
        isCameraToBridleMoving = false;
        // In classic solo the camera keeps its current local position; ShowClassicPalyerTurn moves
        // it instead.
        if (GameDataManager.gameMode != GameMode.classicsolo)
        {
            shootCamera.transform.localPosition = initLocalposShootCamera;
        }
        
        // The arrow object is fetched again, and the bridle parameters recomputed, because both
        // can change between shots.
        arrow = gameControl.shooterManager.GetCurArrow();
		ResetBridleParam ();
    }


	/// <summary>
	/// Set by the first frame of a move toward the bridle or arrow, once its start values are
	/// stored; GotoNextRound uses it to decide how to finish.
	/// </summary>
	public bool isCameraToBridleMoving;
	private bool isCameraArriveCenter;
	private Vector3 vectorMove;
	private float distFrmCmrToBrl;
    private float distFrmCmrToSight;
	private Vector3 startPostionCamera;
	public bool isCameraBackStart;
    public bool isCameraGoAhead;
    float backLastTime = 0;
	float viewBrideLastTime = 0;

    /// <summary>
    /// Subtracted from the move duration, so the move toward the arrow finishes 0.3 seconds before
    /// the full move-count time.
    /// </summary>
    float timeSmooth = 0.3f;


    float brideGoAheadTime = 0;
    void CameraGoAhead(){
        if (!isCameraGoAhead)
        {
            // The first call only records the start and a target 0.15 forward in local z. Later
            // calls move along curveBack and narrow the field of view linearly. For example, with
            // a 0.5 s duration and views of 60 and 40, the view is 50 at 0.25 s. The flag is
            // cleared only by ResetShootCamera.
            isCameraGoAhead = true;
            Vector3 startPos = shootCamera.transform.localPosition;
            Vector3 endPos = startPos+new Vector3(0,0,0.15f);
            startPostionCamera = startPos;
            brideGoAheadTime = 0;
            vectorMove = endPos - startPos;
            distFrmCmrToSight = (endPos - startPos).magnitude;

        }
        else
        {

            // The timer is clamped to the configured duration, so both the curve input and the
            // view blend stop at 1.
            brideGoAheadTime += Time.deltaTime;
            if (brideGoAheadTime > GameConfig.timeCameraGoAhead)
            {
                brideGoAheadTime = GameConfig.timeCameraGoAhead;
            }
            shootCamera.transform.localPosition = startPostionCamera + vectorMove.normalized * curveBack.Evaluate(brideGoAheadTime / GameConfig.timeCameraGoAhead) * distFrmCmrToSight;
            shootCamera.fieldOfView = GameConfig.viewOfShootCamare- (GameConfig.viewOfShootCamare - GameConfig.aimViewOfShootCamare)* brideGoAheadTime / GameConfig.timeCameraGoAhead;
          
        }

    }

    public void CameraOtherShootingProc()
    {
        CameraFollowArrow();
    }

    public void CameraShootingProc()
    {
        // Classic solo always uses the classic follow. Train and mission take the perfect path if
        // the last arrow hit the target or the result is perfect; course takes it only on a
        // perfect result. The perfect path depends on speeds set earlier by
        // CalCameraToBridlePerfSpeed.
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            CameraFollowArrowClassicProc();
        }
        else if (GameDataManager.gameMode == GameMode.train || GameDataManager.gameMode == GameMode.mission)
        {
            if (gameControl.IsLastArrowHitTarget() || gameControl.shootResult == ShootResult.perfecet)
            {
                CameraFollowPerfectArrow();
            }
            else
            {
                CameraFollowArrow();
            }
        }
        else if (GameDataManager.gameMode == GameMode.course)
        {
            if (gameControl.shootResult == ShootResult.perfecet)
            {
                CameraFollowPerfectArrow();
            }
            else
            {
                CameraFollowArrow();
            }
        }
        else
        {
            CameraFollowArrow();
        }
    }

	private void ViewBridleOver(){
		isCameraToBridleMoving = false;
		isCameraArriveCenter = false;
        // In joint view, only the stored start rotation is recomputed from the shooter (isSet is
        // false) and the camera is not turned. Otherwise the local rotation is zeroed at once.
        if(GameConfig.aimViewMode == ViewMode.jointView)
        {
            ResetShootCameraStartRatation(false);
        }
        else
        {
            shootCamera.transform.localRotation = Quaternion.Euler(0,0,0);
        }

        gameControl.ChangeShootStatutsDelay();

		gameControl.gotoNextRound ();

    }

    // 箭消失，准备回退
    public void NoticeArrowOver()
    {
        // LateUpdate consumes this flag in the show-result statuses and calls FollowArrowOver
        // once.
        isFollowArrowOver = true;

    }
    public void FollowArrowOver()
    {
        // Clears the same per-shot follow state as ResetRoundParam and also requests a delayed
        // status change.
        isFollowArrowOver = false;
        isFollowArrow= false;
        curOffset = new Vector3(0, 0, 0);
        flySpeedPerf = new Vector3(0f, 0f, 0f);
        timeShooting = 0;
        lastTimeShooting = 0;
        gameControl.ChangeShootStatutsDelay();

    }

    public void ResetRoundParam()
    {

        isFollowArrowOver = false;
        isFollowArrow = false;
        flySpeedPerf = new Vector3(0f, 0f, 0f);
        curOffset = new Vector3(0, 0, 0);
        timeShooting = 0;
        lastTimeShooting = 0;
    }

    private void CameraViewBridle(){
		// The target keeps the bridle's x and y and sits distGoAheadToBridle in front of its z.
		// Arrival is detected by comparing the distance travelled with the total, and the camera
		// then snaps to the target. Only vectorMove's direction is used, so dividing it by a time
		// does not affect the path.
		if (!isCameraToBridleMoving) {
			Vector3 startPos = shootCamera.transform.position;
			Vector3	endPos = bridle.transform.position;
			startPostionCamera = startPos;
            endPos.z = bridle.transform.position.z- GameConfig.distGoAheadToBridle;
            float showViewTimeWhenMovecnt = (GameConfig.timeWhenMoveCnt- timeSmooth);
            viewBrideLastTime = 0;
			  vectorMove = (endPos - startPos)/ showViewTimeWhenMovecnt;
			distFrmCmrToBrl = (endPos - startPos).magnitude;
			isCameraToBridleMoving = true;
			gameControl.ChangeShootStatutsDelay ();
		} else if (!isCameraArriveCenter) {
			float distNow = (shootCamera.transform.position - startPostionCamera).magnitude;
			if (distNow >= distFrmCmrToBrl) {
				Vector3 endPos = bridle.transform.position;
                endPos.z = bridle.transform.position.z - GameConfig.distGoAheadToBridle;
                shootCamera.transform.position = endPos;
				isCameraArriveCenter = true;
			} else {
				viewBrideLastTime += Time.deltaTime;
				// Progress is normalized by gameControl.timeWhenMoveCnt minus 0.2, a different
				// base from the GameConfig time used when the move started.
				shootCamera.transform.position = startPostionCamera + vectorMove.normalized * curveBack.Evaluate (viewBrideLastTime /(gameControl.timeWhenMoveCnt-0.2f)) * distFrmCmrToBrl;
			}
		}
        // Turns the camera toward world +z at 12 degrees per second, independent of where the
        // bridle lies.
        LookFoward(shootCamera.gameObject, 12 * Time.deltaTime);


	}

	private void CameraViewArrow(){
        float showViewTimeWhenMovecnt = (GameConfig.timeWhenMoveCnt - timeSmooth);
		if (!isCameraToBridleMoving) {
			Vector3 startPos = shootCamera.transform.position;
			// The target is the arrow's position plus the configured offset, taken on the first
			// call only. If the arrow moves afterwards, the camera does not track it.
			Vector3	endPos = arrow.transform.position+GameConfig.offsetViewAfterHitBridle;
			startPostionCamera = startPos;
            viewBrideLastTime = 0;
			vectorMove = (endPos - startPos)/showViewTimeWhenMovecnt;
			distFrmCmrToBrl = (endPos - startPos).magnitude;
			isCameraToBridleMoving = true;
			gameControl.ChangeShootStatutsDelay ();
		} 
        viewBrideLastTime += Time.deltaTime;
        // Clamping the timer sets isCameraArriveCenter. The curve input reaches exactly 1 there
        // only if gameControl.timeWhenMoveCnt equals GameConfig.timeWhenMoveCnt.
        if (viewBrideLastTime >= showViewTimeWhenMovecnt)
        {
            viewBrideLastTime = showViewTimeWhenMovecnt;
            isCameraArriveCenter = true;
        }
		shootCamera.transform.position = startPostionCamera + vectorMove.normalized*curveBack.Evaluate (viewBrideLastTime /(gameControl.timeWhenMoveCnt-timeSmooth)) * distFrmCmrToBrl;
		LookatTarget (shootCamera.gameObject, arrow, defRotation*Time.deltaTime);
	}

    /// <summary>
    /// Degrees per second used for every look-at turn; see the 60 fps example in LateUpdate.
    /// </summary>
    float defRotation = 12000;

    private void CameraViewArrow1()
    {
        if (!isCameraToBridleMoving)
        {
            Vector3 startPos = shootCamera.transform.position;
            Vector3 endPos = arrow.transform.position + GameConfig.offsetViewAfterHitBridle;
            startPostionCamera = startPos;
            // Uses timeWhenshowResult for the start setup, but vectorMove is normalized later, so
            // only its direction counts.
            float showViewTimeWhenMovecnt = (timeWhenshowResult - timeSmooth);
            viewBrideLastTime = 0;
            vectorMove = (endPos - startPos) / showViewTimeWhenMovecnt;
            distFrmCmrToBrl = (endPos - startPos).magnitude;
            isCameraToBridleMoving = true;
            gameControl.ChangeShootStatutsDelay();
        }
        else if (!isCameraArriveCenter)
        {
            float distNow = (shootCamera.transform.position - startPostionCamera).magnitude;
            if (distNow >= distFrmCmrToBrl)
            {
                // A missing arrow skips the final snap, but the move is still marked as arrived.
                if (arrow != null)
                {
                    Vector3 endPos = arrow.transform.position + GameConfig.offsetViewAfterHitBridle;
                    shootCamera.transform.position = endPos;
                }

                isCameraArriveCenter = true;
            }
            else
            {
                viewBrideLastTime += Time.deltaTime;
                shootCamera.transform.position = startPostionCamera + vectorMove.normalized * curveBack.Evaluate(viewBrideLastTime / (gameControl.timeWhenMoveCnt - 0.2f)) * distFrmCmrToBrl;
            }
        }

        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

	private void CameraBack() {
		if (!isCameraBack) {
			Vector3 startPos = shootCamera.transform.position;
			startPostionCamera = startPos;
			// The world target is the stored rest position transformed through the shooter. On
			// arrival the camera snaps to that same vector as its own local position, which
			// matches the world target only if the camera's parent is the shooter.
			Vector3	endPos = gameControl.shooterManager.transform.TransformPoint (initLocalposShootCamera);
			 gameControl = gameControl.GetComponent<GameControl> ();
			// The move lasts timeBtwRound minus 0.2 seconds. For example, 1.2 gives 1.0 second of
			// curve time.
			float showBackTime = gameControl.timeBtwRound-0.2f;
			     vectorMove = (endPos - startPos)/showBackTime;
			distFrmCmrToBrl = (endPos - startPos).magnitude;
			isCameraBack = true;
			backLastTime = 0;
		}else if(!isCameraBackStart){
			float distNow = (shootCamera.transform.position - startPostionCamera).magnitude;
			if (distNow >= distFrmCmrToBrl) {

				shootCamera.transform.localPosition = initLocalposShootCamera;
				isCameraBackStart = true;
			} else {
				backLastTime += Time.deltaTime;
				     shootCamera.transform.position = startPostionCamera + vectorMove.normalized * curveBack.Evaluate (backLastTime/(gameControl.timeBtwRound-0.2f)) * distFrmCmrToBrl;
			}
		}
        // Only joint view restores the stored start rotation, turning at up to 600 degrees per
        // second.
        if(GameConfig.aimViewMode == ViewMode.jointView)
        {
            ResetShootCameraFoward(shootCamera.gameObject, 600 * Time.deltaTime);
        }
        

	}

	/// <summary>
	/// Camera offset from the arrow. The plain and classic follows apply it in the arrow's local
	/// space through followObj; the perfect follow adds it to the arrow's world position.
	/// </summary>
	private Vector3 curOffset;
	private Vector3 flySpeedPerf;
	private float perfSpeedFirstHalfZ;
	private float perfSpeedSecondHalfZ;
	/// <summary>
	/// Per-second change of curOffset; CalCameraToBridleSpeed and CalCameraToClassicBridlePerfSpeed
	/// set only its z.
	/// </summary>
	private Vector3 offsetadd;

	private void CameraFollowArrowProc(){
		float distBrideAndArrow = bridle.transform.position.z-shootCamera.transform.position.z;
		// Near the bridle the camera stops translating and only keeps turning toward the arrow.
		if (distBrideAndArrow <= distLastBtwCameraAndArrow) {
			LookatTarget(shootCamera.gameObject,arrow,defRotation*Time.deltaTime);
			return;
		}
		// For example, with a 2.5 gap and a 0.5 s flight, offsetadd.z is -5 per second, so
		// curOffset.z is -0.5 after 0.1 s. Setting followObj's local position makes the offset
		// rotate with the arrow. The arrow needs a child named followObj.
		curOffset = curOffset + offsetadd * Time.deltaTime;
		GameObject followObj = arrow.transform.Find ("followObj").gameObject;
		followObj.transform.localPosition = curOffset;
		shootCamera.transform.position = followObj.transform.position;
		LookatTarget(shootCamera.gameObject,arrow,defRotation*Time.deltaTime);
	}
   
	private void CameraFollowArrowClassicProc(){
		float distBrideAndArrow = bridle.transform.position.z-shootCamera.transform.position.z;
		if (distBrideAndArrow <= distLastBtwCameraAndArrow) {
			LookatTarget(shootCamera.gameObject,arrow,defRotation*Time.deltaTime);
			return;
		}
        // Advances the shared timer and clamps it to shootForestTime, so the x and y blend tops
        // out at the full offset.
        gameControl.shootForestLastTime += Time.deltaTime;
        if(gameControl.shootForestLastTime>= GameConfig.shootForestTime)
        {
            gameControl.shootForestLastTime = GameConfig.shootForestTime;
        }


        curOffset = curOffset + offsetadd * Time.deltaTime;
        // x and y are overwritten by the blend, so only z accumulates offsetadd. For example, with
        // shootForestTime 1 at 0.5 s, x is offset.x * 0.5.
        curOffset.x = Mathf.Lerp(0, offset.x, gameControl.shootForestLastTime / GameConfig.shootForestTime);
        curOffset.y = Mathf.Lerp(0, offset.y, gameControl.shootForestLastTime / GameConfig.shootForestTime);
        GameObject followObj = arrow.transform.Find ("followObj").gameObject;
        followObj.transform.localPosition = curOffset;
		shootCamera.transform.position = followObj.transform.position;
		LookatTarget(shootCamera.gameObject,arrow,defRotation*Time.deltaTime);
    }

    public void CamerShootForestProc()
    {
        // Same placement as the classic follow, but with no stop near the bridle and no timer
        // advance; the caller must move gameControl.shootForestLastTime forward.
        curOffset = curOffset + offsetadd * Time.deltaTime;
        curOffset.x = Mathf.Lerp(0, offset.x, gameControl.shootForestLastTime / GameConfig.shootForestTime);
        curOffset.y = Mathf.Lerp(0, offset.y, gameControl.shootForestLastTime / GameConfig.shootForestTime);
        GameObject followObj = arrow.transform.Find("followObj").gameObject;
        followObj.transform.localPosition = curOffset;
        shootCamera.transform.position = followObj.transform.position;
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

    private void CameraFollowArrow(){
        CameraFollowArrowProc();
    }

	private void LookatTarget(GameObject srcObj,GameObject targetObj,float maxDegressDetal=0.5f){
		if (srcObj == null || targetObj == null) {
			return;
		}
		Vector3 frompos = srcObj.transform.position;
		Quaternion fromrotation = srcObj.transform.rotation;
		// The direction is taken from the current positions on every call. RotateTowards caps the
		// turn at maxDegressDetal, so small values turn gradually.
		Vector3 dir = (targetObj.transform.position - frompos).normalized;

		Quaternion toRotation = Quaternion.LookRotation(dir);
		srcObj.transform.rotation = Quaternion.RotateTowards(fromrotation, toRotation, maxDegressDetal);
	}

    private void LookFoward(GameObject srcObj, float maxDegressDetal = 0.2f)
    {
        if (srcObj == null)
        {
            return;
        }
        Vector3 pos = srcObj.transform.position;
        Quaternion rotation = srcObj.transform.rotation;
        // Always turns toward world +z, whatever the object's position.
        Vector3 dir = new Vector3(0,0,1);
        Quaternion toRotation = Quaternion.LookRotation(dir);
        srcObj.transform.rotation = Quaternion.RotateTowards(rotation, toRotation, maxDegressDetal);
    }

    public void ResetShootCameraStartRatation(bool isSet=false)
    {
        Vector3 startRatation = new Vector3(0,0,0) ;
        // Unity reports Euler angles in the 0 to 360 range, so 180 or more means the negative side
        // of the axis. Only the part of the shooter's yaw or pitch beyond a threshold is kept, and
        // each branch shifts it by maxDownAimStaticRotation. For example, with that value at 10, a
        // pitch of 25 gives 15 and a pitch of 5 gives 0.
        if(gameControl.shooterManager.transform.eulerAngles.y>= 180) // 左边
        {
            if(gameControl.shooterManager.transform.eulerAngles.y<= GameConfig.maxLeftStaticRotation)
            {
                startRatation.y = gameControl.shooterManager.transform.eulerAngles.y+ GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                startRatation.y = 0;
            }
            
        }
        else// 右边
        {
            if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimStaticRotation)
            {
                startRatation.y = gameControl.shooterManager.transform.eulerAngles.y - GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                startRatation.y = 0;
            }
        }
        if(gameControl.shooterManager.transform.eulerAngles.x>= 180) // 向上
        {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimStaticRotation)
            {
                startRatation.x = gameControl.shooterManager.transform.eulerAngles.x + GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                startRatation.x = 0;
            }
        }
        else
        if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimStaticRotation)
        {
            startRatation.x = gameControl.shooterManager.transform.eulerAngles.x - GameConfig.maxDownAimStaticRotation;
        }
        else
        {
            startRatation.x = 0;
        }
        // Roll is copied unchanged from the shooter.
        startRatation.z = gameControl.shooterManager.transform.eulerAngles.z ;
        shootCameraStartRatation = Quaternion.Euler(startRatation);
        // With isSet false, the rotation is only stored, for later turns by ResetShootCameraFoward
        // or the classic turn routine.
        if (isSet)
        {
            shootCamera.transform.rotation = shootCameraStartRatation;
        }
    }
    Quaternion shootCameraStartRatation;
    private void ResetShootCameraFoward(GameObject srcObj, float maxDegressDetal = 0.2f)
    {
       
        Vector3 pos = srcObj.transform.position;
        Quaternion rotation = srcObj.transform.rotation;
     
        // Turns gradually toward the stored start rotation, at most maxDegressDetal per call.
        srcObj.transform.rotation = Quaternion.RotateTowards(rotation, shootCameraStartRatation, maxDegressDetal);
    }
    /// <summary>
    /// True while a turn-start move back to aimOffset is in progress; the first call of a turn
    /// routine sets it and the final call clears it.
    /// </summary>
    public bool isTurnPrepare = false;
    private void CameraFollowPerfectArrow(){
		Vector3 pos = arrow.transform.position;
		// Two phases. While lastTimeShooting is within timeShooting, x and y move at the setup
		// speeds and z at the first-half speed; afterwards only z moves, at the second-half speed.
		// For example, from x -2 to -0.4 with timeShooting 0.25 the x speed is 6.4 per second, so
		// x reaches -0.4 at 0.25 s.
		lastTimeShooting += Time.deltaTime;
		float distBrideAndArrow = bridle.transform.position.z-shootCamera.transform.position.z;
		if (distBrideAndArrow <= distLastBtwCameraAndArrow) {
			LookatTarget(shootCamera.gameObject,arrow,defRotation*Time.deltaTime);
            return;
		}
		if (lastTimeShooting <= timeShooting) {
			flySpeedPerf.z = perfSpeedFirstHalfZ;
		} else {
			flySpeedPerf.x = 0;
			flySpeedPerf.y = 0;
			flySpeedPerf.z = perfSpeedSecondHalfZ;
		}
		// Here the offset is added in world space, so it does not rotate with the arrow.
		curOffset = Time.deltaTime*flySpeedPerf+curOffset;
        pos = pos+curOffset;
		shootCamera.transform.position = pos;
		LookatTarget(shootCamera.gameObject,arrow,defRotation*Time.deltaTime);
	}
		

	public bool CheckIsArriveShootingCenter(){
		// Compares only the x of the current offset with the end offset's x.
		if (curOffset.x <= minOffsetPerf.x) {
			return true;
		} else {
			return false;
		}
	}

	IEnumerator CheckPerfTime(){
		// Polls for at most 2000 frames. When the condition holds, it restores normal time scale
		// and doubles fixedDeltaTime; that doubling happens each time a run succeeds.
		int duration = 2000;
		for (int i = 0; i < duration; i++) {
			if (curOffset.x <= minOffsetPerf.x) {
				Time.timeScale = 1f;
				Time.fixedDeltaTime *= 2f;
				yield break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Returns the look rotation without applying it to the transform.
	/// </summary>
	private Quaternion RotateToTarget( Transform frmTransform,Vector3 targetPos){
		Vector3 frompos = frmTransform.position;
		Quaternion fromrotation = frmTransform.rotation;
		Vector3 dir = (targetPos - frompos).normalized;

		return Quaternion.LookRotation(dir);
	}

    public bool CalCameraToBridleSpeed()
    {
        isFollowArrow = true;
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
        offsetadd.x = 0;
        offsetadd.y = 0;
        // The z speed moves the camera back by the stop gap over the flight time: a gap of 2.5
        // over 0.5 s gives -5 per second. A timeShooting of zero makes this infinite.
        offsetadd.z = -distLastBtwCameraAndArrow / timeShooting;
        return true;
    }
	

	public void CalShootingTime(Vector3 speed){

		// Uses the bridle manager's z, not the bridle object's. For example, 30 units at speed.z
		// 60 gives 0.5 s; a speed.z of zero gives infinity.
		float bridleZ = gameControl.bridleManager.transform.position.z;
		Vector3 cameraPos = shootCamera.transform.position;
		Vector3 arrowPos = arrow.transform.position;
		distInitBtwArrowAndBridle = bridleZ - arrowPos.z;
		timeShooting = distInitBtwArrowAndBridle / speed.z;
	}

    public void SetShootingTimeWhenPerfect()
    {
        timeShooting = 0.4f;
    }

    public void CalCameraToClassicBridlePerfSpeed()
    {
		Vector3 pos = arrow.transform.position;
		isFollowArrow = true;
		LookatTarget(shootCamera.gameObject,arrow,defRotation*Time.deltaTime);
		gameControl.startTime = Time.time;
        offsetadd.x = 0;
        offsetadd.y = 0;
        // The z speed is computed from the full flight time before timeShooting is halved, so the
        // order of these two lines matters.
        offsetadd.z= -distLastBtwCameraAndArrow / timeShooting;
        timeShooting = timeShooting*0.5f;
    }

    public void CalCameraToBridlePerfSpeed(){
		// The camera snaps to the arrow plus the chosen start offset, and curOffset starts there,
		// so the perfect follow begins from that point. Each call halves timeShooting, so
		// CalShootingTime or SetShootingTimeWhenPerfect must set it again before the next call.
		ResetInitPerfOffset ();
		Vector3 pos = arrow.transform.position;
		isFollowArrow = true;
		pos = pos+initOffsetPerf;
		curOffset = initOffsetPerf;

        shootCamera.transform.position = pos;
		LookatTarget(shootCamera.gameObject,arrow,defRotation*Time.deltaTime);

		gameControl.startTime = Time.time;
		float bridleZ = gameControl.bridleManager.transform.position.z;
		Vector3 cameraPos = shootCamera.transform.position;
		float distx = minOffsetPerf.x-initOffsetPerf.x;
		float disty = minOffsetPerf.y - initOffsetPerf.y;
		Vector3 arrowPos = arrow.transform.position;
		distInitBtwArrowAndBridle = bridleZ-arrowPos.z;
		// perfect表现时，同时到达预定点和最高点
		timeShooting = timeShooting*0.5f;
		 lastTimeShooting = 0;
		flySpeedPerf.x = distx/timeShooting;
        flySpeedPerf.y = disty / timeShooting;
        // The camera's z offset from the arrow equals initOffsetPerf.z, so the first-half speed
        // brings curOffset.z to 0 by the end of phase one. For example, 3.3 over 0.25 s gives
        // -13.2 per second.
        perfSpeedFirstHalfZ = -(cameraPos.z - arrowPos.z) / timeShooting;
        perfSpeedSecondHalfZ = -distLastBtwCameraAndArrow / timeShooting;
    }
		

	void resetCamera(){
		ChangeCamera ();
	}



    public void ChangeCamera()
    {
        // The current camera is always the shoot camera.
        curCamera = shootCamera;
    }

	public Camera GetCurCamera(){
		return curCamera;
	}

    public void ShowClassicPalyerTurn()
    {
        // The first call records the start, the vector to aimOffset and the rotation reset, and
        // shows the turn UI. Every call advances backLastTime, the timer CameraBack also uses. The
        // casts require the controller to be a ClassicControl and the UI a ClassicUiManager, or
        // they throw.
        if (!isTurnPrepare)
        {
            Vector3 startPos = shootCamera.transform.position;
            startPostionCamera = startPos;
            isCameraArriveCenter = false;
            Vector3 endPos = aimOffset;
            gameControl = gameControl.GetComponent<GameControl>();
            vectorMove = endPos - startPos;
            isTurnPrepare = true;
            backLastTime = 0;
            if (GameDataManager.gameMode == GameMode.classicsolo)
            {
                ((ClassicUiManager)gameControl.GetGameUi()).ShowPlayerTurn();
                shootCamera.transform.rotation = shootCameraStartRatation;
            }
        }
        backLastTime += Time.deltaTime;
        // The clamp assigns the exact limit, so the equality check below succeeds on the arrival
        // frame.
        if (backLastTime > GameConfig.timeTurnToPlayer)
        {
            backLastTime = GameConfig.timeTurnToPlayer;
        }
        shootCamera.transform.position = startPostionCamera + vectorMove * curveBack.Evaluate(backLastTime / GameConfig.timeTurnToPlayer);
        // On arrival the aim timer, wind and pause button are reset. idle or selfTurn becomes
        // idle; otherTurn becomes otherIdle and starts the other player's idle routine. Both turn
        // flags are cleared so the next turn starts fresh.
        if (backLastTime == GameConfig.timeTurnToPlayer)
        {
            gameControl.aimTime = 0;
            ((ClassicControl)(gameControl)).isTimeCritical = false;
            
            ((ClassicUiManager)gameControl.GetGameUi()).StartReflushAimTime();
            shootCamera.transform.position = aimOffset;
            gameControl.environmentManager.resetWindForce();
            ShootStatus curShootStatus = gameControl.getShootStatus();
            ((ClassicControl)(gameControl)).classicUiManager.btnPauseGame.gameObject.SetActive(true);
            if (curShootStatus == ShootStatus.idle|| curShootStatus == ShootStatus.selfTurn)
            {

                gameControl.setShootStatus(ShootStatus.idle);
               
                
            }
            else if (curShootStatus == ShootStatus.otherTurn)
            {

                gameControl.setShootStatus(ShootStatus.otherIdle);
                ((ClassicControl)(gameControl)).OtherDrawIdleProc();
            }

            isTurnPrepare = false;
            ((ClassicControl)(gameControl)).isTurnPrepare = false;
        }
    }

    public void ShowSinglePalyerTurn()
    {
        // The same eased move back to aimOffset as the classic version, without UI or rotation
        // changes.
        if (!isTurnPrepare)
        {
            Vector3 startPos = shootCamera.transform.position;
            startPostionCamera = startPos;
            isCameraArriveCenter = false;
            Vector3 endPos = aimOffset;
            gameControl = gameControl.GetComponent<GameControl>();
            vectorMove = endPos - startPos;
            isTurnPrepare = true;
            backLastTime = 0;

        }
        backLastTime += Time.deltaTime;
        if (backLastTime > GameConfig.timeTurnToPlayer)
        {
            backLastTime = GameConfig.timeTurnToPlayer;
        }
        shootCamera.transform.position = startPostionCamera + vectorMove * curveBack.Evaluate(backLastTime / GameConfig.timeTurnToPlayer);
        // On arrival the status becomes idle. In mission mode with a positive cutDownTime, the
        // countdown flag is also set.
        if (backLastTime == GameConfig.timeTurnToPlayer)
        {
           
            shootCamera.transform.position = aimOffset;
            gameControl.environmentManager.resetWindForce();
            gameControl.setShootStatus(ShootStatus.idle);
            isTurnPrepare = false;
            if(GameDataManager.gameMode == GameMode.mission && gameControl.cutDownTime>0)
            {
                (((MissionController)gameControl)).isCutDown = true;
            }
            
        }
    }

    public void ShowPlayerTurn()
    {
        // Only classic solo, train and mission start a turn move; other modes leave the camera
        // where it is.
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            ShowClassicPalyerTurn();
        }
        else if (GameDataManager.gameMode == GameMode.train|| GameDataManager.gameMode == GameMode.mission)
        {
            ShowSinglePalyerTurn();
        }

    }
}
