/*
 * When its event check fires, runs the equip shop's guide and then ends the ShopGuid event.
 */
using UnityEngine;

public class ShopGuidSubscriber : GameEventSubscriber {

    public EquipShopUiManager equipShopUi;
    
    public override void DealWithEventWhenCheck() {
        equipShopUi.EquipShopGuidEvent();
        GameEventManager.OverEvent(GameEventType.ShopGuid);
    }

  
}
