/*
 * Builds and runs the list of unbought recharge gifts and their purchase flow. InitUi shows every
 * unbought gift, while AutoPushUi shows at most two picked at random. Each item gets a
 * back-reference and its gift index, so it can call BuyGiftRequest. That stores the index in
 * curIndex and starts billing, and BuyCallback later reads curIndex to grant the awards, mark the
 * gift bought, fade the item out and show a result panel. The isBuying flag lets only one billing
 * request run until the callback arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class RechargetGiftUi : MonoBehaviour {

	public GameObject giftContent;

	public int curIndex;

	public TopUiManager topUiManager;

	private bool isBuying = false;

	public Canvas cvsUI;

	private bool isDeleting;

	/// <summary>
	/// Destroy is deferred to the end of the frame, so childCount stays stable during the loop and
	/// every existing item is removed before the coroutine adds new ones.
	/// </summary>
	public void InitUi()
	{
		for (int i = 0; i < giftContent.transform.childCount; i++)
		{
			Destroy (giftContent.transform.GetChild (i).gameObject);
		}
		StartCoroutine(LoadGiftsDelay(0.0f));
	}

	public void AutoPushUi()
	{
		for (int i = 0; i < giftContent.transform.childCount; i++)
		{
			Destroy (giftContent.transform.GetChild (i).gameObject);
		}
		StartCoroutine(AutoLoadGiftsDelay(0.0f));
	}

	/// <summary>
	/// Walks every gift index and makes an item only for gifts not yet bought that also have
	/// billing data; gifts with no RechargeData are skipped silently.
	/// </summary>
	IEnumerator LoadGiftsDelay(float delay)
	{
		yield return new WaitForSeconds (delay);
		for (int i = 0; i < GiftDataManager.GetRechargeGiftCount (); i++)
		{
			if(!GiftDataManager.IsRechargeGiftBuy(i)){
				RechargeData data = RechargeDataManager.GetGiftData(i);
				if(data == null)
				{
					continue;
				}
				RechargeGiftData giftData = GiftDataManager.GetRechargetGiftData(i);
				GameObject item;
				// Starter gifts use the prefab that shows props, and every other gift type uses
				// the plain one.
				if(giftData.type == GiftType.starterRecharge)
				{
					item = ResourceManager.CreateGameObjFullPath("prefeb/UI/itemGiftWithProp");
				}
				else
				{
					item = ResourceManager.CreateGameObjFullPath("prefeb/UI/itemGiftNoProp");
				}

				// Passing false keeps the prefab's local layout instead of its world position, so
				// the layout group can place it.
				item.transform.SetParent(giftContent.transform,false);
				RechargetGiftItem comp = item.transform.GetComponent<RechargetGiftItem>();
				comp.SetGiftUi(this);
				comp.SetGiftIndex(i);
                comp.SetItemContent(giftData, data.price);
			}
		}
	}
	/// <summary>
	/// Chooses up to two distinct unbought gifts at random. For example, with 5 gifts of which only
	/// 1 is unbought, maxPushCount drops from 2 to 1. With none unbought it becomes 0 and nothing
	/// is shown.
	/// </summary>
	IEnumerator AutoLoadGiftsDelay(float delay)
	{
		yield return new WaitForSeconds (delay);
		int maxPushCount = 2;
		int giftCount = GiftDataManager.GetRechargeGiftCount ();
		if(giftCount < maxPushCount)
		{
			maxPushCount = giftCount;
		}
		int unboughtCount = 0;
		for(int i = 0; i < giftCount; i++)
		{
			if(!GiftDataManager.IsRechargeGiftBuy(i))
			{
				unboughtCount++;
			}
		}
		if(unboughtCount < maxPushCount)
		{
			maxPushCount = unboughtCount;
		}
		// Rejection sampling: random indices are drawn until enough distinct unbought ones are
		// found. This ends because maxPushCount never exceeds unboughtCount.
		List<int> pushGifts = new List<int>();
		while(pushGifts.Count < maxPushCount)
		{
			// The int overload of Random.Range excludes the upper bound, so indices fall in
			// 0..giftCount-1.
			int randValue = Random.Range(0,giftCount);
			if(!GiftDataManager.IsRechargeGiftBuy(randValue) && pushGifts.IndexOf(randValue) < 0)
			{
				pushGifts.Add(randValue);
			}
		}
		for(int i = 0; i < pushGifts.Count; i++)
		{
			RechargeData data = RechargeDataManager.GetGiftData(pushGifts[i]);
			// A chosen gift without billing data is skipped, so fewer items than maxPushCount can
			// appear.
			if(data == null)
			{
				continue;
			}
			RechargeGiftData giftData = GiftDataManager.GetRechargetGiftData(pushGifts[i]);
			GameObject item;
			if(giftData.type == GiftType.starterRecharge)
			{
				item = ResourceManager.CreateGameObjFullPath("prefeb/UI/itemGiftWithProp");
			}
			else
			{
				item = ResourceManager.CreateGameObjFullPath("prefeb/UI/itemGiftNoProp");
			}
			
			item.transform.SetParent(giftContent.transform,false);
			RechargetGiftItem comp = item.transform.GetComponent<RechargetGiftItem>();
			comp.SetGiftUi(this);
			comp.SetGiftIndex(pushGifts[i]);
			comp.SetItemContent(giftData, data.price);
		}
	}

	/// <summary>
	/// When closing this panel leaves no border open, the background particles are shown again.
	/// </summary>
	public void ClickBtnCloseGift()
	{
		UIBaseManager.PopBorder ();
		if(UIBaseManager.GetBorderCount() == 0)
		{
			UIBaseManager.ShowParticles(true, -1);
		}
	}

	/// <summary>
	/// The guard ignores taps while a purchase is pending. curIndex must be set here because
	/// BuyCallback reads it instead of taking an index.
	/// </summary>
	public void BuyGiftRequest(int index)
	{
		if (isBuying)
			return;
		curIndex = index;
		isBuying = true;
		RechargeData data = RechargeDataManager.GetGiftData (curIndex);
		GameSDKManager.s_instance.DoBilling (data.productid, this, 2, 0);
	}

	/// <summary>
	/// Both branches clear isBuying at the end, so a failed purchase can be retried.
	/// </summary>
	public virtual void BuyCallback (bool result = false)
	{
		if (result) {
            MusicManager.PlaySoundWithEvent(SoundEvent.sale, -1);
			RechargeData data = RechargeDataManager.GetGiftData (curIndex);

			GiveGiftAfterBuy();
			float avgCoins = 0.0f;
			// Coins per unit of money, e.g. 1200 coins for 6 gives 200. Floor returns a float, so
			// the division is floating point.
			avgCoins = Mathf.Floor(data.coins) / data.rmb;
			Debug.Log("iap_for_gift: rmb:" + data.rmb + ",coins:" + data.coins);
            UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, data.productid, data.coins.ToString(), data.rmb,avgCoins);
			// The gift is marked bought before CheckHasRechargeGift runs and before the success
			// text is built.
			GiftDataManager.SetRechargeGiftBuy (curIndex);
			UnEnableContentGrid ();
			FadeOutAndRemoveItem ();
			if (!topUiManager.CheckHasRechargeGift())
			{
				ClickBtnCloseGift();
			}
			GameObject succObj = UIBaseManager.PushNewBorder("palBuyGiftSuccess", cvsUI.transform, BorderShowMode.scaleUp);
			Text txtRes = succObj.transform.Find("Text").GetComponent<Text>();
			RechargeGiftData giftData = GiftDataManager.GetRechargetGiftData(curIndex);
			txtRes.text = "You have got "+GeGiftContentDesc(giftData) + ", enjoy your game!";
		} else {
			GameObject succObj = UIBaseManager.PushNewBorder("palCompleteSuccess", cvsUI.transform, BorderShowMode.scaleUp);
			Text txtRes = succObj.transform.Find("Text").GetComponent<Text>();
			txtRes.text = "complete failed!";
		}
		isBuying = false;
	}

	/// <summary>
	/// Builds the reward text from the first award set only. Entries after the first get a "  +  "
	/// prefix, e.g. gold 500 then diamond 20 gives "500 coins  +  20 cash". Award types other than
	/// equip, diamond and gold add nothing.
	/// </summary>
	private string GeGiftContentDesc(RechargeGiftData giftData)
	{
		RechargeAwardData awardData = giftData.awardDatas[0];
		string res = string.Empty;
		for(int j= 0;j < awardData.awtype.Count;j++)
		{
			if(awardData.awtype[j] == AwardType.equip)
			{
				EquipData awarditem = EquipDataManager.GetEquipData(awardData.awardId[j]);
				if(j > 0)
				{
					res += "  +  " + awarditem.name;
				}
				else
				{
					res += awarditem.name;
				}
			}
			else if(awardData.awtype[j] == AwardType.diamond)
			{
				if(j > 0)
				{
					res += "  +  " + awardData.award[j].ToString() + " cash";
				}
				else
				{
					res +=  awardData.award[j].ToString() + " cash";
				}
				
			}
			else if(awardData.awtype[j] == AwardType.gold)
			{
				if(j > 0)
				{
					res += "  +  " + awardData.award[j].ToString() + " coins";
				}
				else
				{
					res +=  awardData.award[j].ToString() + " coins";
				}
			}
		}
		return res;
	}

	/// <summary>
	/// awtype, awardId and award are parallel lists read at the same j. Equipment is looked up by
	/// awardId, while diamonds and gold add the amount in award. The top bar counters refresh after
	/// a 0.1 s delay.
	/// </summary>
	private void GiveGiftAfterBuy()
	{
		RechargeGiftData giftData = GiftDataManager.GetRechargetGiftData (curIndex);
		RechargeAwardData awardData = giftData.awardDatas[0];
		for(int j= 0;j < awardData.awtype.Count;j++)
		{
			if(awardData.awtype[j] == AwardType.equip)
			{
				EquipData awarditem = EquipDataManager.GetEquipData(awardData.awardId[j]);
				EquipDataManager.ObtainNewEquip(awarditem);
			}
			else if(awardData.awtype[j] == AwardType.diamond)
			{
				GameDataManager.ChangeDiamond(awardData.award[j]);
				StartCoroutine(topUiManager.RefreshDiamondResultDelay(0.1f));
			}
			else if(awardData.awtype[j] == AwardType.gold)
			{
				GameDataManager.ChangeGold(awardData.award[j]);
				StartCoroutine(topUiManager.RefreshGoldResultDelay(0.1f));
			}
		}
	}

	//用动额刷新gridlayout bug修复脚本，将自身disable，再进行动画，动画完成之后再打开
	public void UnEnableContentGrid()
	{
		giftContent.GetComponent<VerticalLayoutGroup> ().enabled = false;
		// The 0.5 s delay matches the delayed Destroy in FadeOutAndRemoveItem, so the layout only
		// rebuilds after the faded item is gone.
		Invoke("EnableContentGrid",0.5f);
	}

	private void EnableContentGrid()
	{
		giftContent.GetComponent<VerticalLayoutGroup> ().enabled = true;
		isDeleting = false;
	}

	/// <summary>
	/// Finds the item whose giftIndex matches curIndex and returns if it isn't in the list. Every
	/// child is expected to carry a RechargetGiftItem component.
	/// </summary>
	public void FadeOutAndRemoveItem()
	{
		GameObject targetObj = null;
		for (int i = 0; i < giftContent.transform.childCount; i++)
		{
			GameObject child = giftContent.transform.GetChild (i).gameObject;
			if(child.GetComponent<RechargetGiftItem>().giftIndex == curIndex)
			{
				targetObj = child;
				break;
			}
		}
		if (targetObj == null) {
			return;
		}
		// All fades are joined, so every Image and Text under the item, the root included, reaches
		// zero alpha together after 0.3 s.
		Sequence fadeSqen = DOTween.Sequence ();
		//child image
		Image[] images = targetObj .GetComponentsInChildren<Image>();
		for(int j = 0;j < images.Length;j++)
		{
			Tween fadeTween =  ShortcutExtensions46.DOFade(images[j], 0f,0.3f);
			fadeTween.SetEase(Ease.Linear);
			fadeTween.SetAutoKill(true);
			fadeSqen.Join(fadeTween);
		}
		//child text
		Text[] texts = targetObj.GetComponentsInChildren<Text>();
		for(int j = 0;j < texts.Length;j++)
		{
			Tween fadeTween =  ShortcutExtensions46.DOFade(texts[j], 0f,0.3f);
			fadeTween.SetEase(Ease.Linear);
			fadeTween.SetAutoKill(true);
			fadeSqen.Join(fadeTween);
		}
		fadeSqen.SetAutoKill (true);
		// Destruction waits 0.5 s, which outlasts the 0.3 s fade.
		Destroy (targetObj, 0.5f);
	}
}
