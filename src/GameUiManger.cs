/*
 * Drives the training HUD around GameControl's shot status. AwakeProc resolves every panel and
 * text once. StartProc fills the target rows of the pause and finish borders and the level header.
 * The public methods below then update flags, counters and borders as play goes on: pause and
 * resume, target announcements, the extra-arrow offer and the challenge's AI wait. Pausing and
 * resuming share the isPause flag, so GameControl's status is saved once per pause and then
 * restored. Every lookup goes through Child and Find, which return null for a missing panel or
 * path, so most steps skip quietly when a prefab lacks an element.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD of a training level ("prefeb/game/core/TrainUiController"), base of the mission HUD: level
/// and score, target flags and rows, the pause and finish borders, the extra-arrow offer and the
/// challenge's wait for the AI players. Fields left empty in the prefab are looked up by name.
/// </summary>
public class GameUiManger : GameUiBaseManager
{
    // Looked up: "SenceInit", "cvsGame"; under cvsPause (else cvsGame): palPause/palTargetInPause, palFinish/{palTargetInFinish, txtResult, txtRank}; children of this HUD: btnPauseGame, btmGameData/{palTagetScore/txtTargetDesc1|txtTargetDesc2, btmDistance/txtDistanceData}, palMission/imgTarget1..3, txtLev, txtTarget (score), txtPassTarget, txtBowOutRange, palExtraArrow/{txtCost, txtGold}, palWaitAi/txtWaitAi; target rows imgBtmTarget1..3/{txtTarget, txtTargetData, imgTargetPass}.
    public GameObject btmGameData;
    public GameObject cvsPause;
    public GameObject palFinish;
    public GameObject palMission;
    public GameObject palExtraArrow;
    public GameObject palWaitAi;
    public Image palTargetInFinish;
    public Image palTargetInPause;
    public Text txtLev;
    public Text txtTarget;
    /// <summary>
    /// Targets counted as met. Each ShowPassTarget call adds one, RefreshTargetComplete shows it,
    /// and AwakeProc zeroes it.
    /// </summary>
    public int passCount;
    /// <summary>
    /// Arrows added for each purchase in ClickBtnBuyExtraArrow.
    /// </summary>
    public int extraArrowCount = 1;

    /// <summary>
    /// The Unity messages only forward to the Proc methods, which hold the work and can be
    /// overridden.
    /// </summary>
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
        UpdateProc();
    }

    protected override void AwakeProc()
    {
        // SenceInit and its gameController are dereferenced at once, so both must exist when this
        // HUD wakes.
        gameSenceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        gameControl = gameSenceInitor.gameController.GetComponent<GameControl>();
        isGameUiClick = false;
        isPause = false;
        passCount = 0;
        sizeScreen.x = Screen.width;
        sizeScreen.y = Screen.height;
        if (panelMask != null)
        {
            LightBackgroud(panelMask);
        }
        // cvsGame is found first because it stands in for an empty cvsPause, and the pause, finish
        // and button lookups below search under it.
        cvsGame = GameObject.Find("cvsGame");
        if (cvsPause == null)
        {
            cvsPause = cvsGame;
        }
        // palPause is always looked up again, while the fields below keep any prefab assignment;
        // the borders inside palPause and palFinish are resolved only after their parents.
        palPause = Child(cvsPause, "palPause");
        palFinish = palFinish != null ? palFinish : Child(cvsPause, "palFinish");
        palMission = palMission != null ? palMission : Child(gameObject, "palMission");
        btmGameData = btmGameData != null ? btmGameData : Child(gameObject, "btmGameData");
        palExtraArrow = palExtraArrow != null ? palExtraArrow : Child(gameObject, "palExtraArrow");
        palWaitAi = palWaitAi != null ? palWaitAi : Child(gameObject, "palWaitAi");
        palTargetInFinish = palTargetInFinish != null ? palTargetInFinish : Find<Image>(palFinish, "palTargetInFinish");
        palTargetInPause = palTargetInPause != null ? palTargetInPause : Find<Image>(palPause, "palTargetInPause");
        txtLev = txtLev != null ? txtLev : Find<Text>(gameObject, "txtLev");
        txtTarget = txtTarget != null ? txtTarget : Find<Text>(gameObject, "txtTarget");
        if (btnPauseGame == null)
        {
            // Searched in this HUD first, then on cvsGame.
            btnPauseGame = Find<Button>(gameObject, "btnPauseGame") ?? Find<Button>(cvsGame, "btnPauseGame");
        }
        if (virualJoy == null)
        {
            // true includes inactive children, so a joystick disabled in the prefab is still
            // found.
            virualJoy = GetComponentInChildren<AcheryVirtualJoy>(true);
        }
    }

    protected override void StartProc()
    {
        if (palPause != null)
        {
            // The pause border's resting position is recorded before any MoveToCenter, and
            // ResumeGame sends the border back to its height.
            initPausePos = palPause.transform.localPosition;
        }
        if (palTargetInFinish != null)
        {
            // The finish border's target rows are written once here; reflushFinishBoder later only
            // adds the passed marks.
            SetTargetBorder(palTargetInFinish);
        }
        InitPauseBorder();
        // Applies the passed marks to the pause border before it is first shown.
        reflushPauseBoder();
        LoadSelfHead();
        LoadGameBorder();
        CheckIsTryEquip();
        // false puts the banner at the bottom.
        GameSDKManager.s_instance.ShowBannerToTop(false);
    }

    // Escape toggles the pause while the pause button is offered.
    protected void UpdateProc()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Resume is checked first. The pause button is hidden while paused, so the second
            // branch cannot fire during a pause.
            if (isPause)
            {
                ClickBtnResumeEnd();
            }
            else if (btnPauseGame != null && btnPauseGame.gameObject.activeSelf)
            {
                ClickBtnPauseEnd();
            }
        }
    }

    protected override void LoadGameBorder()
    {
        GameLevData levData = GameDataManager.GetGameLevData();
        if (txtLev != null)
        {
            txtLev.text = "STAGE " + GameDataManager.curTrainLevel;
        }
        RefreshScoreUi();
        // Up to three flags. With two targets, imgTarget1 and imgTarget2 show and imgTarget3
        // hides. Every flag starts on renwu_1, and RefreshMissionTargetFlag switches single flags
        // to renwu_2.
        for (int i = 1; i <= 3; i++)
        {
            GameObject objTarget = Child(palMission, "imgTarget" + i);
            if (objTarget != null)
            {
                objTarget.SetActive(i <= levData.gameTargetList.Count);
                objTarget.GetComponent<Image>().overrideSprite = Resources.Load("ArcherySprite/mission/renwu_1", typeof(Sprite)) as Sprite;
            }
        }
        Text txtTargetProg = Find<Text>(btmGameData, "palTagetScore/txtTargetDesc2");
        if (txtTargetProg != null)
        {
            // Next to txtTargetDesc1, which holds passCount, the pair reads, for example, "1 / 3".
            txtTargetProg.text = " / " + levData.gameTargetList.Count;
        }
        RefreshTargetComplete();
    }

    public override void ResetDistanceShow(float distance)
    {
        Text txtDistance = Find<Text>(btmGameData, "btmDistance/txtDistanceData");
        if (txtDistance != null)
        {
            txtDistance.text = GetShowDistance(distance) + "m";
        }
    }

    public override void BeginGame()
    {
        // Starts the target's movement for the round.
        gameControl.bridle.GetComponent<BridleManager>().movement.GetComponent<TargetMovement>().ResumeMove();
        if (!gameControl.isBowInRange)
        {
            BowOutRangePrompt();
        }
    }

    public void BowOutRangePrompt()
    {
        GameObject obj = Child(gameObject, "txtBowOutRange");
        if (obj != null)
        {
            obj.SetActive(true);
            StartCoroutine(UIBaseManager.HideObjDelay(2f, obj));
        }
    }

    public void RefreshScoreUi()
    {
        if (txtTarget != null)
        {
            txtTarget.text = RingsManager.totalScore.ToString();
        }
    }

    public override void ShowPassTarget(int index, int order = 0)
    {
        // Each call counts one target, so a target reported twice counts twice. index is 0-based:
        // target 0 turns flag imgTarget1.
        passCount++;
        RefreshMissionTargetFlag(index + 1);
        RefreshTargetComplete();
        ShowPassMissionTarget(index, order);
    }

    // slot is 1-based: the flag "imgTarget<slot>" turns to the passed sprite.
    public void RefreshMissionTargetFlag(int slot)
    {
        GameObject objTarget = Child(palMission, "imgTarget" + slot);
        if (objTarget != null)
        {
            objTarget.GetComponent<Image>().overrideSprite = Resources.Load("ArcherySprite/mission/renwu_2", typeof(Sprite)) as Sprite;
        }
    }

    public void RefreshTargetComplete()
    {
        Text txtComplete = Find<Text>(btmGameData, "palTagetScore/txtTargetDesc1");
        if (txtComplete != null)
        {
            txtComplete.text = passCount.ToString();
        }
    }

    // Announces a target met during play; several at once follow each other by order.
    public void ShowPassMissionTarget(int index, int order)
    {
        GameObject obj = Child(gameObject, "txtPassTarget");
        if (obj != null)
        {
            // The 1.5 s step matches the 1.5 s handed to HideObjDelay on the shared text. Order 0
            // shows at once, order 1 after 1.5 s and order 2 after 3 s.
            StartCoroutine(ShowPassTargetDelay(obj, index, order * 1.5f));
        }
    }

    IEnumerator ShowPassTargetDelay(GameObject obj, int index, float delay)
    {
        yield return new WaitForSeconds(delay);
        obj.GetComponent<Text>().text = "Complete: " + GameLevTargetManager.GetTargetDescForMission(GameLevTargetManager.GetTargetConf(index));
        obj.SetActive(true);
        // Yielding the enumerator runs the hide delay inside this coroutine.
        yield return UIBaseManager.HideObjDelay(1.5f, obj);
    }

    public void InitPauseBorder()
    {
        if (palTargetInPause != null)
        {
            SetTargetBorder(palTargetInPause);
        }
    }

    public void ReflushPauseBoderForPassTarget()
    {
        // The pause border asks IsPassTarget with isShootOver false; the finish border asks with
        // true.
        MarkPassedTargets(palTargetInPause, false);
    }

    protected virtual void reflushPauseBoder()
    {
        ReflushPauseBoderForPassTarget();
    }

    protected virtual void reflushFinishBoder()
    {
        Text txtResult = Find<Text>(palFinish, "txtResult");
        if (txtResult != null)
        {
            // The verdict comes from the status at the moment of refresh, so the status must be
            // final before the border is shown. Colours are 0–255 components over 255: green
            // 11,159,73 and red 186,5,5.
            bool isSucess = gameControl.getShootStatus() == ShootStatus.Sucess;
            txtResult.text = isSucess ? "PASSED" : "FAILED";
            txtResult.color = isSucess ? new Color(11.0f / 255, 159.0f / 255, 73.0f / 255, 1) : new Color(186.0f / 255, 5.0f / 255, 5.0f / 255, 1.0f);
        }
        MarkPassedTargets(palTargetInFinish, true);
    }

    // One row "imgBtmTarget<n>" per level target: its description and the value to reach.
    protected virtual void SetTargetBorder(Image palTarget)
    {
        // Row n+1 takes target n's description and passData. Rows the prefab lacks are skipped,
        // and rows past the target count keep their prefab state.
        for (int i = 0; i < GameLevTargetManager.GetTargetCount(); i++)
        {
            GameObject row = Child(palTarget.gameObject, "imgBtmTarget" + (i + 1));
            if (row == null)
            {
                continue;
            }
            GameTargetData targetData = GameLevTargetManager.GetTargetConf(i);
            row.SetActive(true);
            Text txtDesc = Find<Text>(row, "txtTarget");
            if (txtDesc != null)
            {
                txtDesc.text = GameLevTargetManager.GetTargetDesc(targetData);
            }
            Text txtData = Find<Text>(row, "txtTargetData");
            if (txtData != null)
            {
                txtData.text = targetData.passData.ToString();
            }
        }
    }

    private void MarkPassedTargets(Image palTarget, bool isShootOver)
    {
        if (palTarget == null)
        {
            return;
        }
        for (int i = 0; i < GameLevTargetManager.GetTargetCount(); i++)
        {
            Image imgPass = Find<Image>(palTarget.gameObject, "imgBtmTarget" + (i + 1) + "/imgTargetPass");
            // Only sets the passed sprite and never clears it, so a mark stays once a check has
            // passed.
            if (imgPass != null && GameLevTargetManager.IsPassTarget(i, isShootOver))
            {
                imgPass.overrideSprite = Resources.Load("ArcherySprite/mission/renwu_2", typeof(Sprite)) as Sprite;
            }
        }
    }

    // Pausing holds the state machine in ShootStatus.pause and stops the target.
    protected override void pauseGame()
    {
        // The guard keeps a second pause from calling saveBefStatus again, which would store pause
        // itself as the state to resume to.
        if (isPause)
        {
            return;
        }
        isPause = true;
        // Saving before switching to pause is what lets resumeStatus return to the interrupted
        // state.
        gameControl.saveBefStatus();
        gameControl.setShootStatus(ShootStatus.pause);
        gameControl.bridleManager.movement.GetComponent<TargetMovement>().PauseMove();
        if (panelMask != null)
        {
            DarkBackgroud(panelMask);
        }
        btnPauseGame.gameObject.SetActive(false);
        reflushPauseBoder();
        if (palPause != null)
        {
            palPause.SetActive(true);
            MoveToCenter(palPause);
        }
    }

    protected override void ResumeGame()
    {
        // With no pause, there is no saved status to restore.
        if (!isPause)
        {
            return;
        }
        isPause = false;
        gameControl.resumeStatus();
        gameControl.bridleManager.movement.GetComponent<TargetMovement>().ResumeMove();
        if (panelMask != null)
        {
            LightBackgroud(panelMask);
        }
        btnPauseGame.gameObject.SetActive(true);
        if (palPause != null)
        {
            // Slides back to the height recorded in StartProc.
            MoveToTop(palPause, initPausePos.y);
        }
    }

    // Quit from the pause border: back to the training select screen.
    public override void BackUiLayer()
    {
        GameSDKManager.s_instance.HideBanner();
        MusicManager.StopMusic();
        MusicManager.PlayMusic(0);
        gameControl.CheckHasAsync("cvsTrainSelect");
        // Tracked as a loss, with the level data read before the status turns gameOver.
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Lose, GameDataManager.GetGameLevData().umengID, string.Empty, 0, 0);
        gameControl.setShootStatus(ShootStatus.gameOver);
    }

    public override void FinishPassTargetGame()
    {
        ShowFinishBorder();
    }

    public override void ShowFinishTrainProc()
    {
        ShowFinishBorder();
    }

    private void ShowFinishBorder()
    {
        // Text and marks are refreshed before the border appears.
        reflushFinishBoder();
        if (palFinish != null)
        {
            palFinish.SetActive(true);
            MoveToCenter(palFinish);
        }
    }

    // ---- extra arrows: offered once when the last arrow leaves the level unpassed ----
    public void RefershExtralArrowBorder()
    {
        Text txtCost = Find<Text>(palExtraArrow, "txtCost");
        if (txtCost != null)
        {
            txtCost.text = GameConfig.castForExtralArrow.ToString();
        }
        Text txtGold = Find<Text>(palExtraArrow, "txtGold");
        if (txtGold != null)
        {
            txtGold.text = GameDataManager.gold.ToString();
        }
    }

    public void ShowExtraArrowBorder()
    {
        // Without the panel, the offer counts as refused and the level finishes.
        if (palExtraArrow == null)
        {
            ClickBtnRefuseExtraArrow();
            return;
        }
        if (panelMask != null)
        {
            DarkBackgroud(panelMask);
        }
        palExtraArrow.SetActive(true);
    }

    // Pays castForExtralArrow gold for extraArrowCount more arrows and plays on.
    public void ClickBtnBuyExtraArrow()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // ChangeGold refuses when gold would drop below zero. With 80 gold and a cost of 100,
        // nothing is paid and the offer is treated as refused.
        if (!GameDataManager.ChangeGold(-GameConfig.castForExtralArrow))
        {
            ClickBtnRefuseExtraArrow();
            return;
        }
        HideExtraArrowBorder();
        // The arrows are added and the camera sent back to the target before the status moves to
        // nextRound.
        gameControl.arrowCountManager.arrowCount += extraArrowCount;
        gameControl.cameraManager.isCameraToBridleMoving = true;
        gameControl.setShootStatus(ShootStatus.nextRound);
    }

    public void ClickBtnRefuseExtraArrow()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        HideExtraArrowBorder();
        gameControl.setShootStatus(ShootStatus.finish);
    }

    private void HideExtraArrowBorder()
    {
        if (panelMask != null)
        {
            LightBackgroud(panelMask);
        }
        if (palExtraArrow != null)
        {
            palExtraArrow.SetActive(false);
        }
    }

    // ---- challenge: waiting for the simulated players ----
    public void ShowWaitAiPal()
    {
        if (palWaitAi != null)
        {
            palWaitAi.SetActive(true);
        }
    }

    public void WaitingForAi()
    {
        Text txtWait = Find<Text>(palWaitAi, "txtWaitAi");
        if (txtWait != null)
        {
            // The cast binds before %. At Time.time 7.4, 7 % 3 = 1 gives "Waiting..", so
            // successive calls cycle one to three dots each second.
            txtWait.text = "Waiting" + new string('.', 1 + (int)Time.time % 3);
        }
    }

    public void WaitingForAiEnd()
    {
        if (palWaitAi != null)
        {
            palWaitAi.SetActive(false);
        }
    }

    public void NoticeWaitAiOk()
    {
        Text txtRank = Find<Text>(palFinish, "txtRank");
        if (txtRank != null)
        {
            // The rank is written first because ShowFinishBorder does not touch txtRank.
            txtRank.text = "RANK " + ChallengeDataManager.rank;
        }
        ShowFinishBorder();
    }

    private static GameObject Child(GameObject parent, string path)
    {
        // A null parent or a missing path gives null, so lookups inside absent panels fall through
        // instead of throwing.
        Transform t = parent != null ? parent.transform.Find(path) : null;
        return t != null ? t.gameObject : null;
    }

    private static T Find<T>(GameObject parent, string path) where T : Component
    {
        GameObject obj = Child(parent, path);
        return obj != null ? obj.GetComponent<T>() : null;
    }
}
