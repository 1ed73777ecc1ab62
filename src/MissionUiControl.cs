/*
 * Drives the mission-mode game screen and its pause and finish panels, building on the shared
 * GameUiManger flow. Unity's Awake, Start and Update forward to AwakeProc, StartProc and
 * UpdateProc. AwakeProc must resolve the scene objects and panels first, because StartProc reads
 * them. Level data from GameDataManager fills the target slots and progress text, and
 * GameLevTargetManager decides which targets show as passed. The countdown loop reads times from
 * the shared GameControl cast to MissionController, changes colour as time drops and starts a
 * looping fade once time is critical.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class MissionUiControl : GameUiManger
{
    /// <summary>
    /// Local position of the finish panel, captured in InitFinishBorder during StartProc.
    /// </summary>
    Vector3 initFinishPos;
    public Text txtCutdown;
    public Image imgTimeOutFade;
    public Text txtArrowCount;
    void Awake()
    {
        AwakeProc();
    }

    protected override void AwakeProc()
    {
        // Scene objects are looked up by name, so "SenceInit" must exist in the scene;
        // GameObject.Find returns null otherwise and the GetComponent call throws.
        gameSenceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        isGameUiClick = false;
        gameControl = gameSenceInitor.gameController.GetComponent<GameControl>();

        sizeScreen.x = Screen.width;
        sizeScreen.y = Screen.height;
        passCount = 0;

        //初始化panelMask的透明度
        Color color = panelMask.color;
        color.a = 0.0f;
        panelMask.color = color;

        cvsGame = GameObject.Find("cvsGame");
        // Both panels are looked up under cvsPause, so cvsPause must already be assigned before
        // this runs; this method does not set it.
        palPause = cvsPause.transform.Find("palPause").gameObject;
        palFinish = cvsPause.transform.Find("palFinish").gameObject;
    }
    //加载数据
    void Start()
    {
        StartProc();
    }
    override protected void StartProc()
    {

        // The pause panel position is recorded before the border setup calls that follow.
        initPausePos = palPause.GetComponent<RectTransform>().localPosition;
        InitFinishBorder();
        InitPauseBorder();
        reflushPauseBoder();
        RefreshPassTargetFinishBoder();
        LoadSelfHead();
        LoadGameBorder();
        CheckIsTryEquip();
        GameSDKManager.s_instance.ShowBannerToTop(false);
    }
    //更新数据
    void Update()
    {
        UpdateProc();
    }

    protected override void reflushPauseBoder()
    {
        ReflushPauseBoderForPassTarget();
    }

    protected override void reflushFinishBoder()
    {
        RefreshPassTargetFinishBoder();
    }

    /// <summary>
    /// Sets the result label from the shoot status and marks each passed target. A status other
    /// than Sucess or Fail counts as an unfinished round, so IsPassTarget is asked with isShootOver
    /// false.
    /// </summary>
    void RefreshPassTargetFinishBoder()
    {
        bool isShootOver = true;
        Text txtShootResult = palFinish.transform.Find("txtResult").GetComponent<Text>();
        if (gameControl.getShootStatus() == ShootStatus.Sucess)
        {
            txtShootResult.text = "PASSED";
            txtShootResult.color = new Color(11.0f / 255, 159.0f / 255, 73.0f / 255, 1);

        }
        else if (gameControl.getShootStatus() == ShootStatus.Fail)
        {
            txtShootResult.text = "FAILED";
            txtShootResult.color = new Color(186.0f / 255, 5.0f / 255, 5.0f / 255, 1.0f);
            isShootOver = true;
        }
        else
        {
            txtShootResult.text = "PAUSE";
            txtShootResult.color = new Color(0, 0, 0, 1);
            isShootOver = false;
        }
        int passCount = 0;
        int LevTargetCount = GameLevTargetManager.GetTargetCount();
        for (int i = 0; i < LevTargetCount; i++)
        {

            // Finish-panel slots are numbered from 1, so target 0 maps to imgBtmTarget1.
            int targetIndex = i + 1;
            string targetName = "imgBtmTarget" + targetIndex;
            Image imgTarget = palTargetInFinish.transform.Find(targetName).Find("imgTargetPass").gameObject.GetComponent<Image>();

            // Only passed targets get the pass sprite; the others keep whatever sprite they
            // already show.
            if (GameLevTargetManager.IsPassTarget(i, isShootOver))
            {
                passCount++;
                imgTarget.overrideSprite = Resources.Load("ArcherySprite/mission/renwu_2", typeof(Sprite)) as Sprite;
            }
        }

    }

    protected override void LoadGameBorder()
    {
        LoadMissionGameData();
    }


    void LoadMissionGameData()
    {
        GameLevData curLevData = GameDataManager.GetGameLevData();
        // Level ids start at 0, so id 0 is shown as "CHALLENGE1".
        txtLev.text = "CHALLENGE" + (curLevData.id + 1);
        txtTarget.text = 0 + "";

        // There are three fixed slots. With 2 targets, slots 1 and 2 are shown and slot 3 is
        // hidden; targets beyond the third have no slot.
        for (int i = 1; i <= 3; i++)
        {
            string imgTargetName = "imgTarget" + i;
            GameObject objTarget = palMission.transform.Find(imgTargetName).gameObject;
            if (i <= curLevData.gameTargetList.Count)
            {
                objTarget.SetActive(true);
                objTarget.GetComponent<Image>().overrideSprite = Resources.Load("ArcherySprite/mission/renwu_1", typeof(Sprite)) as Sprite;
            }
            else
            {
                objTarget.SetActive(false);
            }
        }


        Image palTargetScrooe = btmGameData.transform.Find("palTagetScore").GetComponent<Image>();
        Text txtTargetProg = palTargetScrooe.transform.Find("txtTargetDesc2").GetComponent<Text>();
        // Only the total part of the progress text is set here, e.g. " / 3" for three targets.
        txtTargetProg.text = " / " + curLevData.gameTargetList.Count;
        RefreshTargetComplete();

        Image imgSelfHead = btmGameData.transform.Find("imghead").GetComponent<Image>();
        // The player's head image is loaded only when the player is signed in with Google.
        if (GameSDKManager.s_instance.isGoogleLogin)
        {
            UIBaseManager.RefreshHeadImage(imgSelfHead, TextrueIndex.selfHead);
        }

        ResetDistanceShow(curLevData.distBridle);
    }

    /// <summary>
    /// Handles leaving mid-level: hides the banner, returns to music track 0, reports the level as
    /// lost, and finally marks the round gameOver.
    /// </summary>
    override public void BackUiLayer()
    {
        GameSDKManager.s_instance.HideBanner();
        MusicManager.StopMusic();
        MusicManager.PlayMusic(0);
        gameControl.CheckHasAsync("cvsMissionSelect");
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Lose, GameDataManager.GetGameLevData().umengID, string.Empty, 0, 0);
        gameControl.setShootStatus(ShootStatus.gameOver);
    }

    protected void InitFinishBorder()
    {
        initFinishPos = palFinish.GetComponent<RectTransform>().localPosition;
        SetTargetBorder(palTargetInFinish);
    }
    override protected void SetTargetBorder(Image palTarget)
    {
        SetTargetBorderForPassMode(palTarget);
    }
    protected void SetTargetBorderForPassMode(Image palTarget)
    {
        // Each target's slot is activated and filled with its description and pass value; slots
        // beyond the target count are left as they were.
        int LevTargetCount = GameLevTargetManager.GetTargetCount();
        for (int i = 0; i < LevTargetCount; i++)
        {

            GameTargetData targetData = GameLevTargetManager.GetTargetConf(i);

            int targetIndex = i + 1;
            string targetName = "imgBtmTarget" + targetIndex;
            Image imgTarget = palTarget.transform.Find(targetName).gameObject.GetComponent<Image>();
            imgTarget.gameObject.SetActive(true);
            Text txtTarget = imgTarget.transform.Find("txtTarget").gameObject.GetComponent<Text>();
            txtTarget.text = GameLevTargetManager.GetTargetDesc(targetData);
            Text txtTargetData = imgTarget.transform.Find("txtTargetData").gameObject.GetComponent<Text>();
            GameTargetData curData = GameLevTargetManager.GetTargetConf(i);
            txtTargetData.text = curData.passData.ToString();

        }

    }

    public void BeginRefreshLastTime()
    {
        txtArrowCount.gameObject.SetActive(false);
        txtCutdown.gameObject.SetActive(true);
        // Starts from the full time truncated to an int, so 30.7 shows 30. The first refresh comes
        // 0.2 seconds later.
        txtCutdown.text = ((int)gameControl.cutDownTime).ToString();
        Invoke("RefreshLastTime", 0.2f);
    }

    void RefreshLastTime()
    {
        // Whole seconds remaining: a cutDownTime of 30 and a lastCutDownTime of 12.4 give
        // floor(17.6) = 17. Negative results clamp to 0.
        int cutDown = Mathf.FloorToInt(gameControl.cutDownTime - ((MissionController)gameControl).lastCutDownTime);
        if (cutDown < 0)
        {
            cutDown = 0;
        }

        txtCutdown.text = cutDown.ToString();
        // Colour bands for a 30-second total: 15 or more uses the first colour, 5 to 14 the
        // second, and below 5 the third. The isTimeCritical flag makes the flash start only once.
        if (cutDown >= gameControl.cutDownTime / 2)
        {
            txtCutdown.color = new Color(37f / 255, 224f / 255, 237f / 255);
        }
        else if (cutDown >= 5)
        {
            txtCutdown.color = new Color(233f / 255, 204f / 255, 0f / 255);
        }
        else
        {
            if (!gameControl.isTimeCritical)
            {
                gameControl.isTimeCritical = true;
                AimTimeCritica();
            }
            txtCutdown.color = new Color(235f / 255, 47f / 255, 10f / 255);
        }
        // The method re-invokes itself each time it runs, so the label refreshes every 0.2
        // seconds.
        Invoke("RefreshLastTime", 0.2f);
    }

    /// <summary>
    /// Flashes the timeout overlay with a 0.375 s fade-in and a 0.375 s fade-out, looped 7 times
    /// for 5.25 s in total; the sequence is auto-killed when it completes.
    /// </summary>
    public void AimTimeCritica()
    {
        imgTimeOutFade.gameObject.SetActive(true);
        Tween tweenShow = imgTimeOutFade.DOFade(1.0f, .375f);
        tweenShow.SetEase(Ease.OutQuad);
        Tween tweenClose = imgTimeOutFade.DOFade(0.0f, .375f);
        tweenShow.SetEase(Ease.OutQuad);

        Sequence seqence = DOTween.Sequence();
        seqence.Append(tweenShow);
        seqence.Append(tweenClose);
        seqence.SetLoops(7);
        seqence.SetAutoKill();
    }

    override public void BeginGame()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        // Resumes the target's movement, then warns the player if the bow is out of range.
        gameControl.bridle.GetComponent<BridleManager>().movement.GetComponent<TargetMovement>().ResumeMove();
        if(!gameControl.isBowInRange)
        {
            BowOutRangePrompt();
        }
    }

    public override void ShowPassTarget(int index, int order = 0)
    {
        // passCount is the inherited counter that AwakeProc resets. The index arrives zero-based,
        // but the mission flag is numbered from 1.
        passCount++;
        RefreshMissionTargetFlag(index + 1);
        RefreshTargetComplete();
        ShowPassMissionTarget(index, order);
    }

}
