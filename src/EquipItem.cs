using UnityEngine;

//道具商店装备Item按钮物件
public class EquipItem : MonoBehaviour
{
	public int index;                                  //按钮下标，如装备有3种就是0，1，2
	EquipShopUiManager equipShopUi;

    //设置EquipShopManager的引用
    public void SetEquipShopUI(EquipShopUiManager shopUi)
    {
        equipShopUi = shopUi;
    }

    //按钮回调方法
    public void ClickBtnItem()
    {
        // 如果index and equipShopUi.index are same, will not change.
        if (equipShopUi.index == index)
            return;


        equipShopUi.SelectItem(index);
        // The index is stored before ShowSpecEquip so the refresh reads the new selection.
        equipShopUi.index = index;          //更改
        equipShopUi.ShowSpecEquip();        //刷新试用界面装备

    }


}
