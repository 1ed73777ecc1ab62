/*
 * Offers a rewarded-video trial of the recommended bow. CheckPush opens the palPushTryEquip border
 * only when a video can show and both CDManager checks pass. ClickBtnAdv then requests the video.
 * On success the trial starts, the recommended equipment becomes current and a completion border
 * is pushed; on failure a prompt appears and the border closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// Try Equip
public class TryEquipPush : EquipPush {
	// try equip
	public Button btnAdvForTry;
	/// <summary>
	/// Blocks repeat video taps for 2 seconds, via ResetTryFlagDelay.
	/// </summary>
	private	bool	isTry;

	public override bool CheckPush()
	{
		if(GameSDKManager.s_instance.CanShowVideo() 
		   && CDManager.IsNeedPushTryEquip(EquipType.bow)
		   && CDManager.CanPushEquip())
		{
			PushEquip(EquipType.bow);

			// Particles are hidden so they do not draw over the pushed border.
			UIBaseManager.HideParticles (true, -1);
			return true;
		}
		return false;
	}

	protected override void PushEquip(EquipType type)
	{
		// The pushed type is kept in equipType, so the success callback later starts the trial for
		// that type.
		equipType = type;
		LoadEquipInfo(equipType);
		if(palMask != null) palMask.SetActive(true);

		// push border
		UIBaseManager.PushBorder("palPushTryEquip", BorderShowMode.scaleUp, null);

		// refresh data
		CDManager.RefreshPushEquipType();

		// umeng track
		EquipData data = EquipDataManager.GetRecommendEquip(type);
		UmengTrack.Track(UmengTrack.TRACK_ID.tryEquip, 0, "open", data.umengID, 0, 0);
	}

	// BtnLifeTle - btnTryEquip
	public void ClickBtnAdvForTryBegin()
	{
		UIBaseManager.MakeBtnScale(btnAdvForTry, true);		
	}

	public void ClickBtnAdvForTryCancel()
	{
		UIBaseManager.MakeBtnScale(btnAdvForTry, false);		
	}

	public void ClickBtnAdv()
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);

		if(isTry) 
			return;
		isTry = true;

		StartCoroutine(ResetTryFlagDelay(2.0f));

		if(palMask != null) palMask.SetActive(false);
		GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTryEquip, this);
		// The button stays non-interactable after the tap, while isTry is cleared again after 2
		// seconds.
		btnAdvForTry.interactable = false;
	}

	// on view video successed
	public void ViewVideoSuccessCallback()
	{
		CDManager.BeginTryEquip(equipType);
		MusicManager.PlaySoundWithEvent(SoundEvent.collectACoin, -1);

		// refresh use gun type
		EquipData data = EquipDataManager.GetRecommendEquip(equipType);
		// With no recommended equipment, the trial still starts but the current equipment and
		// tracking are left unchanged.
		if(data != null)
			EquipDataManager.SetCurEquipId(equipType, data.id);

		// umeng track
		if(data != null)
			UmengTrack.Track(UmengTrack.TRACK_ID.tryEquip, 0, "view", data.umengID, 0, 0);

		CloseBorder();
		UIBaseManager.PushNewBorder("palCompleteSuccess", transform.parent, BorderShowMode.scaleUp, null);
	}

	// on view video failed
	public void ViewVideoFailedCallback()
	{
		UIBaseManager.PromptViewAdvFailed(btnAdvForTry.gameObject);
		CloseBorder();
	}


	private System.Collections.IEnumerator ResetTryFlagDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		isTry = false;
	}
}
