using UnityEngine;
using UnityEngine.UI;

public class LevelUpSubscriber : GameEventSubscriber {
	public Canvas cvsParent;
	public override void DealWithEventWhenNotice ()
	{
		
	}
	
	/// <summary>
	/// Shows the equipment popup for the level the event was noticed at, then ends the levup event.
	/// </summary>
	public override void DealWithEventWhenCheck ()
	{
		
		LevPushData levelPushData = EquipDataManager.GetEquipLevPushData(System.Convert.ToInt32(GameEventManager.GetEventCondData(GameEventType.levup)));
		EquipData equipData = EquipDataManager.GetEquipData(levelPushData.equipId);
		GameObject bottomForm = UIBaseManager.PushNewBorder("btmGiveAway",cvsParent.transform,BorderShowMode.scaleUp);
		// equipId is assigned before SetContent, which reads it to fill the image and name.
		bottomForm.GetComponent<GiveGiftBorder>().equipId = equipData.id;
		bottomForm.GetComponent<GiveGiftBorder>().SetContent();
		
		
		GameEventManager.OverEvent(GameEventType.levup);
	}
	
}
