/*
 * Runs one row of the mission list. SetMissionIdx stores the row's index into MissionDataManager's
 * current missions, and SetItemContent uses it to fill the targets, reward icon and amount, title
 * and finish state. Start looks up the MissionUIManager by object name, which the skip and award
 * handlers use. Claiming the reward hands the index to MissionUIManager and fades the whole row
 * out before destroying it.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;
using DG.Tweening;

public class MissionItemManager : MonoBehaviour
{
    public MissionUIManager missionUIManager;
    private int index;
    /// <summary>
    /// Set on the first RemoveAfterAward call so the award and removal run only once while the row
    /// fades.
    /// </summary>
    private bool isDeleting;

    // Use this for initialization
    void Start()
    {
        missionUIManager = GameObject.Find("MissionUiController").gameObject.GetComponent<MissionUIManager>();
    }

    public void delete()
    {
        Destroy(gameObject);
    }

    public void DeleteAfterFadeOut()
    {
        // Only the root image's fade destroys the row; the child fades share its 0.5 second
        // length, so everything vanishes together.
        Tween tween = GetComponent<Image>().DOFade(0, 0.5f).SetEase(Ease.Linear).OnComplete(delete);
        Image[] retImgs = GetComponentsInChildren<Image>();
        for (int idx = 0; idx < retImgs.Length; ++idx)
        {
            Tween childTween = retImgs[idx].GetComponent<Image>().DOFade(0, 0.5f).SetEase(Ease.Linear);
        }
        Text[] retTexts = GetComponentsInChildren<Text>();
        for (int idx = 0; idx < retTexts.Length; ++idx)
        {
            Tween childTween = retTexts[idx].GetComponent<Text>().DOFade(0, 0.5f).SetEase(Ease.Linear);
        }
    }

    public void SetMissionIdx(int missionIdx)
    {
        this.index = missionIdx;
    }

    public void CheckFinish(bool isFinish)
    {
        GameObject retBtn = transform.Find("btnFinish").gameObject;
        GameObject startBtn = transform.Find("btnStart").gameObject;
        GameObject skipBtn = transform.Find("btnSkip").gameObject;
        // A finished row shows only btnFinish; an unfinished one shows start and skip.
        retBtn.SetActive(isFinish);
        startBtn.SetActive(!isFinish);
        skipBtn.SetActive(!isFinish);
        skipBtn.GetComponent<Button>().interactable = !isFinish;
    }

    public void SetItemContent()
    {
        GameLevData retLevData = MissionDataManager.GetCurMissionData(index);
        
        Text retTargetText = transform.Find("txtTarget").GetComponent<Text>();
        StringBuilder retSB = new StringBuilder();
        for (int idx = 0; idx < retLevData.gameTargetList.Count; ++idx)
        {
            // Targets are joined one per line with no trailing newline: two targets become A,
            // newline, B.
            if (idx != 0)
            {
                retSB.Append("\n");
            }
            retSB.Append(GameLevTargetManager.GetTargetDescForMission(retLevData.gameTargetList[idx]));
        }
        retTargetText.text = retSB.ToString();
        Image awardImg = transform.Find("imgGold").GetComponent<Image>();
        UIBaseManager.SetAwardTypeSprite((AwardType)(retLevData.awardType), ref awardImg);
        int retGold = GameLevTargetManager.BalanceMissionReward(index);
        Text retGoldText = transform.Find("txtGold").GetComponent<Text>();
        retGoldText.text = "x " + retGold.ToString();
        Text levText = transform.Find("txtMissionIdx").GetComponent<Text>();
        // The title shows the mission id plus one, so id 0 reads CHALLENGE1.
        levText.text = "CHALLENGE" + (MissionDataManager.GetCurMissionData(index).id + 1).ToString();
        // Finish state is the bit for this mission's id in MissionDataManager's bitmap.
        CheckFinish(BitMapManager.GetBitmap(MissionDataManager.GetBitMaps(), retLevData.id));
    }


    /*当用户点击进入关卡的时候就进行刷新当前的目标项目*/
    public void GotoGameCallBack()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        MissionDataManager.curIndex = index;
        GameLevTargetManager.ResetTargetData();
        SceneOperator.GotoScene("Loading");
    }

    public void RemoveAfterAward()
    {
        if (!isDeleting)
        {
            SpriteFrameManager.BatchStop();
            isDeleting = true;
            // Read before RecharSuccess removes this row's mission from the pool.
            string umengID = MissionDataManager.GetCurMissionData(index).umengID;
            missionUIManager.RecharSuccess(index);
            missionUIManager.ReOrderMissionItems(index);
            missionUIManager.UnEnableContentGrid();
            DeleteAfterFadeOut();
            missionUIManager.CheckRefreshMission();
            missionUIManager.CheckHasLevupEvent();

            UmengTrack.Track(UmengTrack.TRACK_ID.Missions, 0, "complete", umengID, 0, 0);
        }
    }


    public void ClickSkipBtn()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // The row index is stored on MissionUIManager before the skip payment border opens.
        missionUIManager.curIndex = index;
        UIBaseManager.PushBorder("palPayForSkip", BorderShowMode.flyFromTop, null);
        missionUIManager.palMaskMission.gameObject.SetActive(true);
        SpriteFrameManager.BatchStop();
    }
}
