/*
 * Runs an equipment shop screen with three tabs (bow, arrow, gear), a scrolling list of items, a
 * detail panel and a 3D preview under rtCamera. Switching tabs or opening a guide event goes
 * through RestEquipGrpInfo, which sets equipType, equipId, equipsByTypeGrp and index and swaps the
 * preview model. LoadItemsBitch then rebuilds the list in timed batches and selects the item at
 * index when done. ShowEquip and ShowEquipBuy redraw the details and the buy/equip button from
 * equipId. A separate ad-based trial flow lets the recommended item of a type be worn for a
 * limited time, with callbacks for video success, failure, countdown refresh and expiry.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class EquipShopUiManager : MonoBehaviour
{
    public GameObject palPropItem = null;
    public Text txtName = null;
    public GameObject palProp = null;
    public Button btnBuy = null;
    public Image palTop = null;
    public GameObject rtCamera = null;

    public GameObject btnBow = null;
    public GameObject btnArrow = null;
    public GameObject btnGear = null;

    public Image imgAbout = null;
    public Text txtDesc = null;

    public Button btnPrev = null;
    public Button btnNext = null;
    public Image palMask = null;

    public GameObject equipContent = null;

    public TopUiManager topUiManager = null;

    /// <summary>
    /// Root of the preview model currently shown under rtCamera; SetErulerObj hides it and may
    /// clear its "Animater" children before picking the next one.
    /// </summary>
    private GameObject erulerObj = null;

    /// <summary>
    /// Id of the equipment shown in the detail panel; every detail, buy and preview method reads
    /// it.
    /// </summary>
    private int equipId = 0;
    private EquipType equipType;
    /// <summary>
    /// Tab that was active before the latest RestEquipGrpInfo call; it decides whether the old
    /// preview's children are destroyed.
    /// </summary>
    private EquipType lastType;

    public Button btnAdvForTry = null;

    public Image recommendFlag = null;

    public BuyEquipPush buyEquipPush = null;

    public Button btnAfterBuyConfirm = null;

    public Canvas cvsUi = null;

    /// <summary>
    /// Set by ShowEquipBuy: 1 when the shown item is owned (the buy button then equips), 0 when it
    /// must be bought.
    /// </summary>
    private int eventType = 0;

    /// <summary>
    /// Position of the selected item in equipsByTypeGrp, which is also its child index in
    /// equipContent; -1 if equipId is not in the shown group.
    /// </summary>
    public int index = 0;

    /// <summary>
    /// Ids shown in the list for the current tab, in display order; row i in equipContent belongs
    /// to entry i.
    /// </summary>
    private List<int> equipsByTypeGrp = null;

    private List<GameObject> propItemList = new List<GameObject>();
    /// <summary>
    /// Cursor of the batched list build: the first list position the next batch creates.
    /// </summary>
    private int loadBitchStart = 0;
    /// <summary>
    /// Batch size; LoadItemsDelay lowers it for the last partial batch and LoadItemsBitch resets it
    /// to 10.
    /// </summary>
    private int loadBitchCount = 10;

    /// <summary>
    /// Lets the first enable run StartProc and every later enable run OnEnableProc.
    /// </summary>
    private bool isInit = false;

    void OnEnable()
    {
        if (!isInit)
        {
            StartProc();
            isInit = true;
        }
        else
        {
            OnEnableProc();
        }
    }

    void OnDisable()
    {
        // Hands shared teardown to UIBaseManager each time the screen is hidden.
        UIBaseManager.OnDisableProc();
    }

    void StartProc()
    {
        UIBaseManager.UiInit(palMask);
        // The default bow setup is skipped while a shop or threshold guide event is pending for
        // this object's subscriber components; equipType, equipId and the list then keep their
        // previous values unless EquipShopGuidEvent or ThresholdGuidEvent sets them.
        if (!GameEventManager.CheckHasEvent(GameEventType.ShopGuid, GetComponent<ShopGuidSubscriber>()) && !GameEventManager.CheckHasEvent(GameEventType.ThresholdGuid, GetComponent<TresholdGuidSubscriber>()))
            EquipShopInit();

        ShowEquip();

        // Starts the trial-expiry check for the active type after 0.5 seconds, passing this screen
        // so its callbacks can be reached.
        StartCoroutine(UIBaseManager.CheckTryTimeExpired(0.5f, equipType, this));

    }

    private void EquipShopInit()
    {
         
        // RestEquipGrpInfo copies the old equipType into lastType on entry, so this value is
        // replaced before it is read.
        lastType = EquipType.bow;
        RestEquipGrpInfo(EquipType.bow);

        LoadItemsBitch(EquipType.bow);

    }

    public void EquipShopGuidEvent()
    {
        // The guide event carries the equipment id as its condition data; its own type decides
        // which tab opens.
        equipId = System.Convert.ToInt32(GameEventManager.GetEventCondData(GameEventType.ShopGuid));

        EquipType type = EquipDataManager.GetEquipData(equipId).type;
        // RestEquipGrpInfo overwrites lastType with the previous equipType on entry, so this value
        // does not decide whether the preview is cleared.
        lastType = EquipType.bow;

        // index is set here as well; RestEquipGrpInfo sets it again through IndexOf on the group
        // it loads.
        index = EquipDataManager.GetEquipShowIndex(type, equipId);

        RestEquipGrpInfo(type, equipId);

        LoadItemsBitch(EquipType.bow);
    }

    public void ThresholdGuidEvent()
    {
        lastType = EquipType.bow;
        equipId = System.Convert.ToInt32(GameEventManager.GetEventCondData(GameEventType.ThresholdGuid));
        // Threshold guidance always opens the bow tab, whatever type the event's id belongs to.
        index = EquipDataManager.GetEquipShowIndex(EquipType.bow, equipId);
        RestEquipGrpInfo(EquipType.bow, equipId);

        LoadItemsBitch(EquipType.bow);
    }

    void OnEnableProc()
    {
        UIBaseManager.UiInit(palMask);
        // Same setup as StartProc, repeated on every later enable so the screen shows fresh data
        // each time it opens.
        if (!GameEventManager.CheckHasEvent(GameEventType.ShopGuid, GetComponent<ShopGuidSubscriber>()) && !GameEventManager.CheckHasEvent(GameEventType.ThresholdGuid, GetComponent<TresholdGuidSubscriber>()))
            EquipShopInit();

        ShowEquip();

        StartCoroutine(UIBaseManager.CheckTryTimeExpired(0.5f, equipType, this));
    }

    // 逐条生成
    public void LoadItemsBitch(EquipType type)
    {
        // Cancels a pending batch from an earlier build so it cannot keep adding rows for an old
        // list.
        if (IsInvoking("LoadItemsDelay"))
            CancelInvoke("LoadItemsDelay");
        int count = equipContent.transform.childCount;
        // Destroy takes effect only at the end of the frame, so childCount and GetChild(i) stay
        // stable during this loop.
        for (int i = 0; i < count; i++)
        {
            Destroy(equipContent.transform.GetChild(i).gameObject);
        }

        loadBitchStart = 0;
        loadBitchCount = 10;
        // The first batch runs after the coroutine's yield, once the destroyed rows are gone, so
        // new rows get child indices that match their list positions.
        StartCoroutine(LoadEquipsDelay(0));
    }

    private IEnumerator LoadEquipsDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        LoadItemsDelay();
    }

    private void LoadItemsDelay()
    {
        // Shrinks the last batch to the items left; with 23 items the batches cover 0–9, 10–19,
        // then lastCount 3 covers 20–22.
        int lastCount = equipsByTypeGrp.Count - loadBitchStart;
        if (lastCount < loadBitchCount)
            loadBitchCount = lastCount;
        // Each row is created and then filled with owned or price state straight away.
        for (int i = loadBitchStart; i < loadBitchStart + loadBitchCount; i++)
        {
            LoadEquipItem(i);
            RefreshItem(i);
        }
        loadBitchStart += loadBitchCount;
        // After the final batch the highlight is placed on index and the chain stops; otherwise
        // the next batch is scheduled 0.05 seconds later by name, which is how LoadItemsBitch can
        // find and cancel it.
        if (loadBitchStart >= equipsByTypeGrp.Count)
        {
            SelectItem(index);
            return;
        }
        Invoke("LoadItemsDelay", 0.05f);
    }

    void Update()
    {
        // 处理退出
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            palMask.gameObject.SetActive(false);
            UIBaseManager.EspaseProc();
        }
    }

    /// <summary>
    /// isDestroy must be false when the previous model is the gear one: its "Animater" holds the
    /// skinned mesh hierarchy itself rather than spawned copies, and destroying those children
    /// would remove it.
    /// </summary>
    void SetErulerObj(bool isDestroy = true)
    {
        // 删除旧的模型
        if (erulerObj)
        {
            erulerObj.SetActive(false);
            if (isDestroy)
            {
                GameObject animater = erulerObj.transform.Find("Animater").gameObject;
                int count = animater.transform.childCount;
                for (int i = 0; i < count; i++)
                {
                    Destroy(animater.transform.GetChild(i).gameObject);
                }
            }
        }

        EquipData equipData = EquipDataManager.GetEquipData(equipId);
        // 再创弓箭
        if (equipType == EquipType.bow)
        {
            // Bow and arrow instantiate the first file name of the equipment and scale the whole
            // preview root by its shopScale.
            erulerObj = rtCamera.transform.Find("ErulerBow").gameObject;
            GameObject animater = erulerObj.transform.Find("Animater").gameObject;
            GameObject bow = ResourceManager.CreateEquip(equipData.fileName[0]);
            bow.transform.SetParent(animater.transform, false);
            bow.transform.localPosition = Vector3.zero;

            erulerObj.transform.localScale = new Vector3(equipData.shopScale, equipData.shopScale, equipData.shopScale);
        }
        else if (equipType == EquipType.arrow)
        {
            erulerObj = rtCamera.transform.Find("ErulerArrow").gameObject;
            GameObject animater = erulerObj.transform.Find("Animater").gameObject;
            GameObject arrow = ResourceManager.CreateEquip(equipData.fileName[0]);
            arrow.transform.SetParent(animater.transform, false);
            arrow.transform.localPosition = Vector3.zero;

            erulerObj.transform.localScale = new Vector3(equipData.shopScale, equipData.shopScale, equipData.shopScale);
        } else if (equipType == EquipType.gear)
        {
            erulerObj = rtCamera.transform.Find("ErulerGlave").gameObject;
            // Gear builds no object: each file name i drives the slot "Glaves" + (i + 1), so entry
            // 0 sets Glaves1. An empty name hides that slot, and any other name loads a material
            // from the character materials folder onto its SkinnedMeshRenderer.
            for (int i = 0; i < equipData.fileName.Count; i++)
            {
                string rootName = "Glaves" + (i + 1);
                GameObject glaveItem = erulerObj.transform.Find("Animater").Find("wolfarms_skin_new").Find(rootName).gameObject;
                if (equipData.fileName[i] == string.Empty)
                {
                    glaveItem.SetActive(false);
                    continue;
                }else
                {
                    glaveItem.SetActive(true);
                    string url = "prefeb/game/character/Materials/" + equipData.fileName[i];
                    glaveItem.GetComponent<SkinnedMeshRenderer>().material = Resources.Load(url, typeof(Material)) as Material;
                }
                
               
            }

            
        }

        // The newly chosen preview root is shown only after it has been filled.
        erulerObj.SetActive(true);
    }

    void RestEquipGrpInfo(EquipType type,int tempEquipid = -1)
    {
        // Records the outgoing tab before switching, since the destroy choice below depends on it.
        lastType = equipType;
        equipType = type;
        // The active tab's image gets alpha 1 and the other two get 0; any type other than arrow
        // or bow highlights the gear tab.
        if (type == EquipType.arrow)
        {
            Color arrowColor = btnArrow.GetComponent<Image>().color;
            arrowColor.a = 1f;
            btnArrow.GetComponent<Image>().color = arrowColor;

            Color bowColor = btnBow.GetComponent<Image>().color;
            bowColor.a = 0f;
            btnBow.GetComponent<Image>().color = bowColor;

            Color gearColor = btnGear.GetComponent<Image>().color;
            gearColor.a = 0f;
            btnGear.GetComponent<Image>().color = gearColor;
        }
        else if (type == EquipType.bow)
        {

            Color arrowColor = btnArrow.GetComponent<Image>().color;
            arrowColor.a = 0f;
            btnArrow.GetComponent<Image>().color = arrowColor;

            Color color = btnBow.GetComponent<Image>().color;
            color.a = 1f;
            btnBow.GetComponent<Image>().color = color;

            Color gearColor = btnGear.GetComponent<Image>().color;
            gearColor.a = 0f;
            btnGear.GetComponent<Image>().color = gearColor;
        }
        else {
            Color arrowColor = btnArrow.GetComponent<Image>().color;
            arrowColor.a = 0f;
            btnArrow.GetComponent<Image>().color = arrowColor;

            Color bowColor = btnBow.GetComponent<Image>().color;
            bowColor.a = 0f;
            btnBow.GetComponent<Image>().color = bowColor;

            Color gearColor = btnGear.GetComponent<Image>().color;
            gearColor.a = 1f;
            btnGear.GetComponent<Image>().color = gearColor;
        }

        // -1 means no id was given, so the currently equipped item of the type is shown.
        if (tempEquipid == -1)
        {
            equipId = EquipDataManager.GetCurEquipId(equipType);
        }
        else
        {
            equipId = tempEquipid;
        }
            

        equipsByTypeGrp = EquipDataManager.GetEquipGrpShow(equipType);
        // IndexOf gives -1 when the id is not in the displayed group.
        index = equipsByTypeGrp.IndexOf(equipId);
          
        // Uses the outgoing tab: leaving bow or arrow destroys the spawned model, while leaving
        // gear keeps its built-in mesh.
        if (lastType == EquipType.arrow || lastType == EquipType.bow)
        {
            SetErulerObj();
        }
        else
        {
            SetErulerObj(false);
        }

    }

    // 展示装备属性
    void ShowEquip()
    {
        // Old property rows are destroyed and the list cleared before the new item's rows are
        // built.
        for (int i = 0; i < propItemList.Count; i++)
        {
            Destroy(propItemList[i]);
        }
        propItemList.Clear();

        EquipData equipData = EquipDataManager.GetEquipData(equipId);

        txtName.text = equipData.name;

        // Replaces the list that was just cleared.
        propItemList = new List<GameObject>();

        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            int propType = equipData.levelDataList[i].propType;

            // Properties marked hidden get no row at all.
            if (EquipDataManager.IsHidproperty((PropType)propType))
                continue;

            GameObject item = Instantiate<GameObject>(palPropItem);
            item.transform.SetParent(palProp.transform, false);
            propItemList.Add(item);

            PropTypeData typeData = EquipDataManager.GetPropTypeData(propType);
            Text txtPropName = item.transform.Find("txtPropItem").GetComponent<Text>();
            txtPropName.text = typeData.name;

            // The value text comes from GetEquipPropData with a final argument of 0.
            float propValue = EquipDataManager.GetEquipPropData(equipData, (PropType)propType, 0);

            Slider sldProp = item.transform.Find("sldPropItem").GetComponent<Slider>();
            // Bar fill is the item's level over the number of levels defined for that property;
            // level 3 of 5 gives 0.6.
            sldProp.value = equipData.levelDataList[i].level / (float)typeData.levelDataList.Count;


            Text txtPercent = item.transform.Find("txtPercent").GetComponent<Text>();
            txtPercent.text = EquipDataManager.GetPropDataDesc((PropType)propType, propValue);
        }

        // The buy button is refreshed after the property rows, before the trial button state is
        // set.
        ShowEquipBuy();

        EquipData recommendEquip = EquipDataManager.GetRecommendEquip(equipType);
        if (recommendEquip != null)
        {
            // The trial button and recommend flag only appear when the shown item is the
            // recommended one for this type.
            if (equipData.id == recommendEquip.id)
            {
                recommendFlag.gameObject.SetActive(true);

                if (GameSDKManager.s_instance.CanShowVideo())
                {
                    // SetBtnAdvStatus decides visibility and which bottom strip shows; the label
                    // below is then set from whether the item is currently worn.
                    SetBtnAdvStatus();

                    if (EquipDataManager.GetCurEquipData(equipType).id == equipData.id)
                    {
                        btnAdvForTry.transform.Find("imgCdBtm").Find("txtDesc").GetComponent<Text>().text = "EQUIPED";
                        btnAdvForTry.interactable = false;
                    } 
                    else
                    {
                        btnAdvForTry.transform.Find("imgCdBtm").Find("txtDesc").GetComponent<Text>().text = "EQUIP";
                        btnAdvForTry.interactable = true;
                    }
                }                
                else
                {
                    // Without an available video the trial button is hidden even for the
                    // recommended item.
                    btnAdvForTry.gameObject.SetActive(false);
                }

            }
            else
            {
                recommendFlag.gameObject.SetActive(false);
                btnAdvForTry.gameObject.SetActive(false);
            }
        }
        else
        {
            recommendFlag.gameObject.SetActive(false);
            btnAdvForTry.gameObject.SetActive(false);
        }
    }

    // 尝试装备
    public void ClickBtnAdv()
    {

        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        // With no trial used yet a video is requested and its result comes back through the
        // callbacks; with a trial running the item is equipped directly.
        if (EquipDataManager.GetRecommandStatus(equipType) == EquipRecomStatus.noUse)
        {
            GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTryEquip, this);
        }
        else if (EquipDataManager.GetRecommandStatus(equipType) == EquipRecomStatus.inUse)
        {
            DressEquip();
        }

        // The label changes to EQUIPED and the button is disabled right away, before any video
        // result arrives.
        btnAdvForTry.transform.Find("imgCdBtm").Find("txtDesc").GetComponent<Text>().text = "EQUIPED";
        btnAdvForTry.interactable = false;
    }

    public void ViewVideoSuccessCallback()
    {
        // Starts the trial timer first so SetBtnAdvStatus and the expiry check read the running
        // trial.
        CDManager.BeginTryEquip(equipType);
        SetBtnAdvStatus();
        EquipData recommendEquip = EquipDataManager.GetRecommendEquip(equipType);

        if (recommendEquip != null)
        {
            // Sets the recommended item as worn for the type through EquipDataManager, without the
            // button refresh that DressEquip would do.
            EquipDataManager.SetCurEquipId(equipType, recommendEquip.id);
            StartCoroutine(UIBaseManager.CheckTryTimeExpired(0.5f, equipType, this));
        }


    }

    public void ViewVideoFailedCallback()
    {
        // Shows the failure prompt near the trial button and then hides the button.
        UIBaseManager.PromptViewAdvFailed(btnAdvForTry.gameObject);
        btnAdvForTry.gameObject.SetActive(false);
    }

    public void TryEquipExpiredCallback(EquipType type)
    {

        // The status is set to expired while the push check runs, then to invalid, so CheckPush
        // sees the expired state.
        EquipDataManager.ChangeRecommandStatus(type, EquipRecomStatus.expired);
        buyEquipPush.SetCallBackLayer(gameObject, LayerIndex.equipShop);
        buyEquipPush.CheckPush();

        EquipDataManager.ChangeRecommandStatus(type, EquipRecomStatus.invalid);

        // Only the tab now showing the expired type is redrawn: the best owned item of that type
        // is worn and selected.
        if (type == equipType)
        {
            EquipData equipData = EquipDataManager.GetBestOwnedEquip(equipType);
            equipId = equipData.id;
            DressEquip();
            int showIndex = EquipDataManager.GetEquipShowIndex(equipType, equipId);
            // If the fallback item is not in the displayed group, it is still worn but the list
            // selection and detail panel are left as they are.
            if (showIndex == -1)
                return;
            // SelectItem clears the highlight at the old index, so index is updated only after it.
            SelectItem(showIndex);
            index = showIndex;
            ShowSpecEquip();
        }
        
    }

    public void TryEquipRefreshCallback()
    {
        // Redraws the countdown text from the remaining trial time of the active type.
        Text tryCDTime = btnAdvForTry.transform.Find("imgCdBtm").Find("txtCutdown").GetComponent<Text>();
        float time = CDManager.CalEquipTrySurplusTime(equipType);
        tryCDTime.text = CDManager.TransToDataTime(time);
    }

    private void SetBtnAdvStatus()
    {
        EquipData recommendEquip = EquipDataManager.GetRecommendEquip(equipType);
        if(recommendEquip == null)
        {
            btnAdvForTry.gameObject.SetActive(false);
            return;
        }
        // Hidden unless the item in the detail panel is the recommended one.
        if (equipId != recommendEquip.id)
        {
            btnAdvForTry.gameObject.SetActive(false);
            return;
        }

        // Unused trial: shows the strip without a countdown and plays the sprite animation.
        // Running trial: shows the countdown strip and stops the animation. Any other status hides
        // the button.
        if (EquipDataManager.GetRecommandStatus(equipType) == EquipRecomStatus.noUse)
        {
            btnAdvForTry.gameObject.SetActive(true);
            btnAdvForTry.transform.Find("imgCdBtm").gameObject.SetActive(false);
            btnAdvForTry.transform.Find("imgNoCdBtm").gameObject.SetActive(true);
            SpriteAnimation spriteAnim = btnAdvForTry.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
            spriteAnim.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15, 1f);
            spriteAnim.play();
        }
        else if (EquipDataManager.GetRecommandStatus(equipType) == EquipRecomStatus.inUse)
        {
            btnAdvForTry.gameObject.SetActive(true);
            btnAdvForTry.transform.Find("imgCdBtm").gameObject.SetActive(true);
            btnAdvForTry.transform.Find("imgNoCdBtm").gameObject.SetActive(false);
            Text tryCDTime = btnAdvForTry.transform.Find("imgCdBtm").Find("txtCutdown").GetComponent<Text>();
            float time = CDManager.CalEquipTrySurplusTime(equipType);
            tryCDTime.text = CDManager.TransToDataTime(time);
            SpriteAnimation spriteAnim = btnAdvForTry.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
            spriteAnim.stop();
        }
        else
        {
            btnAdvForTry.gameObject.SetActive(false);
        }


    }

    public void IapCallback()
    {
        // Redraws only the buy button, which depends on currency and ownership.
        ShowEquipBuy();
    }

    void ShowEquipBuy()
    {
        EquipData equipData = EquipDataManager.GetEquipData(equipId);

        GameObject txtHasEquip = btnBuy.transform.Find("txtHasEquip").gameObject;
        GameObject imgGold = btnBuy.transform.Find("imgGold").gameObject;
        GameObject txtPrice = btnBuy.transform.Find("txtPrice").gameObject;
        GameObject imgEquiping = btnBuy.transform.Find("imgEquiping").gameObject;

        string goldImgUrl = "ArcherySprite/public/";

        // currency 0 selects one coin icon and any other value the other; the same 0 check picks
        // gold or diamond throughout this class.
        if (equipData.currency == 0)
            goldImgUrl += "ne_jb_2";
        else
            goldImgUrl += "ne_qb_1";

        imgGold.GetComponent<Image>().overrideSprite = Resources.Load(goldImgUrl, typeof(Sprite)) as Sprite;

        // An owned item never shows a price or a level lock; its button either shows that the item
        // is worn or lets the player wear it.
        if (EquipDataManager.IsOwnedEquip(equipId))
        {
            eventType = 1;
            GameObject imgLvLock = btnBuy.transform.Find("imgLevLock").gameObject;
            imgLvLock.SetActive(false);
            txtHasEquip.SetActive(true);
            imgGold.SetActive(false);
            txtPrice.SetActive(false);

            // The worn item gets a disabled button with the equipping mark; any other owned item
            // gets an active EQUIP button.
            if (EquipDataManager.GetCurEquipId(equipType) == equipId)
            {
                
                string appBtnUrl = "ArcherySprite/EquipShop/shop_g_9";
                btnBuy.GetComponent<Image>().overrideSprite = Resources.Load(appBtnUrl, typeof(Sprite)) as Sprite;
                imgEquiping.SetActive(true);
                txtHasEquip.GetComponent<Text>().text = "EQUIPPED";
                btnBuy.interactable = false;
            }
            else
            {
                string appBtnUrl = "ArcherySprite/EquipShop/shop_g_10";
                btnBuy.GetComponent<Image>().overrideSprite = Resources.Load(appBtnUrl, typeof(Sprite)) as Sprite;
                imgEquiping.SetActive(false);
                txtHasEquip.GetComponent<Text>().text = "EQUIP";
                btnBuy.interactable = true;
            }
        }
        else
        {
            eventType = 0;
            txtHasEquip.SetActive(false);
            imgGold.SetActive(true);
            txtPrice.SetActive(true);
            imgEquiping.SetActive(false);

            // IsEquipUnlock returns true when the item is still locked; the price and buy sprite
            // are then left as they were, and the button is already disabled.
            if (IsEquipUnlock(equipData))
                return;

            txtPrice.GetComponent<Text>().text = equipData.price.ToString();

            string appBtnUrl = "ArcherySprite/EquipShop/shop_g_11";
            btnBuy.GetComponent<Image>().overrideSprite = Resources.Load(appBtnUrl, typeof(Sprite)) as Sprite;

            // Enabled only when the matching currency covers the price; with a price of 300 and
            // 250 gold the button is disabled.
            if (equipData.currency == 0)
            {
                if (GameDataManager.gold >= equipData.price)
                {
                    btnBuy.interactable = true;
                }
                else
                {
                    btnBuy.interactable = false;
                }
            }
            else
            {
                if (GameDataManager.diamond >= equipData.price)
                {
                    btnBuy.interactable = true;
                }
                else
                {
                    btnBuy.interactable = false;
                }
            }
        }

    }

    /// <summary>
    /// Returns true when the item is still level-locked and shows the lock; returns false when
    /// buying is allowed. The recommended item skips the level check. With lev 4 and unlock 6 a
    /// non-recommended item shows "LV.6", disables the button and returns true.
    /// </summary>
    bool IsEquipUnlock(EquipData equipData)
    {
        bool isUnlock = GameDataManager.lev >= equipData.unlock;
        if (EquipDataManager.GetRecommendEquip(equipData.type) != null && equipData.id == EquipDataManager.GetRecommendEquip(equipData.type).id)
        {
            isUnlock = true;
        }
        GameObject imgLevLock = btnBuy.transform.Find("imgLevLock").gameObject;
        imgLevLock.SetActive(!isUnlock);
        if (!isUnlock)
        {
            btnBuy.interactable = false;
            Text txtLv = imgLevLock.transform.Find("txtLev").GetComponent<Text>();
            txtLv.text = "LV." + equipData.unlock;
            return true;
        }
        return false;
    }

    public void ClickBowBtn()
    {

        MusicManager.PlaySoundWithEvent(SoundEvent.clickPanel);
        
        // Clicking the active tab does nothing; otherwise the group is loaded, the list rebuilt
        // and the details redrawn, in that order, because the list and details read the state
        // RestEquipGrpInfo sets.
        if (equipType == EquipType.bow)
            return;
        RestEquipGrpInfo(EquipType.bow);
        LoadItemsBitch(EquipType.bow);
        ShowEquip();
    }

    public void ClickArrowBtn()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickPanel);


        if (equipType == EquipType.arrow)
            return;
        RestEquipGrpInfo(EquipType.arrow);
        LoadItemsBitch(EquipType.arrow);
        ShowEquip();
    }

    public void ClickGearBtn()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickPanel);

        if (equipType == EquipType.gear)
            return;
        RestEquipGrpInfo(EquipType.gear);
        LoadItemsBitch(EquipType.gear);
        ShowEquip();
    }

    IEnumerator RefreshItemDelay(float delay, int index)
    {
        yield return new WaitForSeconds(delay);
        RefreshItem(index);
    }

    /// <summary>
    /// Waits one frame, refreshes every row's owned or price state, then places the highlight on
    /// index.
    /// </summary>
    private IEnumerator RefreshItems()
    {
        yield return null;
        for (int i = 0; i < equipsByTypeGrp.Count; ++i)
        {
            RefreshItem(i);
        }
        SelectItem(index);
    }

    private IEnumerator SelectItemDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        SelectItem(index);
    }

    void DressEquip()
    {
        // Records the shown item as worn for its type, then redraws the button, which now shows it
        // as worn.
        EquipDataManager.SetCurEquipId(equipType, equipId);

        ShowEquipBuy();
    }

    public void BuyEquipCallback(EquipData equipData)
    {
        // Purchases of another type leave this tab alone; for this type the list jumps to the
        // bought item and is rebuilt.
        if(equipData.type == equipType)
        {
            equipId = equipData.id;

            index = EquipDataManager.GetEquipShowIndex(equipType, equipId);

            LoadItemsBitch(equipType);

            // ShowSpecEquip reads equipsByTypeGrp[index], so index must be set before it.
            ShowSpecEquip();
            ShowEquip();
        }
    }

    void BuyEquip()
    {
        EquipData equipData = EquipDataManager.GetEquipData(equipId);

        bool success = false;

        // ChangeGold and ChangeDiamond take the negative price and report success; on failure the
        // matching currency shop opens instead.
        if (equipData.currency == 0)
        {
            success = GameDataManager.ChangeGold(-equipData.price);
        } 
        else
        {
            success = GameDataManager.ChangeDiamond(-equipData.price);
        }

        if (success)
        {
            MusicManager.PlaySound("sound/GetEquip");
            EquipDataManager.ObtainNewEquip(equipData);

            EquipData recommendEquip = EquipDataManager.GetRecommendEquip(equipType);
            // Buying the recommended item removes its trial button and flag.
            if (recommendEquip != null && recommendEquip.id == equipId)
            {
                btnAdvForTry.gameObject.SetActive(false);
                recommendFlag.gameObject.SetActive(false);
            }

            index = EquipDataManager.GetEquipShowIndex(equipType, equipId);

            // Ownership changed, so the button now switches to EQUIP before the currency bar and
            // list are refreshed.
            ShowEquipBuy();
            if (equipData.currency == 0)
            {
                palTop.GetComponent<TopUiManager>().ReflushGold();
            }
            else
            {
                palTop.GetComponent<TopUiManager>().ReflushDiamond();
            }

            // The list is rebuilt so the bought row shows as owned.
            LoadItemsBitch(equipType);

            UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, equipData.umengID, string.Empty, equipData.price, 0);

            UIBaseManager.PushNewBorder("palCompleteSuccess", cvsUi.transform, BorderShowMode.scaleUp, null);
        }
        else
        {
            if (equipData.currency == 0)
                topUiManager.ClickCoinShop();
            else
                topUiManager.ClickDiamondShop();
        }
    }

    public void ClickBuyBtn()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        // Acts on eventType from the last ShowEquipBuy: 1 equips, anything else buys.
        if (eventType == 1)
        {
            DressEquip();
        } 
        else
        {
            BuyEquip();
        }
    }

    public void ClickBuyBtnDown()
    {
        // The press animation runs only while the button is usable.
        if (!btnBuy.interactable)
            return;
        UIBaseManager.MakeBtnScale(btnBuy, true);
    }

    public void ClickBuyBtnUp()
    {
        if (!btnBuy.interactable)
            return;
        UIBaseManager.MakeBtnScale(btnBuy, false);
    }

    public void ClickPrevDown()
    {
        // Swaps the pressed sprite on and off through ChangeBtnStatus; the previous and next
        // buttons pass their sprite in different argument positions.
        UIBaseManager.ChangeBtnStatus(btnPrev, string.Empty, string.Empty, "UISprite/EquipShop/archery_bottun_13b");
    }

    public void ClickPrevUp()
    {
        UIBaseManager.ChangeBtnStatus(btnPrev, string.Empty, string.Empty, "UISprite/EquipShop/archery_bottun_13");
    }

    public void ClickNextDown()
    {
        UIBaseManager.ChangeBtnStatus(btnNext, "UISprite/EquipShop/archery_bottun_13b", string.Empty, string.Empty);
    }

    public void ClickNextUp()
    {
        UIBaseManager.ChangeBtnStatus(btnNext, "UISprite/EquipShop/archery_bottun_13", string.Empty, string.Empty);
    }

    public void ClickPrevBtn()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        // Wraps from the first item to the last; with 7 items, index 0 goes to 6.
        int idx = index - 1;
        if (idx < 0)
            idx = equipsByTypeGrp.Count - 1;
        // SelectItem clears the highlight at the old index, so index is updated only after it.
        SelectItem(idx);
        index = idx;
        ShowSpecEquip();
    }

    public void ClickNextBtn()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        // Wraps from the last item to the first; with 7 items, index 6 goes to 0.
        int idx = index + 1;
        if (idx >= equipsByTypeGrp.Count)
            idx = 0;
        SelectItem(idx);
        index = idx;
        ShowSpecEquip();
    }

    public void ShowSpecEquip()
    {
        // Reads the id at index, so index must lie inside equipsByTypeGrp.
        equipId = equipsByTypeGrp[index];

        // Within the gear tab the old preview is the gear mesh, so its children are kept; bow and
        // arrow previews are destroyed and created again.
        if(equipType == EquipType.gear)
        {
            SetErulerObj(false);
        }
        else
        {
            SetErulerObj();
        }

        ShowEquip();
    }

    public void ClickBackBtn()
    {
        UIBaseManager.BackAndHideCvs(false);
    }

    public void ClickBtnAbout()
    {
        // The mask is shown before the panel is pushed, and ClickCloseAbout hides it again before
        // popping.
        Image imgMask = imgAbout.transform.Find("borderMask").GetComponent<Image>();
        imgMask.gameObject.SetActive(true);
        UIBaseManager.PushBorder("palAbout", BorderShowMode.flyFromTop, null);

    }

    public void ClickCloseAbout()
    {
        GameObject borderMask = imgAbout.transform.Find("borderMask").gameObject;
        borderMask.SetActive(false);
        UIBaseManager.PopBorder();
    }

    /// <summary>
    /// Builds every row at once, with no batching and no owned or price refresh.
    /// </summary>
    void LoadEquips(EquipType type)
    {
        int count = equipContent.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Destroy(equipContent.transform.GetChild(i).gameObject);
        }
         

        // 按类生成道具
        for (int i = 0; i < equipsByTypeGrp.Count; ++i)
        {
            LoadEquipItem(i);
        }
    }

    public void RefreshItem(int idx)
    {
        // Relies on row idx in equipContent being the row of list entry idx.
        GameObject item = equipContent.transform.GetChild(idx).gameObject;

        EquipData equipData = EquipDataManager.GetEquipData(equipsByTypeGrp[idx]);

        Text txtOwned = item.transform.Find("txtOwned").GetComponent<Text>();
        Text txtPrice = item.transform.Find("txtPrice").GetComponent<Text>();
        Image imgGole = item.transform.Find("imgGole").GetComponent<Image>();

        int equipid = equipsByTypeGrp[idx];

        // Owned rows show only the owned label; the others show the price and currency icon.
        if (EquipDataManager.IsOwnedEquip(equipid))
        {
            txtOwned.gameObject.SetActive(true);
            txtPrice.gameObject.SetActive(false);
            imgGole.gameObject.SetActive(false);
        }
        else
        {
            txtOwned.gameObject.SetActive(false);
            txtPrice.gameObject.SetActive(true);
            imgGole.gameObject.SetActive(true);
            txtPrice.text = equipData.price.ToString();
        }
    }

    void LoadEquipItem(int idx)
    {
        EquipData equipData = EquipDataManager.GetEquipData(equipsByTypeGrp[idx]);
        // Each row is a new prefab instance that stores its list position and this screen on its
        // EquipItem component.
        GameObject goEquipItem = ResourceManager.CreateGameObjFullPath("prefeb/UI/equipItem");
        goEquipItem.transform.SetParent(equipContent.transform, false);

        goEquipItem.GetComponent<EquipItem>().index = idx;

        goEquipItem.GetComponent<EquipItem>().SetEquipShopUI(this);

        string itemUrl = "ArcherySprite/EquipShop/";

        itemUrl += equipData.itemPath;
        Image imgEquip = goEquipItem.transform.Find("imgEquip").GetComponent<Image>();
        imgEquip.sprite = Resources.Load(itemUrl, typeof(Sprite)) as Sprite;

        Image imageGole = goEquipItem.transform.Find("imgGole").GetComponent<Image>();
        string goleUrl = "ArcherySprite/public/";
        // Currency 0 and any other value load different icons for the row.
        if (equipData.currency == 0)
        {
            goleUrl += "ne_jb_1";
        } 
        else
        {
            goleUrl += "ne_jb_1x";
        }
        imageGole.sprite = Resources.Load(goleUrl, typeof(Sprite)) as Sprite;

        EquipData recommendEquip = EquipDataManager.GetRecommendEquip(equipType);
        // The recommend mark is only switched on here; rows for other items keep the prefab's
        // default.
        if(recommendEquip != null && equipData.id == recommendEquip.id)
        {
            GameObject imgRecommend = goEquipItem.transform.Find("recommendFlag").gameObject;
            imgRecommend.SetActive(true);
        }
    }

    /// <summary>
    /// Only moves the highlight from the row at index to the row at newIndex; callers must set
    /// index afterwards. When both are equal, as after a list build, the row ends up highlighted.
    /// </summary>
    public void SelectItem(int newIndex)
    {

        MusicManager.PlaySoundWithEvent(SoundEvent.clickItem);

        GameObject item = equipContent.transform.GetChild(index).gameObject;
        item.transform.Find("imgSelect").gameObject.SetActive(false);

        GameObject newitem = equipContent.transform.GetChild(newIndex).gameObject;
        newitem.transform.Find("imgSelect").gameObject.SetActive(true);
    }

    public void ClickBtnAdvForTryBegin()
    {
        // Press and release handlers scale the trial and confirm buttons through UIBaseManager.
        UIBaseManager.MakeBtnScale(btnAdvForTry, true);
    }

    public void ClickBtnAdvForTryCancel()
    {
        UIBaseManager.MakeBtnScale(btnAdvForTry, false);
    }

    public void ClickBtnAfterBuyConfirmBegin()
    {
        UIBaseManager.MakeBtnScale(btnAfterBuyConfirm, true);
    }

    public void ClickBtnAfterBuyConfirmCancel()
    {
        UIBaseManager.MakeBtnScale(btnAfterBuyConfirm, false);
    }

    public void ClickBtnAfterBuyConfirm()
    {
    }
}
