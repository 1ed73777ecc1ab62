/*
 * Runs the training-level screen. On each enable it resets shared UI state, registers the screen's
 * particle object and starts two delayed checks. While certain named borders are current, those
 * checks keep waiting; after that, one opens the level-entry border if a start callback is
 * pending, and the other runs the equipment push. Playing either spends one strength, flies a
 * strength icon onto the play button and then loads the loading scene, or hands this object to a
 * rewarded-video call. isPlaying and isViewVideo block repeated taps: isPlaying is cleared only on
 * enable, and isViewVideo also by either video method.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TranlevUiManager : MonoBehaviour {
    public Image    palMask;
    public GameObject   palEnterLevel;
    public BuyEquipPush buyEquipPush;
    public Image    palPrepareMask;

    // components
    public TrainLeveBtnManager levBtnManager;
    public TopUiManager topUiManager;

    // private members
    private    bool isPlaying;
    /// <summary>
    /// Set while a video is requested and cleared by ViewVedioForTrainSuccess or
    /// ViewVedioForTrainFailed, so a second tap cannot request another video.
    /// </summary>
    private     bool isViewVideo;

    // levborder
    Vector3     initLevBorderPos;

    // Use this for initialization
    void OnEnable()
    {
        UIBaseManager.UiInit(palMask);
        // Cleared on every enable, because a re-shown screen must accept a play tap again.
        isPlaying = false;
        isViewVideo = false;

        // The tx_gk_mb child is registered with the shared UI manager and hidden at once;
        // ClickBtnLeveBorder shows it and ClickCloseLeveBorder hides it again.
        List<GameObject> particleList = new List<GameObject>();
        particleList.Add(transform.Find("tx_gk_mb").gameObject);
        UIBaseManager.SetParticles(particleList);
        UIBaseManager.HideParticles(false, -1);

        levBtnManager.OnEnableProc();
        initLevBorderPos = palEnterLevel.transform.localPosition;    // get border position

        // For a new training the prepare mask covers the screen until CheckNextCallback hides it
        // 1.2 s later; otherwise it is hidden at once.
        if (GameDataManager.isNewTraining)
        {
            palPrepareMask.gameObject.SetActive(true);
            StartCoroutine(CheckNextCallback(1.2f));
        }
        else StartCoroutine(CheckNextCallback(0.0f));

        StartCoroutine(CheckPushDelay(0.8f));
    }

    private void OnDisable()
    {
        UIBaseManager.OnDisableProc();
    }

    /// <summary>
    /// Hides the prepare mask, then retries every 0.1 s while palAdvForDouble or palPushBuyEquip is
    /// the current border. Once neither is current and a start callback is pending, it opens the
    /// level border and marks the callback done. For example, if the buy-equip push opened at 0.8
    /// s, the level border waits until that push closes.
    /// </summary>
    private System.Collections.IEnumerator CheckNextCallback(float delay)
    {
        yield return new WaitForSeconds(delay);

        palPrepareMask.gameObject.SetActive(false);

        BorderInfo borderInfo = UIBaseManager.GetCurBorderInfo();
        if(borderInfo != null)
        {
            if(borderInfo.name == "palAdvForDouble" || borderInfo.name == "palPushBuyEquip")
            {
                // The current run ends right after scheduling the retry, so only one copy of the
                // check is ever pending.
                StartCoroutine(CheckNextCallback(0.1f));
                yield break;
            }
            else if(UIBaseManager.IsNeedStartCallBack())
            {
                ClickBtnLeveBorder();
                UIBaseManager.ExecNeedStartCallBackEnd();
            }

        }
        else if(UIBaseManager.IsNeedStartCallBack())
        {
            ClickBtnLeveBorder();
            UIBaseManager.ExecNeedStartCallBackEnd();
        }
    }

    /// <summary>
    /// Waits only on palAdvForDouble before asking buyEquipPush to check its push, so the push can
    /// open while the level border is still pending.
    /// </summary>
    private System.Collections.IEnumerator CheckPushDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        BorderInfo borderInfo = UIBaseManager.GetCurBorderInfo();
        if(borderInfo != null)
        {
            if(borderInfo.name == "palAdvForDouble")
            {
                StartCoroutine(CheckPushDelay(0.1f));
                yield break;
            }
            else buyEquipPush.CheckPush();  // push
        }
        else buyEquipPush.CheckPush();  // push
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // The mask is hidden before the shared escape handling runs, so it does not stay over
            // the screen.
            palMask.gameObject.SetActive (false);
            UIBaseManager.EspaseProc();
        }
    }

    public void ClickBackBtn()
    {
        UIBaseManager.BackAndHideCvs(false);
        return;
    }

    public void ClickEquipShopBtn()
    {
        UIBaseManager.PushAndGotoCvs("cvsEquipShop", true, false);
        return;
    }

    // play Game
    public void ClickPlayBtn()
    {
        // The click sound plays even when the tap is then ignored.
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);

        if(isPlaying) return;

        // If no strength can be spent, the strength button's handler is run instead, and isPlaying
        // stays false.
        if(CDManager.CastOneStrenth())
        {
            isPlaying = true;

            topUiManager.BeginCheckStrenthRestroe();

            ShowPlayTraining();     // play animation

            // umeng track use strenth
            StrengthData data = RechargeDataManager.GetStrengthData(0);
            // Tracked value of one strength, e.g. price 6 for a pack of count 3 gives 2.
            float price = data.price / data.count;
            UmengTrack.Track(UmengTrack.TRACK_ID.UseProp, 1, "strenth", string.Empty, price, 0);
        }
        else
        {
            // goto progress page refresh btnshow
            topUiManager.ClickBtnStrength();
        }
    }

    // vedio view
    public void ViewVedioForTrainSuccess()
    {
        isViewVideo = false;
        // A successful video leads to the same scene load as a normal play, but spends no
        // strength.
        GameLevTargetManager.ResetTargetData();

        string nextScene = "loading";
        SceneOperator.GotoScene(nextScene);
    }

    public void ViewVedioForTrainFailed()
    {
        isViewVideo = false;
        Button btn = palEnterLevel.transform.Find("btnPlayWithVedio").GetComponent<Button>();
        // The failure flag rises from 50 units above the video button and is destroyed after 3
        // seconds.
        Vector3 pos = btn.transform.localPosition + new Vector3(0, 50, 0);
        Image img = UIBaseManager.ImageArrMoveUp ("imgFlagProm", btn.transform.parent, 50, true, pos);
        Destroy (img.gameObject, 3);
    }

    public void ClickPlayWithVedioBtn()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);

        if(isViewVideo)
            return;

        isViewVideo = true;
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTrain, this);
    }

    public void ShowPlayTraining()
    {
        // let strenth fly to play leve boraerStr

        // strenth fly
        Image imgFly = topUiManager.btnStrength.transform.Find("imgStrength").GetComponent<Image>();
        GameObject target = palEnterLevel.transform.Find("btnPlay").Find("imgStrength").gameObject;
        // The strength icon is cloned and flown to btnPlay/imgStrength over 0.5 s, and the sound
        // below is timed to its arrival.
        UIBaseManager.CloneFlyToTargetObj(imgFly.gameObject, target, this, 0.5f, false);

        // sound
        StartCoroutine(MusicManager.PlaySoundWithEvent(0.5f, SoundEvent.classicCupAppear, -1));

        // Timeline after the tap: the icon lands at 0.5 s, the flash appears at 0.8 s and the
        // scene loads at 1.6 s.
        StartCoroutine(PlayGameDealy(0.8f));
    }

    private System.Collections.IEnumerator PlayGameDealy(float delay)
    {
        yield return new WaitForSeconds(delay);

        // show flash on strenth
        GameObject particle = palEnterLevel.transform.Find("btnPlay").Find("imgStrength")
                                        .Find("tx_dz_hs").gameObject;
        particle.SetActive(true);

        yield return new WaitForSeconds(0.8f);

        // goto play
        GameLevTargetManager.ResetTargetData();

        SceneOperator.GotoScene("loading");
    }

    public void ResfreshLeveBorder()
    {
        GameLevData gameLevelData = GameDataManager.GetGameLevData();

        // refresh curLeve
        palEnterLevel.transform.Find("txtLev").GetComponent<Text>().text = "STAGE " + GameDataManager.curTrainLevel;

        // refresh star target show
        for(int i = 1; i <= 3; ++i)
        {
            string objName = "imgBtmStar" + i;
            GameObject starTarget = palEnterLevel.transform.Find(objName).gameObject;
            // Star i shows target i-1, so gameTargetList needs at least three entries.
            starTarget.transform.Find("txtScoreNeed").GetComponent<Text>().text = gameLevelData.gameTargetList[i-1].passData.ToString();
        }

        // strenth btn active
        Button btnPlay = palEnterLevel.transform.Find("btnPlay").GetComponent<Button>();
        Button btnPlayWithVedio = palEnterLevel.transform.Find("btnPlayWithVedio").GetComponent<Button>();
        // refresh btn status
        btnPlay.gameObject.SetActive(true);
        btnPlayWithVedio.gameObject.SetActive(false);

        if(GameDataManager.strenth <= 0 && GameSDKManager.s_instance.CanShowVideo())
        {
            btnPlay.gameObject.SetActive(false);
            btnPlayWithVedio.gameObject.SetActive(true);
        }
    }

    // pop
    public void ClickBtnLeveBorder()
    {
        // Refreshing before the push means the border opens with the current stage, targets and
        // button choice.
        ResfreshLeveBorder();   // for show strenth play with video
        palMask.gameObject.SetActive(true);
        UIBaseManager.ShowParticles(false, -1);

        UIBaseManager.PushBorder("palEnterLevel", BorderShowMode.flyFromTop, null);
        return;
    }

    // should be a btn pannel
    public void ClickCloseLeveBorder()
    {
        // Ignored once play has begun, because the scene change is already scheduled.
        if(isPlaying)   return;

        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);

        palMask.gameObject.SetActive(false);
        UIBaseManager.PopBorder();
        
        UIBaseManager.HideParticles(false, -1);
        return;
    }

    // chest view
    public void ClickChestView(int chestId)
    {
        ChestData chestData = ChestDataManager.GetChest(chestId);
        
        // The chest border is created under this screen's parent and must carry a ChestPreview
        // component, which is then filled with the chest's data.
        GameObject newBorder = UIBaseManager.PushNewBorder("palShowChest", 
                                                           transform.parent, 
                                                           BorderShowMode.scaleUp,
                                                           null);
        newBorder.GetComponent<ChestPreview>().SetPreview(chestData);
    }
}
