/*
 * Drives one row of the gold or diamond shop list. The owning list calls SetCurrencyInfo and then
 * SetItemContent to fill the row's texts, icon and badges from the recharge entry at that index.
 * ClickBuy later hands that entry's product id to the shop UI that matches the stored currency
 * type. Start looks up both shop UIs by scene object name, so either one may stay null when its
 * controller is absent.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using DG.Tweening;

public class CoinsShopItem : MonoBehaviour {
	public CoinsShopUi coinsShopUi;
	public DiamondShopUi diamondShopUi;
	
	/// <summary>
	/// Position in the gold or diamond recharge table; SetItemContent and ClickBuy both read the
	/// entry at this index, so SetCurrencyInfo must run first.
	/// </summary>
	private int index;
	private CurrencyType type;
	
	// Use this for initialization
	void Start () {
		GameObject coinShopController = GameObject.Find ("CoinShopUiController");
		if (coinShopController != null) {
			coinsShopUi = coinShopController.GetComponent<CoinsShopUi> ();
		}
		GameObject diamondShopController = GameObject.Find ("DiamondShopUiController");
		if (diamondShopController != null) {
			diamondShopUi = diamondShopController.GetComponent<DiamondShopUi> ();			
		}
	}

	public void delete(){
		Destroy (this.gameObject);
	}

	public void SetCurrencyInfo(CurrencyType crrcyType, int coinIdx){
		type = crrcyType;
		index = coinIdx;
	}

	public void SetItemContent () {
		RechargeData data;
		int lastIndex = 0;
		// Any currency type other than gold reads the diamond table.
		if (type == CurrencyType.gold) {
			data = RechargeDataManager.GetGoldData (index);
			// lastIndex is the last valid index, so "lastIndex - 1" below means the second-to-last item.
			lastIndex = RechargeDataManager.GetGoldDatasCount () - 1;
		} else {
			data = RechargeDataManager.GetDiamondData (index);
			lastIndex = RechargeDataManager.GetDiamondDatasCount () - 1;
		}
		//ticket
		Text txtTicket= this.transform.Find ("txtTicket").GetComponent<Text>();
		txtTicket.text = "X " + data.coins.ToString();

		//desc
		Text txtDesc = this.transform.Find ("txtDesc").GetComponent<Text>();
		txtDesc.text = data.desc;
		
		//add bonus
		Text txtAdd = this.transform.Find ("btmBounds").Find ("txtAdd").GetComponent<Text>();
		Text txtOrgCount= this.transform.Find ("txtOrgCount").GetComponent<Text>();
		// The bonus percentage and the pre-bonus count appear only for packs with a positive
		// bonus; otherwise both labels are hidden.
		if (data.bonus > 0) {
			txtAdd.gameObject.SetActive (true);
			txtAdd.text = "+" + data.bonus + "%";

			txtOrgCount.gameObject.SetActive (true);
			txtOrgCount.text = "x " + data.orgcount.ToString ();
		} else {
			txtAdd.gameObject.SetActive (false);
			txtOrgCount.gameObject.SetActive (false);
		}

		//buy price
		Text txtBuy = this.transform.Find ("btnBuy").Find ("txtBuy").GetComponent<Text> (); 
		txtBuy.text = data.price;

		//coin pic
		string coinPath = "ArcherySprite/public/" + data.coinPath;
		Image imgTicket = this.transform.Find ("imgTicket").GetComponent<Image>();
		imgTicket.overrideSprite = Resources.Load(coinPath,typeof(Sprite)) as Sprite ; 

		// This code only ever hides the badge, so rows that keep it rely on the prefab having it
		// active.
		GameObject imgDis =  this.transform.Find ("imgCutOff").gameObject;
		// The cut-off badge stays only on even indices other than the second-to-last one; e.g.
		// with 6 packs (lastIndex 5) it shows on 0 and 2, not on 4.
		if (index % 2 == 1 || index == lastIndex - 1) {
			imgDis.SetActive (false);
		}
	}

	public void ClickBuy() {
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn, -1);
		RechargeData data;
		if (type == CurrencyType.gold) {
			data = RechargeDataManager.GetGoldData (index);
			// Uses the shop UI found in Start for this currency; that UI stores the index so its
			// purchase callback can look the pack up again.
			coinsShopUi.StartBuyProduct(data.productid, index);
		} else {
			data = RechargeDataManager.GetDiamondData (index);
			diamondShopUi.StartBuyProduct(data.productid, index);
		}
	}
}
