/*
 * Runs the diamond recharge shop: it rebuilds one CoinsShopItem per diamond recharge entry, starts
 * a billing request and waits on isBuying, and in BuyCallback either credits diamonds and reports
 * the purchase or shows a failure text. The callback clears isBuying on both outcomes, which lets
 * the BuyProduct coroutine finish.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//钻石商店界面
public class DiamondShopUi : CoinsShopUi
{
	void OnEnable()
	{
        StartProc();
    }

    void Update()
    {
        UpdateProc();
    }

    
    public override void LoadCoinItems()
    {
        // Destroy only takes effect at the end of the frame, so childCount does not shrink during
        // this loop and the old items go away after the new ones are added.
        for (int i = 0; i < content.transform.childCount; ++i)
        {
            Destroy(content.transform.GetChild(i).gameObject);
        }
       
        int shopCount = RechargeDataManager.GetDiamondDatasCount();
        for (int i = 0; i < shopCount; i++)
        {
            GameObject shopItem = Instantiate(coinsItem);
            shopItem.transform.SetParent(content.transform, false);   
            CoinsShopItem cs = shopItem.GetComponent<CoinsShopItem>();
            cs.SetCurrencyInfo(CurrencyType.diamond, i);
            cs.SetItemContent();                    
        }        
        
    }

    //购买请求
     protected override IEnumerator BuyProduct(string productid)
    {
        GameSDKManager.s_instance.DoBilling(productid, this, 2, 0);
        while (isBuying)
        {
            yield return null;
        }
    }

    //购买回调
    public override void BuyCallback(bool result = false)
    {
        if (result)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.reward);
            RechargeData data = RechargeDataManager.GetDiamondData(selectIndex);
            GameDataManager.ChangeDiamond(data.coins);
            RechargeEvent();

            // Diamonds per unit of rmb, e.g. 100 diamonds for 6 gives about 16.67.
            float apkDollar = Mathf.Floor(data.coins) / data.rmb;
            Debug.Log("iap_for_diamond: rmb:" + data.rmb + ",diamond:"+ data.coins);
            UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, data.productid, ((int)data.coins).ToString(), (float)data.rmb, (float)apkDollar);

            CheckHasIapCallback(palTopUi.GetComponent<TopUiManager>().whoIsDoingIap);
            
        }
        else
        {
            txtBuyFail = UIBaseManager.TextFadeIn("txtBuyFail", transform, string.Empty);
            StartCoroutine(RemoveGmoDelay(txtBuyFail.gameObject, 2.0f));            
        }

        // Runs on success and failure alike; setting isBuying to false ends the wait loop in
        // BuyProduct.
        palTopUi.GetComponent<TopUiManager>().whoIsDoingIap = null;
        isBuying = false;
    }

    protected override IEnumerator RefreshResultDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        palTopUi.GetComponent<TopUiManager>().RereshCurrencyDelay(AwardType.diamond);
    }

}
