/*
 * A single purchasable gift entry. SetGiftUi and SetGiftIndex must be called before clicks;
 * ClickBtnBuy passes the index to the gift UI's BuyGiftRequest. SetItemContent fills the image,
 * the price and the award contents from a RechargeGiftData. The coin, cash and equipment panels
 * come from the first award set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class RechargetGiftItem : MonoBehaviour
{
    protected RechargetGiftUi giftUi;
    /// <summary>
    /// Debounce flag. A click sets it, and a coroutine clears it 2 seconds later, so repeat clicks
    /// in that window are ignored.
    /// </summary>
    protected bool isBuying;
    public int giftIndex;

    public void SetGiftUi(RechargetGiftUi ui)
    {
        giftUi = ui;
    }
    public void SetGiftIndex(int index)
    {
        giftIndex = index;
    }

    public virtual void ClickBtnBuy()
    {
       // The click sound plays before the debounce check, so ignored clicks still sound.
       MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        if (isBuying)
        {
            return;
        }
        isBuying = true;
        StartCoroutine(CancelBuyFlagDelay(2.0f));
        giftUi.BuyGiftRequest(giftIndex);
    }

    public virtual void SetItemContent(RechargeGiftData data, string price)
    {
        SetEquipImage(data);
        SetGiftPrice(price);
        SetEquipContent(data);
    }

    protected void SetGiftPrice(string price)
    {
        Button btnBuy = transform.Find("btnBuy").GetComponent<Button>();
        btnBuy.transform.Find("txtPrice").GetComponent<Text>().text = price;
    }

    protected virtual void SetEquipContent(RechargeGiftData data)
    {
        Text txtDesc=transform.Find("txtDesc").GetComponent<Text>();
        txtDesc.text = DescManager.ParseDescString(data.desc,0,0);

        Text txtEquipContents=transform.Find("txtEquipContents").GetComponent<Text>();
        txtEquipContents.text = DescManager.ParseDescString(data.desc,0,0);

        GameObject btmContent = transform.Find("btmContent").gameObject;
        Text txtCoin = btmContent.transform.Find("txtCoin").GetComponent<Text>();
        Text txtCash = btmContent.transform.Find("txtCash").GetComponent<Text>();

        // Only the first award set is read, so awardDatas must hold at least one entry.
        RechargeAwardData awardData = data.awardDatas[0];

        GameObject btmEquip = btmContent.transform.Find("btmEquip").gameObject;
        GameObject btmBow = btmEquip.transform.Find("btmBow").gameObject;
        GameObject palBowData = btmBow.transform.Find("palEquipPropData").gameObject;

        GameObject btmArrow = btmEquip.transform.Find("btmArrow").gameObject;
        GameObject palArrowData = btmArrow.transform.Find("palEquipPropData").gameObject;
        // awtype, awardId and award are parallel lists read by the same index. For example, if
        // entry 1 is gold, award[1] goes into the coin text. Equipment that is neither an arrow
        // nor a bow shows nothing.
        for (int i = 0; i < awardData.awtype.Count; i++)
        {
            if (awardData.awtype[i] == AwardType.equip)
            {
                EquipData curEquip = EquipDataManager.GetEquipData(awardData.awardId[i]);
                if (curEquip.type == EquipType.arrow)
                {
                    // Panels are only switched on here, never off.
                    btmArrow.SetActive(true);
                    LoadeEquipDataForItem(curEquip, palArrowData);
                }
                else if (curEquip.type == EquipType.bow)
                {
                    btmBow.SetActive(true);
                    LoadeEquipDataForItem(curEquip, palBowData);
                }
            }
            else if (awardData.awtype[i] == AwardType.diamond)
            {
                txtCash.text = awardData.award[i].ToString();
            }
            else if (awardData.awtype[i] == AwardType.gold)
            {
                txtCoin.text = awardData.award[i].ToString();
            }

        }
    }

    protected void LoadeEquipDataForItem(EquipData equipData, GameObject palEquip)
    {
        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            int propType = equipData.levelDataList[i].propType;
            // Hidden properties get no row.
            if (EquipDataManager.IsHidproperty((PropType)propType))
            {
                continue;
            }

            PropTypeData propData = EquipDataManager.GetPropTypeData(propType);
            float oriPropData = EquipDataManager.GetEquipPropData(equipData, (PropType)propType, 0);
            // Each visible property appends a row from the prefab. SetParent with
            // worldPositionStays set to false makes the row take the panel's layout.
            GameObject newPropData = ResourceManager.CreateGameObjFullPath("prefeb/UI/itemEquipPropData");
            newPropData.transform.SetParent(palEquip.transform, false);

            newPropData.transform.Find("txtPropName").GetComponent<Text>().text = propData.name;

            newPropData.transform.Find("txtPropData").GetComponent<Text>().text = EquipDataManager.GetPropDataDesc((PropType)propType, oriPropData);
        }
    }

    protected void SetEquipImage(RechargeGiftData data)
    {
        Image img = transform.Find("imgEquip").GetComponent<Image>();
        string path = "ArcherySprite/rechargeGift/" + data.imgPath;
        img.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// This coroutine runs on this MonoBehaviour and is what clears isBuying after the delay.
    /// </summary>
    protected IEnumerator CancelBuyFlagDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isBuying = false;
    }
}
