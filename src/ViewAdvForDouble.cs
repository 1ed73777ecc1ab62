/*
 * Runs a popup that offers double rewards for watching a video. CheckHasAdv opens it only when a
 * video can be shown. It fills the two award slots through RefreshAwards, stores the video event
 * type, pushes the border and bans the top and bottom bars. ClickBtnVeiwAdv then asks
 * GameSDKManager for the video. ShowAward credits the stored awards and plays the fly and count
 * animations. Both ShowAward and ViewVideoForDoubleFailed clear the in-progress flag, lift the
 * bans and pop the border. ShowAward reads the lists saved by RefreshAwards, so it needs
 * CheckHasAdv to have opened the popup first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// 看广告双倍奖励
/// </summary>
public class ViewAdvForDouble : MonoBehaviour {
	public TopUiManager topUiManager;
	public Button btnViewAdv;


	List<AwardType> awtypes = null;
	List<int> awards = null;

	SDKEventType videoType;

	/// <summary>
	/// Set when a video request starts and cleared by ShowAward or ViewVideoForDoubleFailed, so
	/// further taps in between do not request a second video.
	/// </summary>
	bool isViewAdv=false;

	public void ClickBtnVeiwAdv()
	{
		if(isViewAdv)
		{
			return;
		}
		isViewAdv = true;
		GameSDKManager.s_instance.ShowVideo (videoType,this);
	}

	public void ClickBtnClose()
	{
		UIBaseManager.PopBorder ();
		UIBaseManager.isTopBan = false;
		UIBaseManager.isBottomBan = false;
	}

	//奖励奖励
	public void RefreshAwards(List<AwardType> tmpAwtypes,List<int> tmpAwards)
	{
		awtypes = tmpAwtypes;
		awards = tmpAwards;
		// The panel has exactly two slots, award1 and award2. With fewer award types only that
		// many slots are filled and the other is hidden; any entries past two are ignored.
		int awardCount = 2;
		GameObject[] objAwards = new GameObject[awardCount];
		for (int i = 0; i < awardCount; i++) {
			string objName = "award" + (i + 1);
			objAwards [i] = transform.Find ("palAward").Find (objName).gameObject;
		}

		if (awtypes.Count < awardCount) {
			awardCount = awtypes.Count;
		}
		for (int i = 0; i < awardCount; i++) {
			objAwards [i].SetActive (true);
			var img = objAwards [i].transform.Find ("imgAward").GetComponent<Image> ();
			UIBaseManager.SetAwardTypeSprite (awtypes [i], ref img);

			var txtAward = objAwards [i].transform.Find ("txtAward").GetComponent<Text> ();
			txtAward.text = awards [i].ToString();
		}
		// Hides the slots left unused: with one award type, award2 is turned off.
		for (int i = awardCount; i < objAwards.Length; i++) {
			objAwards [i].SetActive (false);
		}
	}


	public void ViewVideoForDoubleFailed()
	{
		isViewAdv = false;
		UIBaseManager.PromptViewAdvFailed (btnViewAdv.gameObject);
		UIBaseManager.isTopBan = false;
		UIBaseManager.isBottomBan = false;
		UIBaseManager.PopBorder ();
	}

	public void ShowAward()
	{
		// Uses the same two-slot cap as RefreshAwards. It reads the lists RefreshAwards stored,
		// which start null until CheckHasAdv has run.
		int awardCount = 2;
		if (awtypes.Count < awardCount) {
			awardCount = awtypes.Count;
		}
		for (int i = 0; i < awardCount; i++) {
			// Stays 0, so each icon's fly animation starts right away. Only the count pop-ups are
			// staggered.
			float delay = 0;
			if (awtypes[i] == AwardType.gold) {
				int addGold = awards[i];
				GameDataManager.ChangeGold (addGold);
				UmengTrack.Track (UmengTrack.TRACK_ID.Bonus,(int)BonusType.video,string.Empty,string.Empty,addGold,0);
			} else if (awtypes[i] == AwardType.diamond) {
				int addDiamond = awards[i];
				GameDataManager.ChangeDiamond (addDiamond);
				UmengTrack.Track (UmengTrack.TRACK_ID.BonusItem,(int)BonusType.video,"diamond",string.Empty,addDiamond,1);
			} else if (awtypes[i] == AwardType.strength) {
				int addStrength = awards[i];
				GameDataManager.ChangeStrenth (addStrength);
			}
			// An equip award matches none of the branches above, so nothing is credited for it,
			// but it still gets the fly and count animations.
			GameObject targetObj = topUiManager.GetConsumablesImage (awtypes[i]);
			StartCoroutine(UIBaseManager.RefreshCurrcencyDelay(topUiManager,0.8f,awtypes[i]));

			string nameObj = "award" + (i + 1).ToString();
			Image imgAward = transform.Find ("palAward").Find (nameObj).Find ("imgAward").GetComponent<Image>();
			StartCoroutine (AwardDelay (delay, imgAward.gameObject, targetObj));

			// Staggers the count pop-ups by 0.3 s per slot: slot 0 appears at 0 s and slot 1 at
			// 0.3 s.
			float delay1 = 0.3f * i;
			StartCoroutine(ShowAwardCountDelay(delay1,btnViewAdv.gameObject,awtypes[i],awards[i]));
		}

		// The bans are lifted and the border is popped right after the coroutines are started, not
		// after they finish.
		UIBaseManager.isTopBan = false;
		UIBaseManager.isBottomBan = false;
		UIBaseManager.PopBorder();
		isViewAdv = false;
	}

	IEnumerator AwardDelay(float delay,GameObject srcObj,GameObject targetObj)
	{
		yield return new WaitForSeconds(delay);
		UIBaseManager.CloneFlyToTargetObj (srcObj, targetObj, this, 0.8f, true);
	}


	IEnumerator ShowAwardCountDelay(float delay,GameObject father,AwardType Type,int award)
	{
		yield return new WaitForSeconds(delay);
		Vector3 initPos = transform.position;
		// The pop-up starts at this panel's position, is parented to the panel's parent, and is
		// destroyed 1.5 s later.
		var btmAward = UIBaseManager.AwardPromWorldMoveUp (transform.parent,75,Type,award,initPos);
		StartCoroutine(UIBaseManager.DestroyObjDelay (1.5f,btmAward.gameObject));
	}

	/// <summary>
	/// 检测是否有视频可看增加道具数目到达
	/// </summary>
	/// <returns><c>true</c>, if has adv was checked, <c>false</c> otherwise.</returns>
	/// <param name="tmpAwtypes">Tmp awtypes.</param>
	/// <param name="tmpAwards">Tmp awards.</param>
	public bool CheckHasAdv(List<AwardType> tmpAwtypes,List<int> tmpAwards,SDKEventType type)
	{
		// When no video can be shown, nothing is opened or changed and false is returned.
		if (GameSDKManager.s_instance.CanShowVideo ()) {
			
			RefreshAwards (tmpAwtypes,tmpAwards);
			videoType = type;
			UIBaseManager.PushBorder ("palAdvForDouble",BorderShowMode.scaleUp,this);
			UIBaseManager.isTopBan = true;
			UIBaseManager.isBottomBan = true;
			return true;
		}
		return false;
			
	}




	public void ClickBtnVewAdvBegan()
	{
		UIBaseManager.MakeBtnScale (btnViewAdv,true);
	}

	public void ClickBtnVewAdvCancel()
	{
		UIBaseManager.MakeBtnScale (btnViewAdv,false);
	}




}
