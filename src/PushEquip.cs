/*
 * Shows the recommended equipment for one equipment type, plus a button that plays a video to
 * grant a timed trial. Init stores the type, fills the panel, and starts UIBaseManager's
 * expiry-check coroutine with this component. ClickBtnAdv requests the video. The success and
 * failure callbacks start the trial or show a prompt. TryEquipRefreshCallback updates the
 * remaining-time text, and TryEquipExpiredCallback hides the panel and switches back to owned
 * equipment.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushEquip : MonoBehaviour
{
    public Button btnViewAdvForEquip;
    public Image pushEquip;
    public GameObject palPropItem;
    public Button btnPushEquip;
    EquipType equipType;
    /// <summary>
    /// Set while a video request is pending. It blocks a second ShowVideo call until one of the
    /// video callbacks clears it.
    /// </summary>
    bool isViewAdv;

    // Use this for initialization
    public void Init(EquipType type)
    {
        equipType = type;
        isViewAdv = false;
        CheckHasEquipPush();
        StartCoroutine(UIBaseManager.CheckTryTimeExpired(0.5f, equipType, this));
    }

    public void CheckHasEquipPush()
    {
        // When no equipment is recommended for this type, the button and the equipment info are
        // left untouched.
        EquipData equipData = EquipDataManager.GetRecommendEquip(equipType);
        if (equipData == null)
        {
            return;
        }
        SetBtnAdvStatus();
        LoadEquipInfo(equipData);
    }

    /// <summary>
    /// The ad button has three states. noUse makes it clickable and animated. inUse disables it and
    /// shows the remaining trial time. Any other status hides the button.
    /// </summary>
    void SetBtnAdvStatus()
    {
        if (EquipDataManager.GetRecommandStatus(equipType) == EquipRecomStatus.noUse)
        {
            btnViewAdvForEquip.interactable = true;
            btnViewAdvForEquip.transform.Find("imgCdBtm").gameObject.SetActive(false);
            btnViewAdvForEquip.transform.Find("imgNoCdBtm").gameObject.SetActive(true);
            SpriteAnimation advAnimation = btnViewAdvForEquip.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
            advAnimation.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15, 1f);
            advAnimation.play();
        }
        else if (EquipDataManager.GetRecommandStatus(equipType) == EquipRecomStatus.inUse)
        {
            btnViewAdvForEquip.interactable = false;
            btnViewAdvForEquip.transform.Find("imgCdBtm").gameObject.SetActive(true);
            btnViewAdvForEquip.transform.Find("imgNoCdBtm").gameObject.SetActive(false);
            Text txtSurplusTime = btnViewAdvForEquip.transform.Find("imgCdBtm").Find("txtCutdown").GetComponent<Text>();
            float curSurplusTime = CDManager.CalEquipTrySurplusTime(equipType);
            txtSurplusTime.text = CDManager.TransToDataTime(curSurplusTime);

            SpriteAnimation advAnimation = btnViewAdvForEquip.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
            advAnimation.stop();
        }
        else
        {
            btnViewAdvForEquip.gameObject.SetActive(false);
        }
    }


    void LoadEquipInfo(EquipData equipData)
    {

        string equipDataPath = "ArcherySprite/EquipShop/";
        equipDataPath += equipData.itemPath;
        Image imgEquip = transform.Find("pushEquip").Find("imgEquip").GetComponent<Image>();
        imgEquip.sprite = Resources.Load(equipDataPath, typeof(Sprite)) as Sprite;




        GameObject palProp = transform.Find("palProp").gameObject;
        // Removes the previous property rows. Destroy is deferred to the end of the frame, so
        // childCount stays fixed during the loop and every child is reached.
        for (int i = 0; i < palProp.transform.childCount; i++)
        {
            Destroy(palProp.transform.GetChild(i).gameObject);
        }
        // Each level entry gets one new row built from the palPropItem template and showing the
        // property name, level and fill.
        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            int propType = equipData.levelDataList[i].propType;

            GameObject propItem = Instantiate(palPropItem);
            propItem.transform.SetParent(palProp.transform, false);
            PropTypeData typeData = EquipDataManager.GetPropTypeData(propType);
            Text txtPropItem = propItem.transform.Find("txtPropItem").GetComponent<Text>();
            txtPropItem.text = typeData.name;
            Slider sldPropItem = propItem.transform.Find("sldPropItem").GetComponent<Slider>();
            // The cast to float avoids integer division: level 3 of 5 gives 0.6 rather than 0.
            sldPropItem.value = (float)equipData.levelDataList[i].level / typeData.levelDataList.Count;
            propItem.transform.Find("txtPercent").GetComponent<Text>().text = "level" + equipData.levelDataList[i].level;
        }
    }

    public void TryEquipExpiredCallback()
    {
        // When the trial ends, the panel is hidden, the recommendation is marked expired, and the
        // best owned equipment of this type becomes the current equipment.
        gameObject.SetActive(false);
        EquipDataManager.ChangeRecommandStatus(equipType, EquipRecomStatus.expired);
        EquipData curEquip = EquipDataManager.GetBestOwnedEquip(equipType);
        EquipDataManager.SetCurEquipId(equipType, curEquip.id);
    }

    public void TryEquipRefreshCallback()
    {
        Text txtSurplusTime = btnViewAdvForEquip.transform.Find("imgCdBtm").Find("txtCutdown").GetComponent<Text>();
        float curSurplusTime = CDManager.CalEquipTrySurplusTime(equipType);
        txtSurplusTime.text = CDManager.TransToDataTime(curSurplusTime);
    }

    public void ClickBtnAdv()
    {
        if (isViewAdv)
        {
            return;
        }
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTryEquip, this);
        isViewAdv = true;
    }

    public void ViewVideoSuccessCallback()
    {
        // After a successful video, the trial starts and the button is refreshed. The recommended
        // equipment is then equipped and a fresh expiry check is started.
        CDManager.BeginTryEquip(equipType);
        SetBtnAdvStatus();
        EquipData curEquip = EquipDataManager.GetRecommendEquip(equipType);
        if (curEquip != null)
        {
            EquipDataManager.SetCurEquipId(equipType, curEquip.id);
            StartCoroutine(UIBaseManager.CheckTryTimeExpired(0.5f, equipType, this));
        }
        isViewAdv = false;
    }

    public void ViewVideoFailedCallback()
    {
        // Shows the failure prompt and clears the flag, so the player can request the video again.
        UIBaseManager.PromptViewAdvFailed(btnViewAdvForEquip.gameObject);
        isViewAdv = false;
    }

    public void ClickBtnAdvBegan()
    {
        UIBaseManager.MakeBtnScale(btnViewAdvForEquip, true);

    }

    public void ClickBtnAdvCancle()
    {
        UIBaseManager.MakeBtnScale(btnViewAdvForEquip, false);
    }

    public void ClickBtnPushEquipBegan()
    {
        UIBaseManager.MakeBtnScale(btnPushEquip, true);
    }

    public void ClickBtnPushEquipCancle()
    {
        UIBaseManager.MakeBtnScale(btnPushEquip, false);
    }
}
