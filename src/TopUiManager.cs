using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// Looks up: btnGold/{imgGold,txtGold}, btnDiamond/{imgDiamond,txtDiamond}, btnStrength/{imgStrength,txtStrength,txtCutdown},
// palStrengthShop/itemStrength1..n/{txtCount,txtPrice}; canvases cvsCoinsShop, cvsDiamondShop, cvsStastics.
/// <summary>
/// The currency bar: gold, diamond and strength with its restore countdown, the player's name and head. Opens the
/// coin, diamond and strength shops, the recharge gifts and (from the head) the statistics.
/// </summary>
public class TopUiManager : MonoBehaviour
{
	const string coinShopCvs = "cvsCoinsShop";
	const string diamondShopCvs = "cvsDiamondShop";
	const string stasticsCvs = "cvsStastics";

	public Button btnGold;
	public Button btnDiamond;
	public Button btnStrength;
	public Button btnRechargeGift;
	public Image imgHead;
	public Text txtName;
	public GameObject palStrengthShop;
	public CoinsShopUi coinsShopUi;
	public DiamondShopUi diamondShopUi;
	public RechargetGiftUi rechargetGiftUi;

	// Who opened a shop; the shop calls it back after a purchase (EquipShopUiManager, named "EQSUiControl").
	public MonoBehaviour whoIsDoingIap;

	bool isCheckStrenth;
	float nextGiftPushTime;

	void OnEnable()
	{
		ReflushGold();
		ReflushDiamond();
		BeginCheckStrenthRestroe();
		RefreshGoogleSelfLB();
	}

	void Update()
	{
		if (isCheckStrenth)
		{
			RefreshStrenth();
		}
	}

	//------------ currencies
	public void ReflushGold()
	{
		btnGold.transform.Find("txtGold").GetComponent<Text>().text = GameDataManager.gold.ToString();
	}

	public void ReflushDiamond()
	{
		btnDiamond.transform.Find("txtDiamond").GetComponent<Text>().text = GameDataManager.diamond.ToString();
	}

	public void RereshCurrencyDelay(AwardType type)
	{
		if (type == AwardType.gold)
		{
			ReflushGold();
		}
		else if (type == AwardType.diamond)
		{
			ReflushDiamond();
		}
		else if (type == AwardType.strength)
		{
			RefreshStrenth();
		}
	}

