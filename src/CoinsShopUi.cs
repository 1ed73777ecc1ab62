/*
 * Shows the gold shop. LoadCoinItems rebuilds one CoinsShopItem per gold recharge entry,
 * StartBuyProduct starts a billing request that BuyCallback later finishes, and a successful
 * purchase or ad reward adds gold and plays a shower of falling coin images before the top bar
 * refreshes. isBuying is shared by StartBuyProduct, the BuyProduct coroutine and BuyCallback, so
 * only one purchase runs at a time. StartProc resets the lists and the flag on both Start and
 * OnEnable.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using SimpleJSON;

public class CoinsShopUi : MonoBehaviour {

    public GameObject content;
    public GameObject coinsItem;
    public GameObject imgAwardModel;
    public GameObject cvsCoinsShop;
    public Image palTopUi;
    public Text txtBuyFail;

    /// <summary>
    /// Kept index-for-index parallel with listImgAward; UpdateProc removes entries from both lists
    /// at the same position.
    /// </summary>
    protected List<Tween> listTween;
    protected List<GameObject> listImgAward;
    protected JSONNode m_pruducts;
    protected bool isBuying;
    protected int selectIndex;

    // Use this for initialization
    void Start()
    {
        StartProc();
    }


    void OnEnable()
    {
        StartProc();
    }

    void OnDisable()
    {
        for (int i = 0; i < listTween.Count; i++)
        {
            Destroy(listImgAward[i]);
        }
        listImgAward.Clear();
    }

    protected virtual void StartProc()
    {
        isBuying = false;
        listTween = new List<Tween>();
        listImgAward = new List<GameObject>();    
    }
	
	// Update is called once per frame
	void Update () {
		UpdateProc ();
	}

	protected void UpdateProc(){
		// The index advances only when nothing was removed, because RemoveAt shifts the next entry
		// into slot i.
		for (int i = 0; i < listTween.Count;) {
			if(listTween[i].target == null){ 
                Destroy(listImgAward[i]);
				listTween.RemoveAt(i);
                listImgAward.RemoveAt(i);
			}
			else{
				i++;
			}
		}
	}

	public virtual void LoadCoinItems(){
		// Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
		// visits each old row once.
		for (int i = 0; i < content.transform.childCount; i++) {
			Destroy(content.transform.GetChild(i).gameObject);
		}
		int cntData= RechargeDataManager.GetGoldDatasCount ();
		for (int i = 0; i < cntData; i++) {
			GameObject coinItem= GameObject.Instantiate (coinsItem);
			coinItem.transform.SetParent(content.transform, false);
			CoinsShopItem script= coinItem.GetComponent<CoinsShopItem>();
			script.SetCurrencyInfo (CurrencyType.gold, i);
			script.SetItemContent ();
		}
		Debug.Log ("LoadCoinItems ok");
	}
	
	public void RechargeEvent(){
		StartCoroutine (RecharSuccess ());
	}
	
	/// <summary>
	/// Spawns about awardImgCount images over showTime seconds, spread by frame time. A 0.05 s
	/// frame gives (int)(60 × 0.05 / 1.2) = 2 images. A 1/60 s frame rounds down to 0 and is raised
	/// to 1.
	/// </summary>
	IEnumerator RecharSuccess(){
		int awardImgCount = 60;
		float lastTime = 0;
		float showTime = 1.2f;
		
		// Half the screen width less a margin, converted to canvas units, bounds the random
		// horizontal offset; the vertical target lies just below the bottom edge.
		float posXRange = (Screen.width / 2 - 10) / GameDataManager.screenScale.x;
		float posYRange = -(Screen.height / 2 + 10) / (GameDataManager.screenScale.y);
		StartCoroutine (RefreshResultDelay(0.8f));
		while(lastTime <= showTime) {
			lastTime += Time.deltaTime;
			float curDelta = Time.deltaTime;
			int curCount = (int)(awardImgCount * curDelta / showTime);
			if(curCount < 1){
				curCount = 1;
			}
			for (int i = 0; i < curCount; i++) {
				GameObject imgAward= Instantiate(imgAwardModel);
				imgAward.transform.SetParent(cvsCoinsShop.transform, false);
				float posX= UnityEngine.Random.Range(-posXRange, posXRange);
				imgAward.transform.localPosition = imgAward.transform.localPosition + new Vector3(posX,0,0);
				float time = UnityEngine.Random.Range(0.3f, 0.8f);
				Tween tw = imgAward.GetComponent<Image>().rectTransform.DOLocalMoveY(posYRange, time, false);
				tw.SetEase(Ease.Linear);
				// Each image is destroyed after one second, once its fall of at most 0.8 s is
				// over.
				GameObject.Destroy(imgAward.gameObject, 1.0f);
			}
			yield return null;
		}
	}

	protected virtual IEnumerator RefreshResultDelay(float delay){
		yield return new WaitForSeconds (delay);
		palTopUi.GetComponent<TopUiManager> ().RereshCurrencyDelay (AwardType.gold);
	}
	
	public void ClickBack() {
		UIBaseManager.BackAndHideCvs (false);
	}
	
	public void ClickAdvForGold() {
		MusicManager.PlaySoundWithEvent (SoundEvent.reward, -1);
		// With the SDK enabled, nothing is granted here when no video is available; without the
		// SDK, the reward is granted at once.
		if (GameConfig.isUseSDK == true) {
			if (GameSDKManager.s_instance.CanShowVideo () == true) {
				GameSDKManager.s_instance.ShowVideo (SDKEventType.viewAdvForGold, this);
			}
		} else {
			AdvForGoldCallback();
		}
	}
	
	public void AdvForGoldCallback(){
		MusicManager.PlaySoundWithEvent (SoundEvent.reward, -1);
		GameDataManager.ChangeGold (GameConfig.goldPerAdv);
		StartCoroutine (RecharSuccess ());
		UmengTrack.Track (UmengTrack.TRACK_ID.Bonus, (int)BonusType.video, string.Empty, string.Empty, GameConfig.goldPerAdv, 0f);
	}

	public virtual void BuyCallback(bool result = false){
		if(result){
			MusicManager.PlaySoundWithEvent(SoundEvent.reward,-1);
			RechargeData data= RechargeDataManager.GetGoldData(selectIndex);
			GameDataManager.ChangeGold (data.coins);
			RechargeEvent ();
			Debug.Log("iap_for_coin: rmb:" + data.rmb + ",coins:" + data.coins);
			// Gold per unit of price, sent along with the purchase tracking event.
			float perPrice= Mathf.Floor(data.coins) / data.rmb;
			CheckHasIapCallback(palTopUi.GetComponent<TopUiManager>().whoIsDoingIap);
			UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, data.productid, data.coins.ToString(),data.rmb,perPrice);
		}else{
			// On failure, a fading message is shown and then destroyed two seconds later.
			txtBuyFail = UIBaseManager.TextFadeIn("txtBuyFail", transform, string.Empty);
			StartCoroutine(RemoveGmoDelay(txtBuyFail.gameObject, 2.0f));
		}
		// Both outcomes clear the pending billing owner and isBuying, which ends the BuyProduct
		// wait loop and lets StartBuyProduct accept another purchase.
		palTopUi.GetComponent<TopUiManager>().whoIsDoingIap = null;
		isBuying = false;
	}

	protected virtual void CheckHasIapCallback(MonoBehaviour whoDoBilling){
		// Only a billing started by the object named EQSUiControl gets the extra callback.
		if(whoDoBilling != null && whoDoBilling.gameObject.name == "EQSUiControl"){
			 ((EquipShopUiManager)whoDoBilling).IapCallback();
		}
	}

	public void ProductsCallback(string products){
		m_pruducts = JSON.Parse(products);
	}
	
	protected IEnumerator RemoveGmoDelay(GameObject objToRemove, float delaytime){
		yield return new WaitForSeconds (delaytime);
		Destroy (objToRemove);
	}

	public virtual void StartBuyProduct(string pid, int index){
		// Clicks while a purchase is pending are ignored; selectIndex is what BuyCallback uses to
		// look up the pack.
		if(!isBuying){
			selectIndex = index;	
			isBuying = true; 
			StartCoroutine("BuyProduct", pid);
		}
	}
	
	protected virtual IEnumerator BuyProduct(string productid){
		GameSDKManager.s_instance.DoBilling(productid, this, 2, 0);
		// Keeps the coroutine alive until BuyCallback clears isBuying.
		while(isBuying){
			yield return null;
		}
	}
}
