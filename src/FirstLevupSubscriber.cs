/*
 * On the first level-up check, grants equipment 2 as the current bow, shows a give-away border for
 * it without opening a screen, then marks the firstLevup event over.
 */
using UnityEngine;

public class FirstLevupSubscriber : GameEventSubscriber
{
	public Canvas cvsParent;
	public override void DealWithEventWhenNotice()
	{
		
	}
	
	public override void  DealWithEventWhenCheck ()
	{

		int equipId = 2;
		EquipDataManager.ObtainEquip(equipId);
		EquipDataManager.SetCurEquipId(EquipType.bow, equipId);

		//显示动画文字并不弹出界面
		GameObject border = UIBaseManager.PushNewBorder("btmGiveAway", cvsParent.transform, BorderShowMode.scaleUp, null);
		border.GetComponent<GiveGiftBorder>().equipId = equipId;
		border.GetComponent<GiveGiftBorder>().SetContent();
		GameEventManager.OverEvent(GameEventType.firstLevup);
	}
}
