using UnityEngine;

// Looks up: border "palPushBuyEquip", canvas "cvsEquipShop" (EquipPush itself finds "palProp" and rtCamera/"ErulerBow/Animater").
/// <summary>
/// Offers to buy the recommended (next) bow once its video trial has expired; the offer is made
/// once, then the recommendation is marked invalid.
/// </summary>
public class BuyEquipPush : EquipPush {

	public override bool CheckPush()
	{
		EquipData data = EquipDataManager.GetRecommendEquip(EquipType.bow);
		if (data == null
		    || EquipDataManager.GetRecommandStatus(EquipType.bow) != EquipRecomStatus.expired
		    || EquipDataManager.IsOwnedEquip(data.id))
		{
			return false;
		}
		PushEquip(EquipType.bow);
		EquipDataManager.ChangeRecommandStatus(EquipType.bow, EquipRecomStatus.invalid);
		return true;
	}

	protected override void PushEquip(EquipType type)
	{
		equipType = type;
		LoadEquipInfo(equipType);
		if (palMask != null) palMask.SetActive(true);
		UIBaseManager.PushBorder("palPushBuyEquip", BorderShowMode.scaleUp, null);
	}

	/// <summary>
	/// Buying goes through the equipment shop, opened on this bow by the ShopGuid event.
	/// </summary>
	public void ClickBtnBuy()
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
		CloseBorder();
		GameEventManager.NoticeTriggerEvent(GameEventType.ShopGuid, equipData.id);
		if (layerIndex == LayerIndex.equipShop)
		{
			GameEventManager.CheckHasEvent(GameEventType.ShopGuid, callBackLayer.GetComponent<ShopGuidSubscriber>());
			callBackLayer.GetComponent<EquipShopUiManager>().ShowSpecEquip();
		}
		else
		{
			UIBaseManager.PushAndGotoCvs("cvsEquipShop", true, false);
		}
	}
}
