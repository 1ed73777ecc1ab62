/*
 * Builds and runs the daily task panel. ReLoad clears the rows, creates one row per shown task a
 * frame later, fills the total reward panel and flies the rows in. Receiving a row through
 * DailyItem grants its awards, marks it received in DailyDataManager, lights the next mark on the
 * total panel and may offer an ad to double the reward. The total reward is claimed once through
 * ClickAllComplete, and both paths refresh the pending count badge and the bottom bar.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class DailyUi : MonoBehaviour {

	public Image comleteCond;
	public GameObject dailyContent;
	public int curIndex;
	public TopUiManager topUiManager;
	public BottomManager bottomManager;
	private bool isReceiveAll;
	/// <summary>
	/// Number of lit marks on the total panel; LoadTotal sets it and each receive adds one.
	/// </summary>
	private int showReceiveCount;
	public ViewAdvForDouble viewAdvForDouble;
	public Image imgReceive;

	public void ReLoad(){
		isReceiveAll = false;
		DailyDataManager.ResetDailyShowOrder ();
		LoadItems ();	
		curIndex = 0;
		LoadTotal ();
		StartCoroutine (ItemFlyOutDelay (0f));
	}

	IEnumerator ItemFlyOutDelay(float delay){
		yield return new WaitForSeconds (delay);
		ItemsFlyInOneByOne ();	
	}

	public void ClearItemContents(){
		int cntItems = dailyContent.transform.childCount;
		for (int i = 0; i < cntItems; i++) {
			Destroy (dailyContent.transform.GetChild (i).gameObject);
		}
	}

	void LoadItems () {
		ClearItemContents ();
		StartCoroutine (LoadItemsDelay ());
	}

	IEnumerator LoadItemsDelay () {
		// Waiting one frame lets the deferred Destroy calls from ClearItemContents finish, so new
		// rows start at child 0 and GetChild(index) in ClickBtnReceive matches the data index.
		yield return null;
		// Creates dailyCount - 1 rows, the same count as the marks that LoadTotal switches.
		for (int index = 0; index < DailyDataManager.dailyCount - 1; index++) {
			LoadItem (index);	
		}
	}

	void LoadItem(int index) {
		GameObject item = ResourceManager.CreateUiObj ("dailyItem");
		item.transform.SetParent (dailyContent.transform, false);
		item.GetComponent<DailyItem> ().dailyUi = this;
		item.GetComponent<DailyItem> ().index = index;

		DailyData data = DailyDataManager.GetDailyDataShow (index);
		Image dailyItemShow = item.transform.Find ("dailyItemShow").GetComponent<Image> ();
		Text txtDesc = dailyItemShow.transform.Find ("txtDesc").GetComponent<Text> ();
		txtDesc.text = DescManager.ParseDescString(data.desc, data.passdata, data.conddata);

		Image btmReceived = dailyItemShow.transform.Find ("btmReceived").GetComponent<Image> ();
		Button btnReceive = dailyItemShow.transform.Find ("btnReceive").GetComponent<Button> ();
		Image imgComplete = dailyItemShow.transform.Find ("imgComplete").GetComponent<Image> ();
		Image btmCompleted = dailyItemShow.transform.Find ("btmCompleted").GetComponent<Image> ();
		SetAwardInfo (dailyItemShow.gameObject, data);
		GameObject percent = dailyItemShow.transform.Find ("percent").gameObject;	

		Slider sldPercent = percent.transform.Find ("sldPercent").GetComponent<Slider> ();
		Text txtPercent = percent.transform.Find ("txtPercent").GetComponent<Text> ();
		int curCount = DailyDataManager.GetCompPercetCount (data.task);
		// Both values become floats before dividing, so 3 of 5 gives 0.6 rather than integer 0,
		// and the label reads "3/5".
		sldPercent.value = Mathf.Floor (curCount) / Mathf.Floor (data.passdata);
		txtPercent.text = curCount + "/" + data.passdata;

		TaskStatus taskStatus = DailyDataManager.GetShowTaskStatus (index);
		if (taskStatus == TaskStatus.completed) {
			btnReceive.gameObject.SetActive (true);
			imgComplete.gameObject.SetActive (false);
			btmCompleted.gameObject.SetActive (false);
		} else if (taskStatus == TaskStatus.notComplete){
			btnReceive.gameObject.SetActive (false);
			imgComplete.gameObject.SetActive (false);
			btmCompleted.gameObject.SetActive(true);
		}else{
			btnReceive.gameObject.SetActive (false);
			imgComplete.gameObject.SetActive (true);
			btmCompleted.gameObject.SetActive (false);
			btmReceived.gameObject.SetActive (true);
			Color cl = btmReceived.color;
			cl.a = 1;
			btmReceived.color = cl;
		}
	}

	void RefreshItem (int index) {	

	}

	void ItemsFlyInOneByOne () {
		int cntItems = dailyContent.transform.childCount;
		for (int i = 0; i < cntItems; i++) {
			// Each row starts 0.15 s after the previous one, so the fourth row (i = 3) starts at
			// 0.45 s.
			float delay = 0.15f * i;
			GameObject obj = dailyContent.transform.GetChild(i).Find("dailyItemShow").gameObject;
			StartCoroutine(UIBaseManager.FlyInItemFromRightDelay(delay, obj));
		}
	}

	void LoadTotal () {
		Image imgComplete = comleteCond.transform.Find ("imgComplete").GetComponent<Image> ();
		Button btnReceive = comleteCond.transform.Find ("btnReceive").GetComponent<Button> ();
		Text txtDesc = comleteCond.transform.Find ("txtDesc").GetComponent<Text> ();
		DailyData data = DailyDataManager.GetDailyDataWithType (TaskType.completeDaily);
		if (data != null) {
			txtDesc.text = DescManager.ParseDescString (data.desc, data.passdata, data.conddata);
			SetAwardInfo (comleteCond.gameObject, data);
		}
		// Counts tasks already received, capped at dailyCount - 1 because only that many
		// "comeplete" marks exist; the marks above the count are switched off.
		this.showReceiveCount = DailyDataManager.dailyCompleteCount - DailyDataManager.GetCanReceiveCount ();
		if (showReceiveCount >= DailyDataManager.dailyCount) {
			showReceiveCount = DailyDataManager.dailyCount - 1;
		}
		for (int i = 0; i < DailyDataManager.dailyCount - 1; i++) {
			string imgCompolete = "comeplete" + (i + 1);
			Image imgComplete1 = comleteCond.transform.Find (imgCompolete).GetComponent<Image> ();
			imgComplete1.gameObject.SetActive (i < showReceiveCount);		
		}
		int cntIsReceive= DailyDataManager.GetReceiveCount ();
		// With dailyCount 6, a received count of 6 shows the done mark, 5 shows the receive
		// button, and any lower count shows neither.
		if (cntIsReceive == DailyDataManager.dailyCount) {
			imgComplete.gameObject.SetActive (true);
			btnReceive.gameObject.SetActive (false);
		} else if (cntIsReceive == DailyDataManager.dailyCount - 1) {
			imgComplete.gameObject.SetActive (false);
			btnReceive.gameObject.SetActive (true);	
		} else {
			imgComplete.gameObject.SetActive (false);
			btnReceive.gameObject.SetActive (false);
		}
	}

	void SetAwardInfo (GameObject parent, DailyData data) {
		// Every parent has two award slots. Only the first min(2, awtype.Count) are activated and
		// filled, and unused slots are not hidden here, so with one award type only award1 is set.
		int cntAward = 2;
		GameObject[] listAward = new GameObject[cntAward];
		for (int i = 0; i < cntAward; i++) {
			string awardName = "award" + (i + 1);
			listAward[i] = parent.transform.Find (awardName).gameObject;
		}

		if (data.awtype.Count < cntAward) {
			cntAward = data.awtype.Count;		
		}

		for (int i = 0; i < cntAward; i++) {
			listAward[i].SetActive (true);
			Image imgAward = listAward[i].transform.Find ("imgAward").GetComponent<Image> ();
			UIBaseManager.SetAwardTypeSprite (data.awtype [i], ref imgAward);
			Text txtAward = listAward[i].transform.Find ("txtAward").GetComponent<Text> ();
			txtAward.text = data.award [i].ToString ();
		}
	} 

	public void ClickBtnReceive (int index) {
		curIndex = index;
		DailyData data = DailyDataManager.GetDailyDataShow (index);
		GameObject itemParent = dailyContent.transform.GetChild (index).gameObject;
		GameObject itemShow = itemParent.transform.Find ("dailyItemShow").gameObject;
		Image btmReceived = itemShow.transform.Find ("btmReceived").GetComponent<Image>();
		btmReceived.gameObject.SetActive (true);
		Button btnReceive = itemShow.transform.Find ("btnReceive").GetComponent<Button> ();
		btnReceive.gameObject.SetActive (false);
		UIBaseManager.FadeIn (btmReceived.gameObject, 0.3f, Ease.InQuad);
		StartCoroutine (ShowCompleteDelay (0.3f, itemShow));
		DailyDataManager.ReceiveTask (index);
		// Incremented before RefreshTotal so that it names the newly earned mark: with 2 marks
		// lit, it becomes 3 and comeplete3 fades in.
		showReceiveCount++;
		ShowAward (data, itemShow);
		RefreshTotal ();
		RefreshCanReceiveCountCount();
		bottomManager.RefreshReceiveData();
		
		//check double
		float probability = GameConfig.achieveDoubleProbability;
		// The doubling chance is clamped to 0.2–1 and turned into a percent. rd ranges over 0–100
		// inclusive, so a chance of 0.5 gives 50 and passes on 51 of 101 values.
		if (probability <= 0.2f) {
			probability= 0.2f;
		}
		else if (probability > 1) {
			probability = 1;
		}
		int percent = Mathf.FloorToInt(probability * 100f);
		int rd = UnityEngine.Random.Range(0,101);
		if(rd <= percent){
			viewAdvForDouble.CheckHasAdv(data.awtype, data.award, SDKEventType.viewAdvForDoubleDaily);
		}
	}

	void ShowAward(DailyData data, GameObject itemShow) {
		// Gold, diamond and strength awards are added to the player's totals. Every type also gets
		// the fly animation, but only when the top bar supplies a target image.
		int cntAward = 2;
		if (data.awtype.Count < cntAward) {
			cntAward = data.awtype.Count;		
		}
		for (int i = 0; i < cntAward; i++) {
			GameObject obj = null;
			float delay = 0;
			if(data.awtype[i] == AwardType.gold){
				GameDataManager.ChangeGold (data.award[i]);
				UmengTrack.Track (UmengTrack.TRACK_ID.Bonus, (int)BonusType.task, string.Empty, string.Empty, data.award[i], 0f);
			}else if(data.awtype[i] == AwardType.diamond){
				GameDataManager.ChangeDiamond(data.award[i]);
				UmengTrack.Track (UmengTrack.TRACK_ID.BonusItem, (int)BonusType.task, "diamond", string.Empty, data.award[i],1);
			}else if(data.awtype[i] == AwardType.strength){
				GameDataManager.ChangeStrenth(data.award[i]);
			}else{
				obj = null;
			}
			obj = topUiManager.GetConsumablesImage (data.awtype[i]);
			// The top bar refresh waits 0.8 s, the same length as the fly animation started below.
			StartCoroutine (UIBaseManager.RefreshCurrcencyDelay (topUiManager, 0.8f, data.awtype[i]));
			if (obj != null) {
				//get award			
				string awardName = "award" + (i + 1).ToString();
				Image imgAward = itemShow.transform.Find (awardName).Find ("imgAward").GetComponent<Image> ();
				StartCoroutine(AwardDelay(delay, imgAward.gameObject, obj));
			}
		}
	}

	IEnumerator AwardDelay(float delay, GameObject srcObj,GameObject targetObj){
		yield return new WaitForSeconds (delay);
		UIBaseManager.CloneFlyToTargetObj (srcObj, targetObj, this, 0.8f, true);
	}

	IEnumerator ShowCompleteDelay(float delay, GameObject itemShow){
		yield return new WaitForSeconds (delay);
		Image imgComplete = itemShow.transform.Find ("imgComplete").GetComponent<Image> ();
		UIBaseManager.ShowAndScaleDown (imgComplete.gameObject, 0.2f);
	}
	
	private void RefreshTotal () {
		// Marks are numbered from 1, so the count itself names the newest mark.
		string imgCompolete = "comeplete" + (showReceiveCount);
		Image imgComplete1 = comleteCond.transform.Find (imgCompolete).GetComponent<Image> ();
		imgComplete1.gameObject.SetActive (true);
		UIBaseManager.FadeIn (imgComplete1.gameObject, 0.5f, Ease.InQuad);
		// The total receive button appears once the completeDaily task checks as complete.
		if (DailyDataManager.CheckCompleteTask (TaskType.completeDaily)) {
			Button btnReceive = comleteCond.transform.Find ("btnReceive").GetComponent<Button> ();
			btnReceive.gameObject.SetActive (true);
		}
	}

	public void ClickAllComplete () {
		// Prevents granting the total reward twice; ReLoad clears the flag for a new day's reward.
		if (isReceiveAll) {
			return;		
		}
		isReceiveAll = true;
		DailyData data = DailyDataManager.GetDailyDataWithType (TaskType.completeDaily);
		Button btnReceive = comleteCond.transform.Find ("btnReceive").GetComponent<Button> ();
		btnReceive.gameObject.SetActive (false);
		// Uses the total panel as the award parent, so its award1 and award2 images fly to the top
		// bar.
		ShowAward (data, comleteCond.gameObject);
		StartCoroutine (ShowCompleteDelay (0.1f, comleteCond.gameObject));
		DailyDataManager.SetAllReceive ();
		// Unlike a single row, the total reward always runs the doubling ad check.
		viewAdvForDouble.CheckHasAdv(data.awtype, data.award, SDKEventType.viewAdvForDoubleDaily);
		RefreshCanReceiveCountCount();
		bottomManager.RefreshReceiveData();
	}

	public void HideSelf () {
		this.gameObject.SetActive (false);
	}
	
	public void RefreshCanReceiveCountCount(){
		int count= DailyDataManager.GetCanReceiveCount ();
		// The badge is hidden when nothing is waiting and otherwise shows the count.
		if (count == 0) {
			this.imgReceive.gameObject.SetActive (false);
		} else {
			this.imgReceive.gameObject.SetActive (true);
			Text txtCount= this.imgReceive.transform.Find("txtCount").GetComponent<Text>();
			txtCount.text = count.ToString();
		}
	}
}
