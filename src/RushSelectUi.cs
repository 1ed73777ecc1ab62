/*
 * Fills the rush-mode level selector with one card per RushData and handles picking a level. A
 * pick records the level, then sends the player to the coin shop if gold is short. Otherwise it
 * checks bow strength against the level's threshold and starts matching.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class RushSelectUi : ClassicSleceUI {

	#region Mono

	void OnEnable()
	{
		if (!isInit)
		{
			StartProc();
			isInit = true;
		}
		else
		{
			OnEnableProc();
		}
	}
	void OnDisable()
	{
		UIBaseManager.OnDisableProc();
	}
	// Update is called once per frame
	void Update()
	{
		UpdateProc();
	}

	#endregion

	/// <summary>
	/// Rush data indices here start at 1, so the card for list entry i is loaded with index i+1.
	/// </summary>
	protected override void LoadItems()
	{
		if (imgContent.transform.childCount > 0)
		{
			for (int i = 0; i < imgContent.transform.childCount; i++)
			{
				Destroy(imgContent.transform.GetChild(i).gameObject);
			}
		}
		List<RushData> reqs = RushDataManager.GetRushDatas();
		for (int i = 0; i < reqs.Count; i++)
		{
			LoadItem(i+1);
		}
	}
	protected override void LoadItem(int index)
	{
		RushData itemData = RushDataManager.GetRushData(index);

		GameObject item = ResourceManager.CreateGameObjFullPath("prefeb/UI/ClassicItem");
		item.transform.SetParent(imgContent.transform,false);
		item.GetComponent<ClassicSoloItem>().SetSelectUi(this);

		// add by 2017.04.23 v1.4.0设置赞助金额Text
		Text txtFeeText = item.transform.Find ("txtFee").GetComponent<Text> ();
		txtFeeText.text = itemData.fee.ToString ();

		//add by 2017.04.23 v1.4.0设置赞助可获奖励的Text
		Text txtAwardText = item.transform.Find ("palMap/txtAward").GetComponent<Text> ();
		// The award shown is twice the fee, e.g. a fee of 100 shows 200.
		txtAwardText.text = (itemData.fee * 2).ToString ();

		//load map image
		string mapPath = "ArcherySprite/classicselect/";
		//mapping part
		GameObject palMap = item.transform.Find ("palMap").gameObject;
		Image mapImg = item.transform.Find ("palMap/imgMapBG").GetComponent<Image> ();
		//end mapping part  
		//path part
		mapPath += itemData.mapPath;
		//end path part
		mapImg.overrideSprite =Resources.Load (mapPath, typeof(Sprite)) as Sprite;
		//end image part
		//rule part start
		GameObject palRule = item.transform.Find ("palRule").gameObject;
		Text txtRule = palRule.transform.Find ("Text").GetComponent<Text> ();
		txtRule.text = "wo scores more in 45 seconds who wins the game";
		Text txtFeeDesc = palRule.transform.Find ("txtFeeDesc").GetComponent<Text> ();
		txtFeeDesc.text = "no rental fee";
		// The rule panel is filled but hidden; the base selector shows it when rules are
		// requested.
		palRule.SetActive (false);
		//rule part end
		//effect part satrt
		string prePath = "prefeb/Particles/multimode/tx_dzcj_guangxiao"+index;
		GameObject partiObj = ResourceManager.CreateGameObjFullPath(prePath);
		partiObj.transform.SetParent (palMap.transform,false);
		partiObj.transform.localPosition = itemData.partiOffset;
		particleList.Add (partiObj);
	}

	public override void ClickItemBtn()
	{
		if (isClickingShow)
			return;
		if (isRulling) {
			ClickBackBtn ();
		} else {
			// The level is stored and saved as the last played level before the gold check, so it
			// is recorded even when the player is sent to the coin shop.
			int requestIndex = sliderControl.index;
			RushData data = RushDataManager.GetRushData (requestIndex);
			RushDataManager.curLevel = requestIndex;
			RushDataManager.SetLastGameLev();
			if (GameDataManager.gold < data.fee) {
				topUiManager.ClickCoinShop ();
			} else if (IsPlayerMeetTheLevRequest (requestIndex)) {
				MatchGame ();
			}
		}
	}

	public override void MatchGame()
	{
		RushDataManager.GeneneralPlayOrder ();
		UIBaseManager.PushAndGotoCvs ("cvsRushMatch", true, false);
	}
	public override void ClickRankings(){
		GameSDKManager.s_instance.ShowGoogleLB(1);
	}
		
	/// <summary>
	/// A saved level of 0 means none was stored, and it maps to the first level because indices
	/// start at 1.
	/// </summary>
	protected override IEnumerator ScroolToItemDelay(float delay)
	{
		yield return new WaitForSeconds (delay);
		int toIndex = RushDataManager.lastGameLev;

		if (toIndex == 0) {
			toIndex = 1;
		}
		sliderControl.ScrollToItem (toIndex, true);
	}

	/// <summary>
	/// Levels 1 and 2 have no strength requirement. Otherwise both strengths become whole numbers
	/// on a 100 scale, e.g. a bow strength of 0.25 gives 125. A threshold of 0.3 gives 130 minus 1,
	/// so 129 is needed; 125 fails and the limit prompt names the threshold equipment.
	/// </summary>
	protected override bool IsPlayerMeetTheLevRequest(int lev)
	{
		if (lev <= 2)
		{
			return true;
		}
		RushData levData = RushDataManager.GetRushData (lev);
		EquipData bestBow = EquipDataManager.GetBestOwnedEquip (EquipType.bow);
		float bowStrength = EquipDataManager.GetEquipPropData (bestBow, PropType.strength, 0);
		int ownStrength = Mathf.RoundToInt ((1f + bowStrength) * 100f);
		EquipData thresholdEquip = EquipDataManager.GetEquipData (levData.threshold);
		float thresholdStrength = EquipDataManager.GetEquipPropData (thresholdEquip, PropType.strength, 0);
		// The minus one lets a bow one point below the threshold's rounded value still pass.
		int needStrength = Mathf.RoundToInt ((1f + thresholdStrength) * 100f) - 1;
		if (ownStrength >= needStrength)
		{
			return true;
		}
		ShowPropLimited (ownStrength, needStrength, levData.threshold);
		return false;
	}
    
}
