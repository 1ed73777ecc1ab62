/*
 * Holds the game's tuning values as public statics, covering camera and aim, shot and animation
 * timings, rewards and experience, test switches, and the challenge settings that AIPlayer reads.
 * Because the fields are static, every reader shares one copy, and a change made at runtime is
 * seen everywhere without an instance. Only the challenge and AI fields have readers in these
 * files: AIPlayer plans its runs from the level table and arrow counts, and draws each AI's traits
 * from the min/max pairs.
 */
using UnityEngine;


public class GameConfig :MonoBehaviour{

    public static int dataVersion = 1;
    public static Vector2 designResolution = new Vector2(640, 1136);

    //camer config
    public static float viewOfShootCamare = 55f;
    public static float aimViewOfShootCamare = 40f;


    public static Vector3 ClassicStartPos = new Vector3(-3.5f, 1.759471f, 1.5f);
    public static  Vector3 SingelModeStartPos = new Vector3(-4f, 2.5f, 20f);
    //game shoot config
    public static float timeTurnToPlayer = 1.5f;
    public static Vector3 ClassicViewOtherOffset = new Vector3(-0.12f, 0.1f, -0.2f);
    public static float otherMaxAimTime = 5f;
    public static float otherMinAimTime=2f;
    public static float aimTimeOutPromptTime=2f;
    public static float shootForestTime = 0.05f;
    public static float maxWindEulerAngle = 45f;
    public static float arrowFlyTime = 0.5f;
    //增加的空间上的时间（m/s）
    public static float arrowFlyAddTimeWithDist=0.075f;
    public static float aimMoveSensibility = 1f;
    public static float otherArrowFlyTime = 0.8f;
    public static float minAttenuation = 0.1f;
    public static float windCoefficient = 0.1f;

    public static int arrowTotalCount=5;
    public static float maxAimTime=15f;
    public static int castForExtralArrow = 5;
    public static int skipDimondNeed = 2;

    public static int goldPerAdv = 1600;
    public static int prepMissionCount = 30;
    public static int advCdTimeForGold=3600;
    public static float strengthRestroreTime=720f;
    public static int maxStrenth=999;
    public static int maxStrenthRestroeThreshold = 5;

    public static float equipTryTime=300f;
    public static float pushBorderInterval=600f;

    public static int expTrain=150;
    public static int expMission=400;
    public static int expMuti = 400;
    public static int baseExp = 300;
    public static int increaseExp = 150;

    public static int testInitExp = 100000;
    public static bool isTestData = false;
    public static bool isTestInAndrior = false;
    public static bool isUseSDK=true;
    public static int waitingTimeForSDK = 60;

    //challenge
    public static float distGoAheadToBridle = 2f;
    public static Vector3 distBtwSghtAndCame = new Vector3(0f,0f,-0.75f);
    public static Vector3 offsetViewAfterHitBridle = new Vector3(-0.02f, 0.02f, -1.61f);
    /// <summary>
    /// Arrows an AI starts with. InitData sets surplusArrowCount to it, and InitLevData clamps the
    /// planned arrow count to at least this and counts the bonus arrows needed beyond it.
    /// </summary>
    public static int challengeArrowCount = 5;

    public static int defaultRank=100;
    public static int maxChallengeRankScroe = 80;

    public static  Vector3 bowOffset = new Vector3(0.0379609f, -0.123041f, 0.7239507f);
    //安定值
    public static float standardStability = 100f;
    //给与箭的力大小
    public static  float arrowImplus = 10f;
    //射击间隔
    public static float timeBtwRound=0.8f;
    //用户移动任务播报剩余次数所占的时间
    public static float timeWhenMoveCnt = 1.5f;
    //任务失败时，销毁箭羽的时间
    public static float timeDestoyOutArrow = 2f;
    //进入射击回合，射击完成后继续等待的时间
    public static float timeAfterMoveCnt = 0.6f;
    //射击距离
    public static float drawDistance = 0.5f;
    //拉弓时间
    public static float timeDrawArrow =0.5f;
    //任务完成后，弹出结果继续等待的时间
    public static float timeWhenshowResult = 0.3f;
    //射箭后相机前进时间
    public static float timeCameraGoAhead = 0.2f;
    //移动相机位置到射箭对准的位置
    public static float timeCameraMoveToSight = 0.1f;
    //射箭瞬间相机的位置偏移游戏中相机的位置
    public static Vector3 offsetCameraForStartShoot = new Vector3(-0.5f, 0.2f, -0.15f);
    //射擊的箭離鏡頭的距離
    public static float distLastBtwCameraAndArrow = 6f;
    //当箭脱离桥的时间
    public static float timeWaitWhenOutBridle=0.7f;
    //靶上中心靶距离
    public static float radiusPerRing=0.06f;
    //最小靶子中心大小，落在靶内
    public static  float minBullEye=10.5f;