	public IEnumerator RefreshGoldResultDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		ReflushGold();
	}

	public IEnumerator RefreshDiamondResultDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		ReflushDiamond();
	}

	// The bar's icon of a currency (where awards fly to); null for other award types.
	public GameObject GetConsumablesImage(AwardType type)
	{
		switch (type)
		{
			case AwardType.gold:
				return btnGold.transform.Find("imgGold").gameObject;
			case AwardType.diamond:
				return btnDiamond.transform.Find("imgDiamond").gameObject;
			case AwardType.strength:
				return btnStrength.transform.Find("imgStrength").gameObject;
		}
		return null;
	}

	//------------ strength
	/// <summary>
	/// Shows strength and, below the restore threshold, the time to the next point until it is reached.
	/// </summary>
	public void BeginCheckStrenthRestroe()
	{
		isCheckStrenth = true;
		RefreshStrenth();
	}

	void RefreshStrenth()
	{
		// Also credits the points restored meanwhile.
		float surplus = CDManager.CalStrenthRestoreSurplusTime();
		btnStrength.transform.Find("txtStrength").GetComponent<Text>().text = GameDataManager.strenth.ToString();
		bool isRestoring = GameDataManager.strenth < GameConfig.maxStrenthRestroeThreshold;
		Text txtCutdown = btnStrength.transform.Find("txtCutdown").GetComponent<Text>();
		txtCutdown.gameObject.SetActive(isRestoring);
		txtCutdown.text = CDManager.TransToDataTime(surplus);
		isCheckStrenth = isRestoring;
	}

	/// <summary>
	/// The strength shop: packs of RechargeDataManager's strength data, paid with diamonds.
	/// </summary>
	public void ClickBtnStrength()
	{
		if (UIBaseManager.isTopBan)
		{
			return;
		}
		for (int i = 0; i < RechargeDataManager.GetStrengthDataCount(); i++)
		{
			StrengthData data = RechargeDataManager.GetStrengthData(i);
			Transform item = palStrengthShop.transform.Find("itemStrength" + (i + 1));
			item.Find("txtCount").GetComponent<Text>().text = "x " + data.count;
			item.Find("txtPrice").GetComponent<Text>().text = Mathf.CeilToInt(data.price).ToString();
		}
		UIBaseManager.PushBorder(palStrengthShop.name, BorderShowMode.scaleUp, this);
	}

	public void ClickBuyStrength(int index)
	{
		StrengthData data = RechargeDataManager.GetStrengthData(index);
		UIBaseManager.PopBorder();
		if (GameDataManager.ChangeDiamond(-Mathf.CeilToInt(data.price)))
		{
			GameDataManager.ChangeStrenth(data.count);
			MusicManager.PlaySoundWithEvent(SoundEvent.reward);
			ReflushDiamond();
			RefreshStrenth();
		}
		else
		{
			ClickDiamondShop();
		}
	}

	public void ClickCloseStrength()
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
		UIBaseManager.PopBorder();
	}

	//------------ shops
	public void ClickCoinShop()
	{
		if (UIBaseManager.isTopBan)
		{
			return;
		}
		// Only the equipment shop (when shown) wants to hear about the purchase.
		whoIsDoingIap = FindObjectOfType<EquipShopUiManager>();
		coinsShopUi.LoadCoinItems();
		UIBaseManager.PushAndGotoCvs(coinShopCvs, true);
	}

	public void ClickDiamondShop()
	{
		if (UIBaseManager.isTopBan)
		{
			return;
		}
		whoIsDoingIap = FindObjectOfType<EquipShopUiManager>();
		diamondShopUi.LoadCoinItems();
		UIBaseManager.PushAndGotoCvs(diamondShopCvs, true);
	}

	//------------ recharge gifts
	public bool CheckHasRechargeGift()
	{
		return GiftDataManager.GetCanRechargeGiftCount() > 0;
	}

	// A hint on the gift button.
	public void TellPlayerOpenGift()
	{
		btnRechargeGift.transform.DOScale(1.2f, 0.5f).SetLoops(6, LoopType.Yoyo);
	}

	public void ClickBtnRechargeGift()
	{
		if (UIBaseManager.isTopBan)
		{
			return;
		}
		PushRechargeGift();
		rechargetGiftUi.InitUi();
	}

	/// <summary>
	/// Offers some unbought gifts, at most once per GameConfig.pushBorderInterval.
	/// </summary>
	public void CheckPushRechargeGift()
	{
		if (!CheckHasRechargeGift() || Time.time < nextGiftPushTime)
		{
			return;
		}
		nextGiftPushTime = Time.time + GameConfig.pushBorderInterval;
		PushRechargeGift();
		rechargetGiftUi.AutoPushUi();
	}

	// RechargetGiftUi shows the particles again when its border closes.
	void PushRechargeGift()
	{
		UIBaseManager.HideParticles(true);
		UIBaseManager.PushBorder(rechargetGiftUi.gameObject.name, BorderShowMode.scaleUp, rechargetGiftUi);
	}

	//------------ player
	public void RefreshGoogleSelfLB()
	{
		if (GameSDKManager.s_instance.isGoogleLogin)
		{
			txtName.text = GameSDKManager.s_instance.selfGGPLB.name;
			UIBaseManager.RefreshHeadImage(imgHead, TextrueIndex.selfHead, GameSDKManager.s_instance.selfGGPLB.headUri, this);
		}
		else
		{
			txtName.text = GameDataManager.showUserId;
		}
	}

	/// <summary>
	/// Downloads the player's picture into img, keeping it as GameSDKManager's head texture.
	/// </summary>
	public void downloadPicture(string url, Image img)
	{
		StartCoroutine(UIBaseManager.DownloadTextureProc(url, tex =>
		{
			GameSDKManager.s_instance.headTexture = tex;
			UIBaseManager.RefreshHeadImage(img, TextrueIndex.selfHead);
		}));
	}

	public void ClickBtnHead()
	{
		if (UIBaseManager.isTopBan)
		{
			return;
		}
		UIBaseManager.PushAndGotoCvs(stasticsCvs, true);
	}
}
