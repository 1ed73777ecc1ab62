/*
 * Sits on each level card; ClassicSleceUI.LoadItem calls SetSelectUi, and the three click handlers
 * forward to that screen, which must be set first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ClassicSoloItem : MonoBehaviour 
{
	private ClassicSleceUI classicSlecetUI;
	public void SetSelectUi(ClassicSleceUI selectUi)
	{
		classicSlecetUI = selectUi;
	}
	
	public void ClickItemBtn()
	{
		classicSlecetUI.ClickItemBtn();
	}

	public void ClickRulesBtn()
	{
		classicSlecetUI.ClickRulesBtn();
	}

	public void ClickBackBtn()
	{
		classicSlecetUI.ClickBackBtn();
	}
}
