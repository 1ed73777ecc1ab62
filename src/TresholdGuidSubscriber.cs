using UnityEngine;

/// <summary>
/// Opens the equipment shop on the bow named by the ThresholdGuid event, then ends the event.
/// </summary>
public class TresholdGuidSubscriber : GameEventSubscriber {

    public EquipShopUiManager equipShopUi;

    public override void DealWithEventWhenCheck() {
        equipShopUi.ThresholdGuidEvent();
        GameEventManager.OverEvent(GameEventType.ThresholdGuid);
    }
}
