/*
 * Drives the mission list screen, rebuilding one item per entry of MissionDataManager's current
 * pool and reacting to rewards, skips and pool refreshes. Each enable caches layout state, makes
 * sure the pool is not empty and rebuilds the list; the skip and refresh flows then change the
 * data through MissionDataManager before they rebuild or reorder the items. Reward effects spawn
 * many short-lived icons, and a share of those are tracked as index-aligned tween and object lists
 * that Update prunes. Sprite animations on the items are grouped through SpriteFrameManager's
 * batch, so they are reset, filled and replayed together.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System;

public class MissionUIManager : MonoBehaviour
{
    public GameObject contentMissions;
    public GameObject missionItem;
    public GameObject txtAllMissionFinished;
    public GameObject imgAwardModel;
    public GameObject imgStrenthModel;
    
    public Canvas cvsMission;

    public Text txtGold;
    public Text txtExp;

    public Text txtTicket;

    public Image palPayForSkip;

    public Image palMask;
    public Image palMaskMission;

    public Image palAdv;

    public int curIndex;

    public Button btnAdvForFlush;

    /// <summary>
    /// Blocks repeated skip clicks; it is set on a skip attempt and cleared two seconds later by
    /// RestroeSkipDelay, whatever the outcome.
    /// </summary>
    bool isSkiping;

    public Button btnSkipAdv;

    public TopUiManager topUiManager;
	public Text txtComplete;

	/// <summary>
	/// Local position of the skip panel captured on enable; the skip flows slide the panel back to
	/// this Y to hide it.
	/// </summary>
	Vector3 posPalSkip;

	/// <summary>
	/// Parallel to listImgAward: entry i of both lists belongs to the same award icon, so they must
	/// always be added and removed together.
	/// </summary>
	List<Tween> listTween;
	List<GameObject> listImgAward;

    List<int> curMissionsPool;

    public BuyEquipPush buyEquipPush;

	// Use this for initialization
	void OnEnable ()
    {
        InitUi();
	}
	
    void OnDisable()
    {
        UIBaseManager.OnDisableProc();
    }

    /// <summary>
    /// Runs on every enable, so all lists and the cached panel position are rebuilt each time the
    /// screen opens.
    /// </summary>
    void InitUi()
    {
        UIBaseManager.UiInit(palMask);
        isSkiping = false;

        posPalSkip = palPayForSkip.transform.localPosition;

        listTween = new List<Tween>();
		listImgAward = new List<GameObject>();
		curMissionsPool = MissionDataManager.GetCurMissionsPool();
		// An empty pool is regenerated once before loading, so the list has entries to build on
		// open.
		if(curMissionsPool.Count == 0){
			MissionDataManager.GenerateBitchMission();
			curMissionsPool = MissionDataManager.GetCurMissionsPool();
		}
        LoadMissionItems();
        // The purchase prompt check waits half a second after the list is built.
        StartCoroutine(CheckPushDelay(0.5f));
    }

    IEnumerator CheckPushDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        buyEquipPush.CheckPush();
    }
	
	// Update is called once per frame
	void Update () 
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIBaseManager.EspaseProc();
            return;
        }
        
        // The index only advances when nothing is removed, because RemoveAt shifts the next entry
        // into slot i; removing from both lists keeps them aligned.
        for(int i=0;i<listTween.Count;)
	    {
		    if(listTween[i].target == null)
		    {
			    Destroy(listImgAward[i]);
				listTween.RemoveAt(i);
			    listImgAward.RemoveAt(i);
		    }
		    else{
			    i++;
		    }
	    }
		
	}

    /// <summary>
    /// A video must be available for either advert button to show; the refresh panel also needs
    /// MissionDataManager to allow a refresh.
    /// </summary>
    void CheckShowAdvButton(){
        if(GameSDKManager.s_instance.CanShowVideo()){
            palAdv.gameObject.SetActive(MissionDataManager.CanReflushMission());
            btnSkipAdv.gameObject.SetActive(true);
        }
        else{
            palAdv.gameObject.SetActive(false);
            btnSkipAdv.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the whole list from curMissionsPool, so callers must refresh that field first.
    /// </summary>
    void LoadMissionItems()
    {
        if(curMissionsPool.Count == 0){
            txtAllMissionFinished.SetActive(true);
        }
        else{
            txtAllMissionFinished.SetActive(false);
        }
        CheckShowAdvButton();

        // Destroy is deferred to the end of the frame, so childCount and GetChild indices stay
        // stable while this loop runs.
        for (int i = 0; i < contentMissions.transform.childCount; i++)
        {
            GameObject oldMissionItem = contentMissions.transform.GetChild(i).gameObject;
            Destroy(oldMissionItem);
        }
        SpriteFrameManager.ResetBatch();
        // Item i gets mission index i, matching the position of its entry in the pool.
        for (int i = 0; i < curMissionsPool.Count; i++)
        {
            GameObject newMissionItem = Instantiate(missionItem);
            newMissionItem.transform.SetParent(contentMissions.transform, false);
            MissionItemManager mm = newMissionItem.GetComponent<MissionItemManager>();
            mm.SetMissionIdx(i);
            
            SpriteAnimation sa = newMissionItem.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
            sa.InitSpriteFrame(SpriteFrameManager.missionTargetFrame, true, 15, 1f);
            SpriteFrameManager.BatchAdd(sa);

            mm.SetItemContent();
        }
        // Every item's effect was added to the fresh batch above, so all of them start together
        // here.
        SpriteFrameManager.BatchPlay();
    }

    IEnumerator InitMissionEffectDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        for(int i = 0; i < curMissionsPool.Count; i++ ){
            
        }
    }

    /// <summary>
    /// Completed count is derived, for example 5 missions with 2 incomplete shows "3/5".
    /// </summary>
    void RefreshCompleteCount(){
		int total = MissionDataManager.GetMissionCount();
        int incompleteCount = MissionDataManager.GetUncompleteMissionCount();
		int completedCount = total - incompleteCount;
		txtComplete.text = completedCount.ToString()+"/"+total.ToString();
	}

    /// <summary>
    /// Renumbers every child except the one at index, so later items move down by one; with
    /// children 0 to 3 and index 1, child 2 becomes 1 and child 3 becomes 2, matching the pool once
    /// that mission is removed.
    /// </summary>
    public void ReOrderMissionItems(int index)
    {
		int newIndex = 0;
        for (int i = 0; i < contentMissions.transform.childCount; i++)
        {
			if(index != i){
				GameObject go = contentMissions.transform.GetChild(i).gameObject; 
				MissionItemManager mm = go.GetComponent<MissionItemManager>();
				mm.SetMissionIdx(newIndex);
				newIndex ++; 
			}
		}
    }

    
    
    void AwardDiamondeforeMission()
    {
        GameDataManager.ChangeDiamond(GameConfig.awardDiamPerMissionPool);
        //显示奖励
        Vector3 localPosCvs = transform.localPosition;
        StartCoroutine(ShowAwardProcess(localPosCvs,AwardType.diamond,GameConfig.awardDiamPerMissionPool));
    }

	/// <summary>
	/// Grants one ticket, shows it rising from the btmTicket marker, then builds a new mission set
	/// after 1.5 seconds, roughly when the 1.5-second ticket popup is removed.
	/// </summary>
	void AwardTicketBeforeMission(){
		GameDataManager.ChangeTicket(1);
        txtTicket.text = GameDataManager.ticket.ToString();
        //显示奖励
        Vector3 initPos = transform.Find("txtFinishAward").Find("btmTicket").position;
        showAwardTicket(initPos);
        Invoke("GenerateNewMissionItems", 1.5f);
			
	}
	
	/// <summary>
	/// Called by name through Invoke, so renaming it would stop the delayed call.
	/// </summary>
	void GenerateNewMissionItems(){
	    MissionDataManager.GenerateBitchMission();
	    curMissionsPool = MissionDataManager.GetCurMissionsPool();
        LoadMissionItems();
        UmengTrack.Track(UmengTrack.TRACK_ID.MissionsRound,0,"finish_missions","",0,0);
	}

    public void BackToMainMenu()
    {
        UIBaseManager.BackAndHideCvs(false);
    }

    /// <summary>
    /// Result handler for the refresh video, and also called directly when the SDK is off or after
    /// a delay once the pool empties.
    /// </summary>
    public void ReflushMissionsCallback()
    {
        MissionDataManager.GenerateBitchMission();
        curMissionsPool = MissionDataManager.GetCurMissionsPool();
	    LoadMissionItems();
        CheckShowAdvButton();
        UmengTrack.Track(UmengTrack.TRACK_ID.MissionsRound,0,"vedio_reflush","",0,0);
    }

    public void ReflushMissionsFailedCallback()
    {
        UIBaseManager.PromptViewAdvFailed(btnAdvForFlush.gameObject);
        CheckShowAdvButton();
    }

    /// <summary>
    /// Pops the reward text from a scale of 0.1 to 1 in 0.5 seconds, then fades it over 1.5
    /// seconds; the 2-second delete matches the end of that sequence.
    /// </summary>
    public void ShowReceiveReward()
    {
        Text txtGetReward = ResourceManager.CreateUiObj("txtGetReward").GetComponent<Text>();
        txtGetReward.transform.SetParent(transform, false);

        Sequence sequence = DOTween.Sequence();
        txtGetReward.gameObject.SetActive(true);
        txtGetReward.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        Tween tween = txtGetReward.transform.DOScale(1.0f, 0.5f).SetUpdate(true).SetEase(Ease.InOutBack);

        Tween tween2 = txtGetReward.DOFade(0.0f, 1.5f).SetEase(Ease.InQuad);

        sequence.Append(tween);
        sequence.Append(tween2);
        sequence.SetAutoKill();

        StartCoroutine(DeletetReceiveReward(txtGetReward.gameObject));
    }

    IEnumerator DeletetReceiveReward(GameObject txtGetReward)
    {
        yield return new WaitForSeconds(2.0f);
        Destroy(txtGetReward);
    }

    /// <summary>
    /// If any current mission's bit is set in MissionDataManager's bitmap, only the reward prompt
    /// shows; otherwise the pool refresh is offered through a video, called directly when the SDK
    /// is off, or a temporary prompt is shown when no video is available.
    /// </summary>
    public void ViewAdvForReflushMissions(){
        List<int> curMissions = MissionDataManager.GetCurMissionsPool();
        bool allMissionCompelete = true;
        for(int i = 0;i<curMissions.Count;i++){
            if(BitMapManager.GetBitmap( MissionDataManager.GetBitMaps(), curMissions[i])){
                allMissionCompelete = false;
                break;
            }
        }
        if (allMissionCompelete)
        {
            if (GameSDKManager.s_instance.CanShowVideo())
            {
                if (GameConfig.isUseSDK)
                {
                    GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForReflushMissionPool, this);
                }
                else
                {
                    ReflushMissionsCallback();
                }
                    


            }
            else
            {
                // The prompt is placed 50 units right and 30 up from the refresh button and
                // destroyed after 3 seconds.
                Vector3 initpos = btnAdvForFlush.transform.localPosition + new Vector3(50, 30, 0);

                Image img = UIBaseManager.ImageArrMoveUp("imgFlagProm", btnAdvForFlush.transform.parent, 50.0f, true, initpos);
                Destroy(img.gameObject, 3);
            }
        }
        else
        {
            ShowReceiveReward();
        }
        
    }

    /// <summary>
    /// Stops the grid from repositioning items for 0.6 seconds, so remaining items hold their
    /// places while a removed item fades out.
    /// </summary>
    public void UnEnableContentGrid()
    {
        contentMissions.GetComponent<GridLayoutGroup>().enabled = false;
        Invoke("EnableContentGrid", 0.6f);
    }

    void EnableContentGrid()
    {
        contentMissions.GetComponent<GridLayoutGroup>().enabled = true;
    }

    public void AwardGoldEvent(int index)
    {
        StartCoroutine(AwardGoldOneByOne(index));
    }

    /// <summary>
    /// Balances and grants gold and experience and removes the mission before any animation, then
    /// spawns 30 icons, one per frame, at a random X within half the screen width less 10, for
    /// example ±530 on a 1080-wide screen, each falling to Y -10 in 0.3 to 0.8 seconds.
    /// </summary>
    IEnumerator AwardGoldOneByOne(int index)
    {
        int awardImgCount = 30;
        float flyDistance = Screen.height;
        float posXRange = Screen.width / 2 - 10;

        MusicManager.PlaySoundWithEvent(SoundEvent.reward, -1);

        int awardGold = GameLevTargetManager.BalanceMissionReward(index);
        MissionDataManager.RemoveMissionAfterAward(index);
        GameDataManager.ChangeGold(awardGold);
        GameDataManager.ChangeExp(Mathf.FloorToInt(GameConfig.expMission * EquipDataManager.GetPropAdd(PropType.skill)));
        for (int i = 0; i < awardImgCount; i++)
        {
            GameObject imgAward = Instantiate(imgAwardModel);
            imgAward.transform.SetParent(cvsMission.transform, false);
            float initPosX = UnityEngine.Random.Range(-posXRange, posXRange);
            imgAward.transform.position = imgAward.transform.position + new Vector3(initPosX, 0, 0);
            float time = UnityEngine.Random.Range(0.3f, 0.8f);
            Tween tween = imgAward.GetComponent<Image>().rectTransform.DOMoveY(-10.0f, time, false).SetEase(Ease.Linear);
            // These icons are not destroyed here; Update removes them once their tween's target
            // reads as null.
            listTween.Add(tween);
            listImgAward.Add(imgAward);
            yield return null;
        }
        // Level-up checks and text updates run only after all 30 frames of icons have spawned.
        GameEventManager.CheckHasEvent(GameEventType.levup,GetComponent<LevelUpSubscriber>());
        GameEventManager.CheckHasEvent(GameEventType.firstLevup, GetComponent<FirstLevupSubscriber>());
        txtGold.text = GameDataManager.gold.ToString();
	    txtExp.text = GameDataManager.exp.ToString();
        UmengTrack.Track(UmengTrack.TRACK_ID.Bonus,(int)BonusType.single,string.Empty,string.Empty,awardGold,0);
    }
    /// <summary>
    /// The X range is divided by the screen scale, converting pixel sizes into canvas units. The
    /// award is taken from the mission's award type, and the mission is removed only after its data
    /// has been read and the award granted.
    /// </summary>
    public void RecharSuccess(int index)
    {
        float flyDistance = -(Screen.height / 2 + 10);
        float posXRange = Screen.width / 2 - 10;

        posXRange = posXRange / GameDataManager.screenScale.x;
        flyDistance = flyDistance / GameDataManager.screenScale.y;
        int award = GameLevTargetManager.BalanceMissionAward(index);
        GameDataManager.ChangeExp(Mathf.FloorToInt(GameConfig.expMission * EquipDataManager.GetPropAdd(PropType.skill)));
        txtExp.text = GameDataManager.exp.ToString();
        
        MusicManager.PlaySoundWithEvent(SoundEvent.reward, -1);

        GameLevData levData = MissionDataManager.GetCurMissionData(index);
        MissionDataManager.CheckMissionFinish(levData.id);
        // Award types other than diamond, gold or strength grant only experience.
        if(levData.awardType == (int)AwardType.diamond){
            GameDataManager.ChangeDiamond(award);
            topUiManager.diamondShopUi.RechargeEvent();
        }
        else if(levData.awardType == (int)AwardType.gold){
            GameDataManager.ChangeGold(award);
            topUiManager.coinsShopUi.RechargeEvent();
        }
        else if(levData.awardType == (int)AwardType.strength){
            GameDataManager.ChangeStrenth(award);
            RechargeStrenthEvent();
        }
            

        MissionDataManager.RemoveMissionAfterAward(index);
        UmengTrack.Track(UmengTrack.TRACK_ID.Bonus,(int)BonusType.single,string.Empty,string.Empty,award,0);
    }

    public void RechargeStrenthEvent()
    {
        StartCoroutine(RecharStrenthSuccess());
    }



    /// <summary>
    /// Spawns 50 strength icons, one per frame, at random local X offsets, each falling below the
    /// screen and destroyed 0.1 seconds after its own tween time.
    /// </summary>
    IEnumerator RecharStrenthSuccess()
    {
        int awardImgCount = 50;
        float posXRange = Screen.width / 2 - 10;

        posXRange = posXRange / GameDataManager.screenScale.x;

        for (int i = 0; i < awardImgCount; i++)
        {
            GameObject imgAward = Instantiate(imgStrenthModel);
            imgAward.transform.SetParent(cvsMission.transform, false);
            float initPosX = UnityEngine.Random.Range(-posXRange, posXRange);
            imgAward.transform.localPosition = imgAward.transform.localPosition + new Vector3(initPosX, 0, 0);
            float time = UnityEngine.Random.Range(0.3f, 0.8f);
            float posY = -Screen.height - 30;
            Tween tween = imgAward.GetComponent<Image>().rectTransform.DOLocalMoveY(posY, time, false).SetEase(Ease.Linear);

            StartCoroutine(UIBaseManager.DestroyObjDelay(time+0.1f,imgAward));

            yield return null;
        }



    }



    public void showAwardTicket(Vector3 initPos)
    {
        StartCoroutine(ShowAwardTicketProcess(initPos));
    }

    /// <summary>
    /// Waits one frame before the popup is created.
    /// </summary>
    IEnumerator ShowAwardTicketProcess(Vector3 initPos)
    {
        yield return null;
        //领取奖励
        Image btmTicket = UIBaseManager.ImageArrMoveUp("btmTicket", transform, 50.0f, true, initPos);

        StartCoroutine(RemoveGmoDelay(btmTicket.gameObject, 1.5f));
    }

    /// <summary>
    /// Shows the award popup, removes it after 1.5 seconds and asks the top bar to refresh the
    /// currency of that type.
    /// </summary>
    IEnumerator ShowAwardProcess(Vector3 initPos,AwardType type,int award)
    {
        yield return null;
        //领取奖励
        Image btmAward = UIBaseManager.AwardPromMoveUp(transform, 75.0f, type, award, initPos);

        StartCoroutine(RemoveGmoDelay(btmAward.gameObject, 1.5f));
        topUiManager.RereshCurrencyDelay(type);
    }

    public IEnumerator DestroyObjDelay(float delay,GameObject obj){
        yield return new WaitForSeconds(delay);
        Destroy(obj);
    }

    IEnumerator RemoveGmoDelay(GameObject objToRemove, float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        Destroy(objToRemove);
    }

    void Compelete()
    {
        Debug.Log("tween compelete");
    }

    /// <summary>
    /// Slides the skip panel to local Y 0 and shows the mask that blocks the mission list behind
    /// it.
    /// </summary>
    public void ShowSkipPal(){
        palPayForSkip.gameObject.SetActive(true);
        Tween tween = palPayForSkip.rectTransform.DOLocalMoveY(0, 0.5f, false).SetEase(Ease.OutBack);
        palMaskMission.gameObject.SetActive(true);
    }

    /// <summary>
    /// Tries to spend the skip cost in diamonds; if ChangeDiamond reports failure, the diamond shop
    /// opens and no mission is skipped.
    /// </summary>
    public void ClickSkipYes(){
        if(isSkiping ){
            return;
        }
        isSkiping = true;
        StartCoroutine(RestroeSkipDelay(2.0f));
        if(GameDataManager.ChangeDiamond(-GameConfig.skipDimondNeed)){
            
            MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
            topUiManager.ReflushDiamond();
            ViewAdvForSkipMissionCallback();
        }else{
            topUiManager.ClickDiamondShop();
        }
    }

    /// <summary>
    /// Without the SDK the skip is granted at once; with it, completion is left to the video
    /// callback.
    /// </summary>
    public void ClickSkipViewAdv(){
        if(isSkiping){
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        isSkiping = true;
        StartCoroutine(RestroeSkipDelay(2.0f));
        if (GameConfig.isUseSDK)
        {
            GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForSkipMission, this);
        }
        else
        {
            ViewAdvForSkipMissionCallback();
        }
            
    }

    /// <summary>
    /// Order matters: mission data is read before removal, and the items are renumbered before the
    /// pool entry is removed so item indices match the shortened pool. The child at curIndex is
    /// still the skipped item because no child has been destroyed yet, and it is removed by its own
    /// fade-out.
    /// </summary>
    public void ViewAdvForSkipMissionCallback(){
        GameLevData levData = MissionDataManager.GetCurMissionData(curIndex);
        MissionDataManager.FinishOneMission(levData.id);
        ReOrderMissionItems(curIndex);
        MissionDataManager.RemoveMissionAfterAward(curIndex);
        UnEnableContentGrid();
        txtGold.text = GameDataManager.gold.ToString();
        GameObject go = contentMissions.transform.GetChild(curIndex).gameObject;
        MissionItemManager mm = go.GetComponent<MissionItemManager>();
        mm.DeleteAfterFadeOut();
        Tween tween = palPayForSkip.rectTransform.DOLocalMoveY(posPalSkip.y, 0.5f, false).SetEase(Ease.InBack);
        palMaskMission.gameObject.SetActive(false);
        // Either refreshes the pool after 2 seconds when it has become empty, or replays the
        // target animations after 1.5 seconds.
        CheckRefreshMission();
        UmengTrack.Track(UmengTrack.TRACK_ID.Missions,0,"skip",levData.umengID,0,0);
        SpriteFrameManager.BatchPlay();
        CheckShowAdvButton();
        MissionDataManager.SkipAMission();
    }

    public void SkipMissionFailedCallback()
    {
        UIBaseManager.PromptViewAdvFailed(btnSkipAdv.gameObject);
        CheckShowAdvButton();
    }

    IEnumerator RestroeSkipDelay(float delay){
        yield return new WaitForSeconds(delay);
        isSkiping = false;
    }

     //跳过购买界面点击取消
    public void ClickSkipNo(){
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        Tween tween = palPayForSkip.rectTransform.DOLocalMoveY(posPalSkip.y, 0.5f, false).SetEase(Ease.InBack);
        palMaskMission.gameObject.SetActive(false);
        SpriteFrameManager.BatchPlay();
    }

    void SelectButton(Button btn)
    {
        btn.transform.Find("imgSelect").gameObject.SetActive(true);
        btn.transform.Find("imgNameSelect").gameObject.SetActive(true);
        btn.transform.Find("imgMarkSelect").gameObject.SetActive(true);
    }

    void CancleSelectButton(Button btn)
    {
        btn.transform.Find("imgSelect").gameObject.SetActive(false);
        btn.transform.Find("imgNameSelect").gameObject.SetActive(false);
        btn.transform.Find("imgMarkSelect").gameObject.SetActive(false);
    }

    public void ClickBtnReflushBegan()
    {
        UIBaseManager.MakeBtnScale(btnAdvForFlush,true);
    }

    public void ClickBtnReflushCancel()
    {
        UIBaseManager.MakeBtnScale(btnAdvForFlush, false);
    }

    /// <summary>
    /// Unlike ViewAdvForReflushMissions, this path neither checks mission bits nor checks isUseSDK
    /// before asking the SDK for a video.
    /// </summary>
    public void ClickBtnReflush()
    {
        if (GameSDKManager.s_instance.CanShowVideo())
        {
            GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForReflushMissionPool, this);
        }
        else
        {
            UIBaseManager.PromptViewAdvFailed(btnAdvForFlush.gameObject);
        }
    }

    public IEnumerator RefreshMissionsDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        ReflushMissionsCallback();
    }

    public void CheckRefreshMission()
    {
        if (MissionDataManager.GetCurMissionsPool().Count == 0)
        {
            StartCoroutine(RefreshMissionsDelay(2.0f));
        }
        else
        {
            StartCoroutine(RepalyMissionTargetDelay(1.5f));
        }
    }

    IEnumerator RepalyMissionTargetDelay(float delay){
        yield return new WaitForSeconds(delay);

        SpriteFrameManager.BatchPlay();
    }

    /// <summary>
    /// Runs the same level-up checks that follow a gold award, for callers that change experience
    /// elsewhere.
    /// </summary>
    public void CheckHasLevupEvent()
    {
        GameEventManager.CheckHasEvent(GameEventType.levup, GetComponent<LevelUpSubscriber>());
        GameEventManager.CheckHasEvent(GameEventType.firstLevup, GetComponent<FirstLevupSubscriber>());
    }
}
