/*
 * Builds the game scene for the current mode. On Awake it can load all game data for a direct test
 * start, then creates the controller prefab matching GameDataManager.gameMode and starts the
 * music. The controller then calls the other public methods to create the environment prefab,
 * create target frames (bridles) for each mode, hand out shooters and the current target, and
 * retire used targets. listBridleFrame holds the frames in play. Index 0 is the current target,
 * except in classic solo, where each shooter has a frame at its own index.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSenceInitor : MonoBehaviour 
{
    /// <summary>
    /// 是否测试用例
    /// </summary>
    public bool isTest=false;
    /// <summary>
    /// Mode and level are read only by the test start, to choose where the game begins.
    /// </summary>
    public GameMode gamemode;
    public int level;
    /// <summary>
    /// 靶子框架列表
    /// </summary>
    public List<GameObject> listBridleFrame;//记录多个靶子
    /// <summary>
    /// 当前的关卡控制对象
    /// </summary>
    public GameObject gameController;//当前的关卡创建对象
    /// <summary>
    /// 射手列表
    /// </summary>
    public List<GameObject> shooters;
    public GameObject gameInfo;
    /// <summary>
    /// 当前创建的场景
    /// </summary>
    public GameObject scene;
    /// <summary>
    /// Counts the targets retired by CheckOverBridleLife; creating a new set resets it to 0.
    /// </summary>
    public int bridleIndex = 0;
    public GameObject gameSence;

    void Awake()
    {

        // The test path loads data only when the game has not been initialized yet, so entering
        // after normal initialization skips it.
        if (isTest)
        {
            LoadingDataForTest();
        }
        //根据当前模式初始化Controller脚本
        InitGameController();
        //系统音效
        MusicManager.StopMusic();
        MusicManager.PlayMusic(1);
    }

    //初始化GameController
    public void InitGameController()
    {
        // There is one controller prefab per mode; any other mode leaves gameController as it was.
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            gameController = ResourceManager.CreateGameObjFullPath("prefeb/game/core/ClassicController");
        }
        else if (GameDataManager.gameMode == GameMode.train)
        {
            gameController = ResourceManager.CreateGameObjFullPath("prefeb/game/core/GameController");
        }
        else if (GameDataManager.gameMode == GameMode.mission)
        {
            gameController = ResourceManager.CreateGameObjFullPath("prefeb/game/core/MissionController");
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            gameController = ResourceManager.CreateGameObjFullPath("prefeb/game/core/RushController");
        }
        else if (GameDataManager.gameMode == GameMode.course)
        {
            gameController = ResourceManager.CreateGameObjFullPath("prefeb/game/core/CourseController");
        }


        // In classic solo, each distance-meter marker is moved to x = 0 in world space, keeping
        // its y and z.
        if (GameDataManager.gameMode == GameMode.classicsolo && null != gameSence)
        {
            GameObject disObj = gameSence.transform.Find("distance meter").gameObject;

            for (int i = 0; i < disObj.transform.childCount; i++)
            {
                GameObject p = disObj.transform.GetChild(i).gameObject;
                Vector3 pos = p.transform.position;
                pos.x = 0;
                p.transform.position = pos;
            }
        }
    }
    /// <summary>
    /// 获取当前射手，如对战游戏中可以获取当前玩家
    /// </summary>
    /// <returns></returns>
    public GameObject GetShooter(int idx=0)
    {
        // There is no bounds check; idx must be below shooters.Count.
        return shooters[idx];
    }

    public ShooterManager GetShooterManager(int idx=0)
    {
        return shooters[idx].GetComponent<ShooterManager>();
    }

    /// <summary>
    ///根据关卡数据初始化靶子
    /// </summary>
    public void CreateBridle()
    {
        MoveType moveType = MoveType.stationary;
        int bridleCount = 1;
        GameLevData levData = GameDataManager.GetGameLevData();
        // Move type and count come from the level data, so the starting values of stationary and 1
        // are always overwritten.
        moveType = levData.bridleMoveType;
        bridleCount = levData.bridleCount;

        string prefebName = GetTargetName(moveType);

        for (int i = 0; i < bridleCount; i++)
        {
            // Each prefab must have a child named bridle that carries a BridleManager.
            GameObject obj = ResourceManager.CreateGameObj(prefebName);
            BridleManager targetManager = obj.transform.Find("bridle").GetComponent<BridleManager>();

            //配置初始顺序
            targetManager.InitBridleDist(i);
            //无论是单人还是多人模式射手只会有一个
            targetManager.AddShooter(0);
            listBridleFrame.Add(obj);
        }
        bridleIndex = 0;
    }

    /// <summary>
    /// 为教程初始化固定靶子
    /// </summary>
    public void CreateBridleForCourse()
    {
        int bridleCount = 1;
        string prefebName = "StandBridle";



        for (int i = 0; i < bridleCount; i++)
        {
            GameObject obj = ResourceManager.CreateGameObj(prefebName);
            BridleManager targetManager = obj.transform.Find("bridle").GetComponent<BridleManager>();

            //配置初始顺序
            targetManager.InitBridleDistCourse();
            //无论是单人还是多人模式射手只会有一个
            targetManager.AddShooter(0);
            listBridleFrame.Add(obj);
        }
        bridleIndex = 0;
    }

    public void ResetBridlesForClassic()
    {
        // Indexes listBridleFrame by shooter index, so CreateBridleForClassic must already have
        // built one frame per shooter.
        for (int i = 0; i < shooters.Count; i++)
        {
            GameObject obj = listBridleFrame[i];
            BridleManager targetManager = obj.transform.Find("bridle").GetComponent<BridleManager>();

            targetManager.ResetClassicBridleDist(i);
        }
    }



    public void CreateBridleForClassic()
    {
        MoveType moveType = MoveType.stationary;
        ClassicSoloData classicData = ClassicDataManager.GetCurClassicData();
        moveType = classicData.bridleMoveType;

        string prefebName = GetTargetName(moveType);



        // Creates one target per shooter, each placed for and bound to the shooter with the same
        // index.
        for (int i = 0; i < shooters.Count; i++)
        {
            GameObject obj = ResourceManager.CreateGameObj(prefebName);
            BridleManager targetManager = obj.transform.Find("bridle").GetComponent<BridleManager>();

            targetManager.ResetClassicBridleDist(i);
            targetManager.AddShooter(i);
            listBridleFrame.Add(obj);
        }
        bridleIndex = 0;
    }

    private string GetTargetName(MoveType movenType)
    {
        // Unknown move types fall back to the stationary prefab name.
        string prefebName = "StandBridle";
        if (movenType == MoveType.line)
        {
            prefebName = "LineMoveBridle";
        }
        else if (movenType == MoveType.stationary)
        {
            prefebName = "StandBridle";
        }
        else if (movenType == MoveType.olympics)
        {
            prefebName = "OlympicBridle";
        }
        else if (movenType == MoveType.circular)
        {
            prefebName = "CircularMoveBridle";
        }
        else if (movenType == MoveType.VerticalLine)
        {
            prefebName = "VerticalLineMoveBridle";
        }
        else if (movenType == MoveType.diamond)
        {
            prefebName = "DiamondMoveTarget";
        }
        else if (movenType == MoveType.SArc)
        {
            prefebName = "SArcMoveTarget";
        }
        else if (movenType == MoveType.Heart)
        {
            prefebName = "HeartMoveTarget";
        }
        else if (movenType == MoveType.Peach)
        {
            prefebName = "PeachMoveTarget";
        }
        return prefebName;
    }

    //为了保护玩家，低等级时只出现简单的移动目标
    public MoveType GeneralTypeRandomForLowLev()
    {
        // Random.Range with int bounds excludes the upper bound, so 0–3 picks each of the four
        // simple types with equal chance.
        int typeNum = Random.Range(0, 4);
        if (typeNum == 0)
        {
            return MoveType.line;
        }
        else if (typeNum == 1)
        {
            return MoveType.VerticalLine;
        }
        else if (typeNum == 2)
        {
            return MoveType.circular;
        }
        else
        {
            return MoveType.diamond;
        }
    }

    public MoveType GeneralTypeRandom()
    {
        // The upper bound moveTypeCount+1 is excluded, so values run from 0 to moveTypeCount. Any
        // value that is not a moving type becomes line, so line comes up more often than the
        // others.
        MoveType moveType = (MoveType)Random.Range(0, TargetMovement.moveTypeCount+1);//包含固定目标类型
        if (TargetMovement.IsMoveTarget(moveType))
        {
            return moveType;
        }
        else
        {
            return MoveType.line;
        }
    }





    public void CreateBridleForRush()
    {
        RushData levData = RushDataManager.GetCurRushData();

        // Rush level 1 draws only from the simple types. The chosen type is stored in levData
        // before the prefab name is taken from it.
        if (RushDataManager.curLevel == 1)
        {
            levData.bridleMoveType = GeneralTypeRandomForLowLev();
        }
        else
        {
            levData.bridleMoveType = GeneralTypeRandom();
        }
        
        string prefebName = GetTargetName(levData.bridleMoveType);
        

        int bridleCount = 1;

        for (int i = 0; i < bridleCount; i++)
        {
            GameObject obj = ResourceManager.CreateGameObj(prefebName);
            BridleManager targetManager = obj.transform.Find("bridle").GetComponent<BridleManager>();

            //配置初始顺序
            targetManager.ResetRushBridleDist();
            // Rush mode uses one shared target, bound to both shooter 0 and shooter 1.
            targetManager.AddShooter(0);
            targetManager.AddShooter(1);
            listBridleFrame.Add(obj);
        }
        bridleIndex = 0;
    }

    public GameObject GetCurBridle()
    {
        // Classic solo returns the frame of ClassicDataManager.curPlayerIndex; every other mode
        // uses the first frame.
        if(GameDataManager.gameMode != GameMode.classicsolo)
            return listBridleFrame[0].transform.Find("bridle").gameObject;
        else   
            return listBridleFrame[ClassicDataManager.curPlayerIndex].transform.Find("bridle").gameObject;
    }

    public bool CheckOverBridleLife()
    {
        // A single remaining target is never retired, so the last one stays in play whatever its
        // hit count.
        if (listBridleFrame.Count == 1)
            return false;
        GameLevData data = GameDataManager.GetGameLevData();
        BridleManager bridle = listBridleFrame[0].transform.Find("bridle").GetComponent<BridleManager>();
        // Once hits reach bridleDistLife, the first frame is marked, destroyed after one second
        // and removed from the list, so index 0 now points at the next target. With bridleDistLife
        // 5, the fifth hit retires it.
        if (bridle.hitCount >= data.bridleDistLife)
        {
            bridle.isLifeOver = true;
            Destroy(bridle.transform.parent.gameObject, 1);
            listBridleFrame.RemoveAt(0);
            bridleIndex++;
            return true;
        }
        else
        {
            return false;
        }
    }

    public void CreateScene()
    {
        //场景创建初始化
        int scene = 1;
        // The scene number comes from the classic or rush data in those modes and from the level
        // data otherwise.
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            ClassicSoloData classicData = ClassicDataManager.GetCurClassicData();
            scene = classicData.scene;
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            RushData rushData = RushDataManager.GetCurRushData();
            scene = rushData.scene;
        }
        else
        {
            GameLevData levData = GameDataManager.GetGameLevData();
            scene = levData.scene;
        }

        string prefebName = "prefeb/scene/";
        if (scene == 1)
        {
            prefebName += "trainingcentre";
        }
        else if (scene == 2)
        {
            prefebName += "olympicscene";
        }
        else if (scene == 3)
        {
            prefebName += "springparkscene";
        }
        else if (scene == 4)
        {
            prefebName += "summerparkscene";
        }
        else if (scene == 5)
        {
            prefebName += "autumnparkscene";
        }
        else if (scene == 6)
        {
            prefebName += "winterparkscene";
        }
        else
        {
            // Numbers outside 1–6 load the training centre, the same as 1.
            prefebName += "trainingcentre";
        }

        // The prefab is stored in the field, which the local int scene hides inside this method.
        this.scene = ResourceManager.CreateGameObjFullPath(prefebName);
    }

    //加载游戏数据----仿真测试用
    //根据配置的模式和关卡进入游戏
    private void LoadingDataForTest()
    {
        

        if (!GameDataManager.isGameInit)
        {
            isTest = false;
            // InitSDK runs before data loading. It creates the SDK object that HideBanner later
            // reaches through GameSDKManager.s_instance.
            InitSDK();
            //加载数据
            GameDataManager.Init();
            Debug.Log("InitSDK");
            //初始化流程CD时间
            CDManager.InitCD();
            Debug.Log("InitCD");

            //音效初始化
            MusicManager.InitSoundInfo();
            Debug.Log("InitSoundInfo");
            //描述信息加载
            DescManager.Init();
            //奖励库加载
            ChestDataManager.init();
            DailyDataManager.Init();
            //成就加载
            AchievementDataManager.init();
            //SpriteFrame初始化
            SpriteFrameManager.PreLoadSpriteFrames();
            //礼品信息加载
            GiftDataManager.LoadGiftData();
            //签到信息加载
            SignInDataManager.LoadSignData();
            SignInDataManager.CheckSignRefresh();
            Debug.Log("LoadGameMoney");
            //训练信息加载
            GameDataManager.LoadTrainData();
            Debug.Log("LoadTrainData");
            //任务信息
            MissionDataManager.InitMissionData();
            Debug.Log("InitMissionData");
            //挑战信息
            ChallengeDataManager.InitChallengeData();
            Debug.Log("InitChallengeData");
            //经典模式
            ClassicDataManager.InitClassicData();
            RushDataManager.LoadRushData();
            Debug.Log("InitMutltyData");

            //装备加载
            EquipDataManager.LoadEquipConf();
            Debug.Log("LoadEquipConf");

            GameCourseDataManager.InitGameCourseData();
            Debug.Log("InitGameCourseData");

            RechargeDataManager.InitRechargeDataList(this);
            Debug.Log("InitRechargeDataList");
            GameSDKManager.s_instance.HideBanner();
            GameDataManager.isGameDataPrepare = true;
            Debug.Log("isGameInit end");
            //灵活配置进入关卡的方式
            if (gamemode == GameMode.train)
            {
                // Train and mission set the level before calling ResetTargetData, which reads the
                // current level data through GameDataManager.GetGameLevData. Classic and rush only
                // set their level.
                GameDataManager.curTrainLevel = level;
                GameDataManager.gameMode = GameMode.train;
             
                GameLevTargetManager.ResetTargetData();
            }
            else if (gamemode == GameMode.mission)
            {
                GameDataManager.gameMode = GameMode.mission;
              
                MissionDataManager.curIndex = level;
                
                GameLevTargetManager.ResetTargetData();
               
            }
            else if(gamemode == GameMode.classicsolo)
            {
                GameDataManager.gameMode = GameMode.classicsolo;
                
                ClassicDataManager.curLevel = level;
            }
            else if (gamemode == GameMode.rush)
            {
                GameDataManager.gameMode = GameMode.rush;
                
                RushDataManager.curLevel = level;
            }

        }
    }


    private void InitSDK()
    {
        // The SDK is used only on Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            GameConfig.isUseSDK = true;
        }
        else
        {
            GameConfig.isUseSDK = false;
        }


        // DontDestroyOnLoad keeps this object across scene loads, so the SDK manager survives
        // leaving this scene.
        GameObject obj = new GameObject("GameStaticController");
        obj.AddComponent<GameSDKManager>();
        //不被释放
        DontDestroyOnLoad(obj);

        if(GameConfig.isUseSDK)
        {
            //启动插屏广告
            GameSDKManager.s_instance.ShowSplashInterstitial();
        }
    }

    public void ResetShooters()
    {
        for (int i = 0; i < shooters.Count; i++)
        {
            // Each shooter is given its own index when it prepares a new round.
            shooters[i].GetComponent<ShooterManager>().NewRoundPrepare(i);
        }
    }
    public void ResetShooter(int index)
    {
        shooters[index].GetComponent<ShooterManager>().NewRoundPrepare(index);
    }
}
