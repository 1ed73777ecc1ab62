/*
 * Popup offering a piece of equipment. It shows the equipment's sprite and name, can send the
 * player to the equipment shop, and can unlock the item for a trial after a rewarded video.
 * equipId must be set before SetContent, which reads it to fill the popup. The isTry flag stops a
 * second video request from starting while one is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class GiveGiftBorder : PopFormBase
{
	public Button btnTry;
	private bool isTry = false;
	public int equipId = -1;
	void Start()
	{
		// The trial button can be pressed only if a video is available when the popup starts.
		if (GameSDKManager.s_instance.CanShowVideo())
		{
			btnTry.interactable = true;
		}
		else
		{
			btnTry.interactable = false;
		}
	}
	
	public void ClickBtnGotoShop()
	{
		EquipData equpData = EquipDataManager.GetEquipData(equipId);
		transform.Find("txtEquipName").GetComponent<Text>().text = equpData.name + " unlocked";
		GameEventManager.NoticeTriggerEvent(GameEventType.ShopGuid,equipId);
		UIBaseManager.PopRemoveBorder();
		// When the popup sits on the training, classic or rush finish canvas, that canvas is
		// removed and the matching select canvas is pushed before the shop opens on top.
		if (transform.parent.name == "cvsTrainFinish")
		{
			UIBaseManager.RemoveCurUI();
			UIBaseManager.PushUiName("cvsTrainSelect",false);
			
		}
		else if (transform.parent.name == "cvsClassicFinish")
		{
			UIBaseManager.RemoveCurUI();
			UIBaseManager.PushUiName("cvsClassicSelect",false);
			
		}
		else if (transform.parent.name == "cvsRushFinish")
		{
			UIBaseManager.RemoveCurUI();
			UIBaseManager.PushUiName("cvsRushSelect",false);
			
		}
		UIBaseManager.PushAndGotoCvs("cvsEquipShop",true);
	}

	public override void ClickBtnClose()
	{
		UIBaseManager.PopRemoveBorder();
		
	}

	public void ClickTryEquip()
	{
		if (isTry)
		{
			return;
		}
		isTry = true;
		// This popup is passed to ShowVideo together with the trial event type.
		GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTryUnlockEquip,this);
	
	}

	/// <summary>
	/// Makes the equipment current for its type, unlocks it for a trial and shows a success popup
	/// on the same parent, then hides the trial button.
	/// </summary>
	public void TryUnlockEquipCallback()
	{		
		EquipData equpData = EquipDataManager.GetEquipData(equipId);
		EquipDataManager.SetCurEquipId(equpData.type,equipId);
		EquipDataManager.TryUnlock(equipId);
		UIBaseManager.PushNewBorder("palCompleteSuccess",transform.parent,BorderShowMode.scaleUp);
		btnTry.gameObject.SetActive(false);
	}
	
	public void ViewVideoFailedCallback()
	{
		UIBaseManager.PromptViewAdvFailed(btnTry.gameObject);
		btnTry.gameObject.SetActive(false);
		// The flag is cleared after 2 seconds so a new request can be made.
		StartCoroutine(CancaleTryFlagDelay(2));
	}

	public void ClickBtnAdvBegin()
	{
		UIBaseManager.MakeBtnScale(btnTry,true);
	}
	
	public void ClickBtnAdvCancel()
	{
		UIBaseManager.MakeBtnScale(btnTry,false);
	}

	IEnumerator CancaleTryFlagDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		isTry = false;
	}

	public void SetContent()
	{
		EquipData equpData = EquipDataManager.GetEquipData(equipId);
		Image equipImg = transform.Find("btmEquip").Find("imgEquip").GetComponent<Image>();
		string path = "ArcherySprite/EquipShop/"+ equpData.itemPath;
		equipImg.GetComponent<Image>().sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
		equipId = equpData.id;
		Text equipName = transform.Find("txtEquipName").GetComponent<Text>();
		equipName.text = equpData.name + " unlocked";
	
	}
}
