/*
 * Drives the main menu canvas. On every enable it resets shared UI state through UIBaseManager and
 * registers four button highlight objects as particles. It also lays out the video-reward button
 * by whether a video can show and whether its cooldown runs, fills the training and mission
 * progress counters, and starts a five-second online-status polling loop plus a one-frame-delayed
 * sign-in check. Update keeps the reward button's cooldown look in step with CDManager, and the
 * mode buttons set GameDataManager.gameMode before pushing the matching select canvas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class MenuUiManager : MonoBehaviour
{
    /// <summary>
    /// Shown behind the settings border when it opens, and hidden again on close or when Escape is
    /// pressed.
    /// </summary>
    public GameObject palMask;
    public Button btnMusicInSet;
    public Button btnSoundInSet;
    public Button btnTrain;
    public Button btnMissions;
    public Button btnOlympics;
    public Button btnAdv;
    public Button btnEquipShop;
    public Button btnOffline;
    public Button btnGiftBox;
    public Button btnClassic;
    public TopUiManager topUiManager;
    public SignUi signUi;

    public Button btnReload;

    public Image palProtected;

    public CoinsShopUi coinsShopUi;

    Text txtTest;
    Text txtCDForAdv;
    Vector3 initSettingPos;
    /// <summary>
    /// Records whether the reward button currently shows its cooldown panel, so Update switches the
    /// panels and effect only when the cooldown starts or ends, not on every frame.
    /// </summary>
    bool isSetCd;         //是否需要设置 CD

    public List<GameObject> particleList;
    private bool isInit;

    /// <summary>
    /// Set once the recharge-gift prompt has been shown, so later enables of this same component
    /// don't show it again.
    /// </summary>
    private bool isGiftPlay;

    void OnEnable()
    {
        // The full setup runs on each activation, so counters, cooldown look and online state are
        // rebuilt every time the menu comes back.
        UiInit();
    }

    void OnDisable()
    {
        UIBaseManager.OnDisableProc();
        // Stops the polling chain started by DoRefreshOnline along with any pending sign-in or
        // hide coroutine; the next OnEnable starts a fresh chain.
        StopAllCoroutines();
    }

    //CheckIsOnline
    bool CheckIsOnline()
    {
        // Only tests whether the device reports any network route; it does not show that a game
        // server answers.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Repeats the reward-button, counter and online setup of UiInit, without the reload button,
    /// protection panel, sprite-frame setup, gift prompt or sign-in check.
    /// </summary>
    void OnEnableProc()
    {
        UIBaseManager.UiInit(palMask.GetComponent<Image>());
        InitParticles();
        txtCDForAdv = btnAdv.transform.Find("imgCdBtm").Find("txtCutdown").GetComponent<Text>();
        btnAdv.transform.Find("txtReward").GetComponent<Text>().text = GameConfig.goldPerAdv.ToString() + " COINS!";
        SpriteAnimation btnAdvEffect = btnAdv.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
        if (GameSDKManager.s_instance.CanShowVideo())
        {
            btnAdv.gameObject.SetActive(true);
            //计算Adv的Cd
            if (CDManager.IsAdvGoldInCD())
            {
                CDManager.CheckCDForAdvGold();
                btnAdv.interactable = !CDManager.IsAdvGoldInCD();
                btnAdv.transform.Find("imgCdBtm").gameObject.SetActive(true);
                btnAdv.transform.Find("imgNoCdBtm").gameObject.SetActive(false);
                isSetCd = true;
                btnAdvEffect.stop();
            }
            else
            {
                btnAdv.transform.Find("imgCdBtm").gameObject.SetActive(false);
                btnAdv.transform.Find("imgNoCdBtm").gameObject.SetActive(true);
                isSetCd = false;
                btnAdvEffect.play();
            }
        }
        else
        {
            btnAdv.gameObject.SetActive(false);
        }

        float deltaSec = CDManager.CalSurplusTimeForAdvTime();
        txtCDForAdv.text = CDManager.TransToDataTime(deltaSec);

        btnTrain.transform.Find("txtPercent").GetComponent<Text>().text = GameDataManager.GetUnlockTrainLev() - 1 + "/" + GameDataManager.totalTrainLevel.ToString();
        int missionCount = MissionDataManager.GetMissionCount();
        int missionFinishCount = missionCount - MissionDataManager.GetUncompleteMissionCount();
        btnMissions.transform.Find("txtPercent").GetComponent<Text>().text = missionFinishCount + "/" + missionCount;
        DoRefreshOnline();
    }

    void UiInit()
    {
        // The reload button is shown only when both test flags are true; every other combination
        // hides it.
        if (GameConfig.isTestInAndrior)
        {
            if (GameConfig.isTestData)
            {
                btnReload.gameObject.SetActive(true);
            }
            else
            {
                btnReload.gameObject.SetActive(false);
            }
        }
        else
        {
            btnReload.gameObject.SetActive(false);
        }

        UIBaseManager.UiInit(palMask.GetComponent<Image>());
        InitParticles();
        palProtected.gameObject.SetActive(true);
        
        // The protection panel is shown and then hidden by a coroutine after 0.5 seconds of real
        // setup time.
        StartCoroutine(UIBaseManager.HideObjDelay(0.5f, palProtected.gameObject));
        txtCDForAdv = btnAdv.transform.Find("imgCdBtm").Find("txtCutdown").GetComponent<Text>();
        btnAdv.transform.Find("txtReward").GetComponent<Text>().text = GameConfig.goldPerAdv.ToString() + " COINS!";
        SpriteAnimation btnAdvEffect = btnAdv.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
        // Frames are loaded into the effect here, before the branch below calls play or stop on
        // it.
        btnAdvEffect.InitSpriteFrame (SpriteFrameManager.advSpriteFrame, true, 15, 1f);
        // With no video available the whole reward button is hidden; otherwise the cooldown state
        // picks the bottom panel and whether the effect animates.
        if (GameSDKManager.s_instance.CanShowVideo ()) {
            btnAdv.gameObject.SetActive (true);
            //计算Adv的Cd
            if (CDManager.IsAdvGoldInCD()) {
                // The state is read again after CheckCDForAdvGold, so interactable follows that
                // check; if it then reports no cooldown, isSetCd is still true and Update's else
                // branch swaps the panels back on its next frame.
                CDManager.CheckCDForAdvGold ();
                btnAdv.interactable = !CDManager.IsAdvGoldInCD ();
                btnAdv.transform.Find ("imgCdBtm").gameObject.SetActive (true);
                btnAdv.transform.Find ("imgNoCdBtm").gameObject.SetActive (false);
                isSetCd = true;
                btnAdvEffect.stop ();
            } else {
                btnAdv.transform.Find ("imgCdBtm").gameObject.SetActive (false);
                btnAdv.transform.Find ("imgNoCdBtm").gameObject.SetActive (true);
                isSetCd = false;
                btnAdvEffect.play ();
            }
        } else {
            btnAdv.gameObject.SetActive (false);
        }
        
        // The countdown text is filled whatever the branch, so the CD panel already holds current
        // text when it first shows.
        float deltaSec = CDManager.CalSurplusTimeForAdvTime ();
        txtCDForAdv.text = CDManager.TransToDataTime (deltaSec);

        // One is subtracted from the unlocked level before display, and the int subtraction
        // happens before string joining: unlock level 4 with totalTrainLevel 20 reads 3/20.
        btnTrain.transform.Find ("txtPercent").GetComponent<Text> ().text = GameDataManager.GetUnlockTrainLev () - 1 + "/" + GameDataManager.totalTrainLevel.ToString ();
        int missionCount = MissionDataManager.GetMissionCount ();
        // Finished missions are total minus uncompleted: 12 missions with 5 uncompleted reads
        // 7/12.
        int missionFinishCount = missionCount - MissionDataManager.GetUncompleteMissionCount ();
        btnMissions.transform.Find ("txtPercent").GetComponent<Text> ().text = missionFinishCount + "/" + missionCount;
        
        // isGiftPlay limits this prompt to the first enable that finds a recharge gift.
        if (topUiManager.CheckHasRechargeGift() && !isGiftPlay) {
            isGiftPlay = true;
            topUiManager.TellPlayerOpenGift();
        }
        
        DoRefreshOnline ();

        StartCoroutine(InitSignDelay());
    }

    IEnumerator InitSignDelay()
    {
        // Waits one frame so the sign-in check runs after the rest of this enable's setup.
        yield return null;
        // The recharge-gift push is tried only when CheckSignin returns false.
        if (!signUi.CheckSignin())
        {
            topUiManager.CheckPushRechargeGift();
        }
    }

    void InitParticles()
    {
        // A fresh list is built on every call, replacing any earlier contents before it is handed
        // to UIBaseManager.
        particleList = new List<GameObject>();
        GameObject olMaskObj = btnOlympics.transform.Find("z_xzanniu_1").gameObject;
        GameObject classicMaskObj = btnClassic.transform.Find("z_xzanniu_2").gameObject;
        GameObject trainMaskObj = btnTrain.transform.Find("z_xzanniu_3").gameObject;
        GameObject missionMaskObj = btnMissions.transform.Find("z_xzanniu_4").gameObject;
        particleList.Add(olMaskObj);
        particleList.Add(classicMaskObj);
        particleList.Add(trainMaskObj);
        particleList.Add(missionMaskObj);
        UIBaseManager.SetParticles(particleList);
        // The four highlight objects are registered and then hidden at once.
        UIBaseManager.ShowParticles(false, -1);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape hides the settings mask here and leaves the rest of the back handling to
            // UIBaseManager.EspaseProc.
            palMask.SetActive(false);
            UIBaseManager.EspaseProc();
        }

        //计算Cd 状态
        if (CDManager.IsAdvGoldInCD())
        {
            // While the cooldown runs, the check and the countdown text update every frame, but
            // the panels are switched only on the first such frame.
            CDManager.CheckCDForAdvGold();
            if (!isSetCd)
            {
                btnAdv.interactable = !CDManager.IsAdvGoldInCD();
                btnAdv.transform.Find("imgCdBtm").gameObject.SetActive(true);
                btnAdv.transform.Find("imgNoCdBtm").gameObject.SetActive(false);
                isSetCd = true;
            }
            float deltaSec = CDManager.CalSurplusTimeForAdvTime();
            txtCDForAdv.text = CDManager.TransToDataTime(deltaSec);
        }
        else if(isSetCd)
        {
            isSetCd = false;
            btnAdv.interactable = !CDManager.IsAdvGoldInCD();
            btnAdv.transform.Find("imgCdBtm").gameObject.SetActive(false);
            btnAdv.transform.Find("imgNoCdBtm").gameObject.SetActive(true);
            SpriteAnimation btnAdvEffect = btnAdv.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
            btnAdvEffect.play();
        }
    }

    //进入 训练模式
    public void ClickBtnTrain(string sceneName)
    {
        // sceneName is not read; this has the same effect as ClickBtnTrainEnd.
        GameDataManager.gameMode = GameMode.train;
        UIBaseManager.PushAndGotoCvs("cvsTrainSelect", true, false);
    }

    //进入 任务模式
    public void ClickBtnMission(string sceneName)
    {
        GameDataManager.gameMode = GameMode.mission;
        UIBaseManager.PushAndGotoCvs("cvsMissionSelect", true, false);
    }

    //设置声音
    public void ClickBtnSound()
    {
        MusicManager.ChangeSoundEnable();
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
    }

    //设置音轨
    public void ClickBtnMusic()
    {
        // Unlike ClickBtnMusicInSet this does not update any button sprite.
        MusicManager.ChangeMusicEnable();
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
    }

    public void KillSelf(GameObject obj)
    {
        Destroy(obj);
    }

    /// <summary>
    /// Completion handler for the test sequence; it destroys the text that clickBtnTestTween looked
    /// up.
    /// </summary>
    void FadeOutFinish()
    {
        Destroy(txtTest.gameObject);
    }

    /// <summary>
    /// The sequence slides the text to x 0 over one second, then fades it over the next second,
    /// while the scale-to-3 and 180 degree rotation tweens inserted at 1 s run alongside the fade,
    /// two seconds in all.
    /// </summary>
    public void clickBtnTestTween()
    {
        txtTest = GameObject.Find("txtTestTween").GetComponent<Text>();
        Sequence testTween = DOTween.Sequence();
        Tween mTween1 = txtTest.rectTransform.DOLocalMoveX(0, 1f).SetUpdate(true).SetEase(Ease.OutBack);
        Tween mTween2 = txtTest.DOFade(0, 1f).SetEase(Ease.Linear).OnComplete(FadeOutFinish);
        Tween mTween3 = txtTest.rectTransform.DOScale(3, 1f).SetEase(Ease.Linear);
        Tween mTween4 = txtTest.rectTransform.DORotate(Vector3.forward * 180f, 1f, RotateMode.Fast).SetEase(Ease.Linear);
        testTween.Append(mTween1);
        testTween.Append(mTween2);
        testTween.Insert(1f, mTween3);
        testTween.Insert(1f, mTween4);
        testTween.OnComplete(FadeOutFinish);
    }

    //打开设置界面
    public void ClickBtnSetting()
    {
        // isBottomBan works as the shared open flag for this border: set on open and cleared on
        // close, so repeated taps neither push nor pop it twice.
        if (UIBaseManager.isBottomBan == true)
        {
            return;
        }
        palMask.SetActive(true);
        UIBaseManager.isBottomBan = true;
        UIBaseManager.PushBorder("palSetting", BorderShowMode.flyFromTop, null);
    }

    public void ClickCloseSetting()
    {
        if (UIBaseManager.isBottomBan == false)
        {
            return;
        }
        UIBaseManager.isBottomBan = false;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        palMask.SetActive(false);
        UIBaseManager.PopBorder();

        UIBaseManager.HideParticles(true);
    }

    /// <summary>
    /// overrideSprite is swapped instead of sprite, so the button's base sprite stays as set; true
    /// picks shezhi_2, false picks shezhi_1.
    /// </summary>
    public void SetBtnMask(Button button, bool isOn)
    {
        if (isOn)
        {
            button.GetComponent<Image>().overrideSprite = Resources.Load("ArcherySprite/public/shezhi_2", typeof(Sprite)) as Sprite;
        }
        else
        {
            button.GetComponent<Image>().overrideSprite = Resources.Load("ArcherySprite/public/shezhi_1", typeof(Sprite)) as Sprite;
        }
    }

    //设置声音
    public void ClickBtnSoundInSet()
    {
        MusicManager.ChangeSoundEnable();
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        // The state is read after the toggle, so the sprite matches the value just set.
        SetBtnMask(btnSoundInSet, MusicManager.isSoundEnable);
    }

    //设置音轨
    public void ClickBtnMusicInSet()
    {
        MusicManager.ChangeMusicEnable();
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        SetBtnMask(btnMusicInSet, MusicManager.isMusicEnable);
    }

    public void ClickBtnRecharge(string sceneName)
    {
    }

    public void ClickBtnEquipShop()
    {
    }

    /// <summary>
    /// Shows the imgSelect child and recolours the name image; CancleSelectButton undoes both.
    /// </summary>
    private void SelectButton(Button btn)
    {
        btn.transform.Find("imgSelect").gameObject.SetActive(true);
        btn.transform.Find("imgName").GetComponent<Image>().color = new Color(255, 255, 255);
    }

    private void CancleSelectButton(Button btn)
    {
        btn.transform.Find("imgSelect").gameObject.SetActive(false);
        btn.transform.Find("imgName").GetComponent<Image>().color = new Color(0, 0, 0);
    }


    /// <summary>
    /// Press handlers come in sets: Began scales the button up through MakeBtnScale, Cancel scales
    /// it back, End performs the action.
    /// </summary>
    public void ClickBtnTrainBegan()
    {
        UIBaseManager.MakeBtnScale(btnTrain, true);
    }
    public void ClickBtnTrainCancel()
    {
        UIBaseManager.MakeBtnScale(btnTrain, false);
    }
    public void ClickBtnTrainEnd()
    {
        GameDataManager.gameMode = GameMode.train;
        UIBaseManager.PushAndGotoCvs("cvsTrainSelect", true, false);
    }

    public void ClickBtnMissionBegan()
    {
        UIBaseManager.MakeBtnScale(btnMissions, true);
    }
    public void ClickBtnMissionCancel()
    {
        UIBaseManager.MakeBtnScale(btnMissions, false);
    }
    public void ClickBtnMissionEnd()
    {
        GameDataManager.gameMode = GameMode.mission;
        UIBaseManager.PushAndGotoCvs("cvsMissionSelect", true, false);
    }
    public void ClickBtnOlympicsBegan()
    {
        UIBaseManager.MakeBtnScale(btnOlympics, true);
    }
    public void ClickBtnOlympicsCancel()
    {
        UIBaseManager.MakeBtnScale(btnOlympics, false);
    }
    public void ClickBtnOlympicsEnd()
    {
        GameDataManager.gameMode = GameMode.rush;
        UIBaseManager.PushAndGotoCvs("cvsRushSelect", true, false);
    }
    public void ClickBtnAdvBegan()
    {
        UIBaseManager.MakeBtnScale(btnAdv, true);
    }

    public void ClickBtnClassicBegan()
    {
        UIBaseManager.MakeBtnScale(btnClassic, true);
    }
    public void ClickBtnClassicCancel()
    {
        UIBaseManager.MakeBtnScale(btnClassic, false);
    }
    public void ClickBtAdvCancel()
    {
        UIBaseManager.MakeBtnScale(btnAdv, false);
    }

    /// <summary>
    /// Taps during a running cooldown do nothing beyond the click sound.
    /// </summary>
    public void ClickBtnAdvEnd()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        //观看视频获得金币
        if (!CDManager.IsAdvGoldInCD())
        {
            if (GameSDKManager.s_instance.CanShowVideo())
            {
                // The cooldown and the disabled, CD-panel look are set before the video is
                // requested; the gold itself is granted only in AdvForGoldCallback.
                CDManager.SetAdvGoldCD();
                //设置CD
                float deltaSec = CDManager.CalSurplusTimeForAdvTime();
                txtCDForAdv.text = CDManager.TransToDataTime(deltaSec);
                btnAdv.interactable = false;
                btnAdv.transform.Find("imgCdBtm").gameObject.SetActive(true);
                btnAdv.transform.Find("imgNoCdBtm").gameObject.SetActive(false);
                isSetCd = true;
                GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForGold, this);

                SpriteAnimation btnAdvEffect = btnAdv.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
                btnAdvEffect.stop();
            }
            else
            {
                // With no video available, a prompt image starts 50 units above the button and is
                // destroyed after 3 seconds.
                Vector3 beginPos = btnAdv.transform.localPosition + new Vector3(0, 50, 0);
                Image flagImg = UIBaseManager.ImageArrMoveUp("imgFlagProm", transform, 50, true, beginPos);
                Destroy(flagImg.gameObject, 3f);
            }
        }

    }

    //观看视频获得金币
    public void AdvForGoldCallback()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.reward);
        // Grants goldPerAdv, the same amount shown on the button label, then calls the coin shop's
        // RechargeEvent.
        GameDataManager.ChangeGold(GameConfig.goldPerAdv);
        coinsShopUi.RechargeEvent();

        // Logs the reward as a video bonus with the gold amount.
        UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, (int)BonusType.video, string.Empty, string.Empty, GameConfig.goldPerAdv, 0);
    }

    //观看视频获得金币
    public void AdvForGoldFailedCallback()
    {
        // Shows the failed-video prompt on the reward button; the cooldown started in
        // ClickBtnAdvEnd is left running.
        UIBaseManager.PromptViewAdvFailed(btnAdv.gameObject);
    }

    //进入 练习模式
    public void ClickBtnClassic()
    {
        GameDataManager.gameMode = GameMode.classicsolo;
        UIBaseManager.PushAndGotoCvs("cvsClassicSelect", true, false);
    }

    /// <summary>
    /// Shows counts at once, then starts the polling loop; each enable starts it again, and
    /// OnDisable stops it.
    /// </summary>
    private void DoRefreshOnline()
    {
        if (CheckIsOnline())
        {
            // Its return value is ignored here: the online labels are set whatever it returns,
            // unlike the first pass of RefreshOnline.
            CDManager.CheckRefreshOnlineCount();
            SetClassicOnline();
            SetTimeOnline();
        }
        else
        {
            SetClassicOffline();
            SetTimeOffline();
        }
        StartCoroutine(RefreshOnline(5f));
    }

    private void SetClassicOnline()
    {
        btnClassic.interactable = true;
        // The label shows the online count for classic solo; SetTimeOnline does the same for rush
        // on btnOlympics.
        btnClassic.transform.Find("txtType").GetComponent<Text>().text = CDManager.GetTotalOnlineCount(GameMode.classicsolo).ToString();
        Image wifiImg = btnClassic.transform.Find("imgOnline").GetComponent<Image>();
        wifiImg.sprite = Resources.Load("ArcherySprite/mainmenu/pvp_wifi", typeof(Sprite)) as Sprite;
        Image wifiImgOffLine = btnClassic.transform.Find("imgOffLine").GetComponent<Image>();
        wifiImgOffLine.gameObject.SetActive(false);
    }

    private void SetTimeOnline()
    {
        btnOlympics.interactable = true;
        btnOlympics.transform.Find("txtType").GetComponent<Text>().text = CDManager.GetTotalOnlineCount(GameMode.rush).ToString();
        Image wifiImg = btnOlympics.transform.Find("imgOnline").GetComponent<Image>();
        wifiImg.sprite = Resources.Load("ArcherySprite/mainmenu/pvp_wifi", typeof(Sprite)) as Sprite;
        Image wifiImgOffLine = btnOlympics.transform.Find("imgOffLine").GetComponent<Image>();
        wifiImgOffLine.gameObject.SetActive(false);
    }

    private void SetClassicOffline()
    {
        btnClassic.interactable = false;
        // Offline, the count is replaced by a placeholder and the button is made non-interactable.
        btnClassic.transform.Find("txtType").GetComponent<Text>().text = ("????");
        Image wifiImg = btnClassic.transform.Find("imgOnline").GetComponent<Image>();
        wifiImg.sprite = Resources.Load("ArcherySprite/mainmenu/ne_ty_wifi3", typeof(Sprite)) as Sprite;
        Image wifiImgOffLine = btnClassic.transform.Find("imgOffLine").GetComponent<Image>();
        wifiImgOffLine.gameObject.SetActive(true);
    }

    private void SetTimeOffline()
    {
        btnOlympics.interactable = false;
        btnOlympics.transform.Find("txtType").GetComponent<Text>().text = ("????");
        Image wifiImg = btnOlympics.transform.Find("imgOnline").GetComponent<Image>();
        wifiImg.sprite = Resources.Load("ArcherySprite/mainmenu/ne_ty_wifi3", typeof(Sprite)) as Sprite;
        Image wifiImgOffLine = btnOlympics.transform.Find("imgOffLine").GetComponent<Image>();
        wifiImgOffLine.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each pass waits delay seconds. Offline always sets the offline look; online rewrites the
    /// labels when CheckRefreshOnlineCount returns true or isForce is set. Only the first pass
    /// after DoRefreshOnline has isForce false; after that, labels are rewritten every five
    /// seconds.
    /// </summary>
    IEnumerator RefreshOnline(float delay, bool isForce=false)
    {
        yield return new WaitForSeconds(delay);
        if (CheckIsOnline())
        {
            if (CDManager.CheckRefreshOnlineCount())
            {
                SetClassicOnline();
                SetTimeOnline();
            }
            else
            {
                if (isForce)
                {
                    SetClassicOnline();
                    SetTimeOnline();
                }
            }
        }
        else
        {
            SetClassicOffline();
            SetTimeOffline();
        }
        // Chains a new coroutine instead of looping, so the polling continues until OnDisable
        // stops all coroutines.
        StartCoroutine(RefreshOnline(5f, true));
    }

    public void ClickBtnReload()
    {
        // Clears the reload flag before switching to the loading scene.
        GameDataManager.isReloadOver = false;
        SceneOperator.GotoScene("loading");
    }
     
}
