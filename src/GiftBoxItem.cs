/*
 * One gift entry in the list, holding its slot index and gift type, and passing its receive click
 * to the owning list.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GiftBoxItem : MonoBehaviour {
	public int index;
	public GiftType type;
	public GiftBoxUi gifBoxUi;
	public void SetGiftUi(GiftBoxUi gifUi,int idx)
	{
		gifBoxUi = gifUi;
		index = idx;
	}

	public void ClickBtnReceive()
	{
		gifBoxUi.ClickBtnReceiveGift(index,type);
	}
}
