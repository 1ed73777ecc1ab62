/*
 * Builds and maintains a list of the gifts the player can currently receive, one prefab entry per
 * gift, and animates each claim. LoadItems rebuilds the list every time the panel is enabled. A
 * click on an entry goes to ClickBtnReceiveGift, which credits the rewards, flies their icons to
 * the top bar and fades the entry out. After the fade, CheckGift does one of two things. If the
 * same gift type can be received again, it refreshes the entry and fades it back in. Otherwise it
 * destroys the entry and renumbers the rest. The curIndex and isDeleting fields tie these steps
 * together, so only one claim runs at a time and each step acts on the child at curIndex.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class GiftBoxUi : MonoBehaviour {

	public GameObject giftContent;
	public GameObject imgAwardModel;
	public Canvas canvas;
	public Text txtGold;
	public BottomManager bottomManager;
	/// <summary>
	/// Child position of the entry being claimed. It is set before the fade begins and read by
	/// every later step of the claim sequence.
	/// </summary>
	private int curIndex;
	/// <summary>
	/// Blocks a second claim while one is animating. It is set on click and cleared 0.6 seconds
	/// later by EnableContentGrid.
	/// </summary>
	private bool isDeleting;
	public TopUiManager topUiManager; 
	public Image palMask;
	private void InitUi()
	{
		UIBaseManager.UiInit(palMask);
		isDeleting = false;
		LoadItems();
	}

	/// <summary>
	/// Runs each time the panel is shown, so the list always reflects the current gift data.
	/// </summary>
	void OnEnable () {
		InitUi();
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			UIBaseManager.EspaseProc();
			return;
		}
	}

	void OnDisable () {
		UIBaseManager.OnDisableProc();
	}
    
	private void LoadItems()
	{
		// Destroy only takes effect at the end of the frame, so childCount stays fixed during this
		// loop and every old entry is removed.
		if (giftContent.transform.childCount > 0)
		{
			for (int i = 0;i < giftContent.transform.childCount;i++)
			{
				Destroy(giftContent.transform.GetChild(i).gameObject);
			}
		}
		// With no receivable gifts, the old entries are still cleared and the list is left empty.
		int Count = GiftDataManager.GetReceiveGiftCount();
		if (Count <= 0)
		{
			return;
		}
		// A separate counter keeps entry indices contiguous. If gifts 0 and 2 are receivable but 1
		// is not, they get indices 0 and 1, matching their child positions.
		int curLoadItem = 0;
		for (int i=0;i<GiftDataManager.GetGiftDataCount();i++)
		{
			if (GiftDataManager.CheckCanReceiveGift(GiftDataManager.GetGiftData(i).type))
			{
				LoadItem(curLoadItem,GiftDataManager.GetGiftData(i).type);
				curLoadItem++;
			}
		}
		curIndex = 0;
	}

	/// <summary>
	/// Creates one entry under giftContent and links it back to this list. It then fills the
	/// description and up to two award slots from the gift's current level data.
	/// </summary>
	private void LoadItem(int index,GiftType type)
	{
		GameObject item = ResourceManager.CreateGameObjFullPath("prefeb/UI/giftItem");
		item.transform.SetParent(giftContent.transform,false);
		item.transform.GetComponent<GiftBoxItem>().SetGiftUi(this,index);
		item.transform.GetComponent<GiftBoxItem>().type = type;
		GiftData gifData = GiftDataManager.GetGiftData(type);
		GiftLevData giftLevData = GiftDataManager.GetGradeGiftLevData(type);		
		// The prefab has two award slots, btmaward1 and btmaward2. A level with three award types
		// shows only the first two, and one with a single type fills just btmaward1.
		int nAwardTypeCount = 2;
		SetDesc(item,type);
		if (giftLevData.awtype.Count < nAwardTypeCount)
		{
			nAwardTypeCount = giftLevData.awtype.Count;
		}
		for (int i=0;i<nAwardTypeCount;i++)
		{
			string name = "btmaward" + (i+1).ToString();
			GameObject award = item.transform.Find(name).gameObject;
			award.SetActive(true);
			award.transform.Find("txtData").GetComponent<Text>().text = giftLevData.award[i].ToString();
			Image imgAward = award.transform.Find("imgAward").GetComponent<Image>();
			UIBaseManager.SetAwardTypeSprite(giftLevData.awtype[i],ref imgAward);
		}
	}

	private void SetDesc(GameObject item,GiftType type)
	{
		GiftData gifData = GiftDataManager.GetGiftData(type);
		// Gifts of type winGame append GetCurGiftLevCount to their description.
		if (type == GiftType.winGame)
		{
			item.transform.Find("txtDesc").GetComponent<Text>().text = DescManager.ParseDescString(gifData.desc,0) + GiftDataManager.GetCurGiftLevCount(type);
		}
		else
		{
			item.transform.Find("txtDesc").GetComponent<Text>().text = DescManager.ParseDescString(gifData.desc,0);
		}
	}

	/// <summary>
	/// Rewrites an existing entry in place after a claim moved its gift to a new level. Unlike
	/// LoadItem, it also hides the slots the new level no longer uses.
	/// </summary>
	private void RefreshItem(int index)
	{
		GameObject item = giftContent.transform.GetChild(index).gameObject;
		item.transform.SetParent(giftContent.transform,false);
		GiftBoxItem boxItem = item.GetComponent<GiftBoxItem>();
		GiftData gifData = GiftDataManager.GetGiftData(boxItem.type);
		GiftLevData giftLevData = GiftDataManager.GetGradeGiftLevData(boxItem.type);
		int nAwardTypeCount = 2;
		SetDesc(item,boxItem.type);
		if (giftLevData.awtype.Count < nAwardTypeCount)
		{
			nAwardTypeCount = giftLevData.awtype.Count;
		}
		for (int i=0;i<nAwardTypeCount;i++)
		{
			string name = "btmaward" + (i+1).ToString();
			GameObject award = item.transform.Find(name).gameObject;
			award.SetActive(true);
			award.transform.Find("txtData").GetComponent<Text>().text = giftLevData.award[i].ToString();
			Image imgAward = award.transform.Find("imgAward").GetComponent<Image>();
			UIBaseManager.SetAwardTypeSprite(giftLevData.awtype[i],ref imgAward);
		}
		// Turns off the remaining slots. With one award type, i runs only at 1 and btmaward2 is
		// hidden.
		for (int i=nAwardTypeCount;i<2;i++)
		{
			item.transform.Find("btmaward" + (i+1).ToString()).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Handles a claim. It credits each shown award at once, flies its icon toward the matching
	/// top-bar counter, marks the gift received, then starts the fade that ends in CheckGift.
	/// Clicks are ignored while a previous claim is still animating.
	/// </summary>
	public void ClickBtnReceiveGift(int index,GiftType type)
	{
		if (!isDeleting)
		{
			GiftLevData glData = GiftDataManager.GetGradeGiftLevData(type);
			isDeleting = true;
			curIndex = index;
			GameObject item = giftContent.transform.GetChild(index).gameObject;
			int nAwardTypeCount = 2;
			if (glData.awtype.Count < nAwardTypeCount)
			{
				nAwardTypeCount = glData.awtype.Count;
			}
			for (int i=0;i<nAwardTypeCount;i++)
			{
				string name = "btmaward" + (i+1).ToString();
				Image image = item.transform.Find(name).Find("imgAward").GetComponent<Image>();
				// Staggers the fly effects by 0.1 seconds per slot, so the second award leaves 0.1
				// seconds after the first.
				float fdelay = 0.1f*i;
				GameObject consumableImage;
				// Only gold, diamond and strength change stored values here. Other award types
				// still get the counter refresh and the fly effect but credit nothing.
				if (glData.awtype[i] == AwardType.gold)
				{
					GameDataManager.ChangeGold(glData.award[i]);
					UmengTrack.Track(UmengTrack.TRACK_ID.Bonus,(int)(UmengTrack.sourceType.offers),"","",glData.award[i],0);

				}
				else if (glData.awtype[i] == AwardType.diamond)
				{
					GameDataManager.ChangeDiamond(glData.award[i]);
					UmengTrack.Track(UmengTrack.TRACK_ID.BonusItem,4,UmengTrack.MONEY_TYPE.diamond,"",glData.award[i],1);
				}
				else if (glData.awtype[i] == AwardType.strength)
				{
					GameDataManager.ChangeStrenth(glData.award[i]);

				}
				consumableImage = topUiManager.GetConsumablesImage(glData.awtype[i]);
				// The counter refresh waits 0.8 seconds, the same duration as the fly effect, so
				// the number changes as the icon lands.
				StartCoroutine(UIBaseManager.RefreshCurrcencyDelay(topUiManager,0.8f,glData.awtype[i]));

				// Award types without a top-bar image get no fly effect.
				if (consumableImage != null)
				{
					StartCoroutine(AwardDelay(fdelay,image.gameObject,consumableImage));
				}
			}

			// ReceiveGift must run before FadeOutAndCheckGift, because CheckGift asks
			// GiftDataManager whether this type is still receivable once the fade ends.
			GiftDataManager.ReceiveGift(type);
			bottomManager.RefreshGiftData();
			UnEnableContentGrid();
			FadeOutAndCheckGift();
		}
	}
	
	/// <summary>
	/// Runs the same guarded fade-and-check removal as a claim for the entry at index, without
	/// reading gift level data or launching fly effects.
	/// </summary>
	public void AwardEvent(int index)
	{
		if (!isDeleting)
		{
			isDeleting = true;
			curIndex = index;
			AwardGoldEvent();
			UnEnableContentGrid();
			FadeOutAndCheckGift();
		}
	}

	IEnumerator AwardDelay(float delay,GameObject srcObj,GameObject targetObj)
	{
		yield return new WaitForSeconds(delay);
		UIBaseManager.CloneFlyToTargetObj(srcObj,targetObj,this,0.8f,true);
	}

	public void AwardGoldEvent()
	{
		StartCoroutine(AwardGoldOneByOne());
	}

	IEnumerator AwardGoldOneByOne()
	{
		yield return null;
	}


	/// <summary>
	/// Disabling the layout group keeps it from moving the other entries while the claimed one
	/// fades or is destroyed. After 0.6 seconds, by which time the 0.3 second fade and CheckGift
	/// have run, EnableContentGrid lets the list close the gap and accept clicks again.
	/// </summary>
	public void UnEnableContentGrid()
	{
		giftContent.GetComponent<VerticalLayoutGroup>().enabled = false;
		Invoke("EnableContentGrid",0.6f);
	}
	
	private void EnableContentGrid()
	{
		giftContent.GetComponent<VerticalLayoutGroup>().enabled = true;
		isDeleting = false;
	}


	/// <summary>
	/// Alternative removal path. It fades the entry and all its images and texts over 0.5 seconds,
	/// and when the root image's fade completes, delete destroys whatever child is at curIndex at
	/// that moment.
	/// </summary>
	public void DeleteAfterFadeOut()
	{
		GameObject item = giftContent.transform.GetChild(curIndex).gameObject;
		Tween tween = item.GetComponent<Image>().DOFade(0,0.5f);
		tween.SetEase(Ease.Linear);
		tween.OnComplete(delete);
		Image[] images = item.GetComponentsInChildren<Image>();
		for (int i=0;i<images.Length;i++)
		{
			Tween tween1 = images[i].DOFade(0,0.5f);
			tween1.SetEase(Ease.Linear);
			
		}
		Text[] texts = item.GetComponentsInChildren<Text>();
		for (int i=0;i<texts.Length;i++)
		{
			Tween tween1 = texts[i].DOFade(0,0.5f);
			tween1.SetEase(Ease.Linear);
			
		}
		
	}

	/// <summary>
	/// Fades every Image and Text under the entry to transparent over 0.3 seconds as one joined
	/// sequence, and schedules CheckGift for when that time has passed.
	/// </summary>
	public void FadeOutAndCheckGift()
	{
		GameObject item = giftContent.transform.GetChild(curIndex).gameObject;
		Sequence seq = DOTween.Sequence();
		Image[] images = item.GetComponentsInChildren<Image>();
		for (int i=0;i<images.Length;i++)
		{
			Tween tween1 = images[i].DOFade(0,0.3f);
			tween1.SetEase(Ease.Linear);
			tween1.SetAutoKill(true);
			seq.Join(tween1);
			
		}
		Text[] texts = item.GetComponentsInChildren<Text>();
		for (int i=0;i<texts.Length;i++)
		{
			Tween tween1 = texts[i].DOFade(0,0.3f);
			tween1.SetEase(Ease.Linear);
			tween1.SetAutoKill(true);
			seq.Join(tween1);
		}
		seq.SetAutoKill(true);
		StartCoroutine(CheckGiftDelay(0.3f,item));
	}

	IEnumerator CheckGiftDelay(float delay,GameObject item)
	{
		yield return new WaitForSeconds(delay);
		CheckGift(item);
	}

	/// <summary>
	/// Reverse of FadeOutAndCheckGift: brings the entry at curIndex back to full alpha over 0.3
	/// seconds.
	/// </summary>
	public void RestoreItemFade()
	{
		GameObject item = giftContent.transform.GetChild(curIndex).gameObject;
		Sequence seq = DOTween.Sequence();
		Image[] images = item.GetComponentsInChildren<Image>();
		for (int i=0;i<images.Length;i++)
		{
			Tween tween1 = images[i].GetComponent<Image>().DOFade(1,0.3f);
			tween1.SetEase(Ease.Linear);
			tween1.SetAutoKill(true);
			seq.Join(tween1);
			
		}
		Text[] texts = item.GetComponentsInChildren<Text>();
		for (int i=0;i<texts.Length;i++)
		{
			Tween tween1 = texts[i].GetComponent<Text>().DOFade(1,0.3f);
			tween1.SetEase(Ease.Linear);
			tween1.SetAutoKill(true);
			seq.Join(tween1);
		}
		seq.SetAutoKill(true);
	}

	/// <summary>
	/// Decides the entry's fate after a claim. If its gift type is receivable again, it is
	/// refreshed and faded back in after 0.3 seconds. Otherwise it is destroyed and the remaining
	/// indices are recomputed.
	/// </summary>
	public void CheckGift(GameObject item)
	{
		GiftBoxItem boxItem = item.GetComponent<GiftBoxItem>();
		GiftType type = boxItem.type;
		
		if (GiftDataManager.CheckCanReceiveGift(type))
		{
			StartCoroutine(RestoreItemDelay(0.3f));
		}
		else
		{
			Destroy(giftContent.transform.GetChild(curIndex).gameObject);
			// ReOrderItems runs in the same frame as Destroy, while the destroyed child still sits
			// at curIndex, which is why it skips that position.
			ReOrderItems();
			
		}
	}

	IEnumerator RestoreItemDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		// The refresh comes first so the new level's awards are in place before the entry becomes
		// visible again.
		RefreshItem(curIndex);
		RestoreItemFade();
	}

	public void delete()
	{
		Destroy(giftContent.transform.GetChild(curIndex).gameObject);
	}

	/// <summary>
	/// Renumbers every entry except the one at curIndex to its position after removal. With
	/// children 0, 1, 2 and curIndex 1, child 0 keeps 0 and child 2 becomes 1.
	/// </summary>
	public void ReOrderItems()
	{
		int newIndex = 0;
		for (int i=0;i<giftContent.transform.childCount;i++)
		{
			if (curIndex != i)
			{
				GameObject item = giftContent.transform.GetChild(i).gameObject;
				GiftBoxItem boxItem = item.GetComponent<GiftBoxItem>();
				boxItem.index = newIndex;
				newIndex ++;
			}
		}
	}
}