    public static float outTargetBuffer=0.2f;
    public static float judgeWhoWinTime = 3f;
    public static float judgeWhoWinOverTime = 1.5f;
    //疾速射击持续时间
    public static float rushTotalTime = 45f;
    //疾速射击风向改变的时间
    public static float rushWindChangeTime = 15f;
    //疾速射击每次射击开始前等待的时间
    public static float rushReadyTime = 2.2f;
    //疾速射击刷新风向的间隔，主要显示风向的改变时间
    public static float rushRefreshWindTime = 15f;
    //桥的加载时间
    public static float rushBridleRestoreTime = 0.5f;

    //多人评价值的总记录数 
    public static int avgEvaluateTotal=6;
    //AI对评价值的调节量
    public static int rushAiEvaAdjust = 100;
    //micelleous
    public static Vector3 ClassicParitlePos = new Vector3(0f, 87.5f, -274.9998f);
    //多人游戏中，增加双倍时，允许的最大的对局数
    public static int maxAwardMultiplayWinCount = 15;
    //疾速射击不同成绩的概率
    public static int minNormPlayProb=30;
    /// <summary>
    /// Upper bound for AIPlayer's normPlayProb, paired with the minimum above; Random.Range
    /// excludes it, which gives 30 to 94.
    /// </summary>
    public static int maxNormPlayProb=95;
    /// <summary>
    /// Bounds for normFluctuateRange with the upper bound excluded, so the spread is at most 5 and
    /// a normal shot at difficulty 1 never scores below 7.
    /// </summary>
    public static int minNormFluctuateRange = 0;
    public static int maxNormFluctuateRange = 6;
    //AI在不同疾速射击难度，抗难度的概率
    public static int minDiffcultResistance = 0;
    /// <summary>
    /// Resistance bounds with the upper bound excluded, 0 to 94, which is the share of difficulty's
    /// effect an AI ignores.
    /// </summary>
    public static int maxDiffcultResistance=95;

    public static int rankItemCount=10;

    /// <summary>
    /// Arrows that SimulateOneShoot refunds for a perfect, and on the next line for a 9 or 10.
    /// InitLevData's planning counts the same 2 and 1 directly.
    /// </summary>
    public static  int addArrowWhenPerf = 2;
    public static int addArrowWhenGood=1;
    public static int ticketCount = 3;
    public static float minDiffAwardTicket = 1.8f;

    public static int awardDiamPerMissionPool = 5;

    public static int maxWindInChallenge = 8;

    /// <summary>
    /// Ring totals bounding each challenge level. InitLevData draws a level-n target from entry n-1
    /// up to entry n, exclusive, with level 1 starting at 0; for example, level 3 aims for 300 to
    /// 374, and levels past the seventh get no planned run.
    /// </summary>
    public static int[] challegeLevValue=new int[7]{200,300,375,425,475,500,525};

    public static int[] challegeLevReward =new int[7]{800,1200,1500,2000,3000,3000,3000};

    public static float winRateWhenOverThreshold = 0.6f;

    public static float refreshOnlineTime=180f;

    public static float achieveDoubleProbability=0.4f;

    //老视角
    public static int aimViewMode=ViewMode.jointView;
    public static float maxUpAimRotation=341f;
    public static float maxDownAimRotation=9f;
    public static float maxLeftRotation = 345f;
    public static float maxRightAimRotation = 18f;

    public static float maxUpAimStaticRotation=357f;
    public static float maxDownAimStaticRotation = 3f;
    public static float maxLeftStaticRotation=357f;
    public static float maxRightAimStaticRotation = 3f;

}
