/*
 * Forwards a daily task row's receive click, with its index, to DailyUi and ignores repeat clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DailyItem : MonoBehaviour {
	public int index;
	public bool isReceiving;
	public DailyUi dailyUi;

	public void ClickBtnReceive(){
		if (isReceiving) {
			return;	
		}
		isReceiving = true;
		dailyUi.ClickBtnReceive (index);
	}
}
