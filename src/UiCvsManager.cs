/*
 * Shows one named child canvas at a time. On Start it registers with UIBaseManager and opens the
 * top UI name; an unknown name changes nothing.
 */
using UnityEngine;

public class UiCvsManager : MonoBehaviour {
	static UiCvsManager instance;
	Canvas curUi;



	void Start () {
		UIBaseManager.SetCvsManager(this);
			
		
		GotoUi (UIBaseManager.GetTopUiName());
	}

	public void GotoUi(string uiName)
	{
		Transform uiTrans = transform.Find (uiName);
		GameObject ui = uiTrans != null ? uiTrans.gameObject : null;


		if (ui != null) {
			if (curUi != null) {
				curUi.gameObject.SetActive (false);
			}

			ui.SetActive(true);
		}
		else {
			return;
		}

		curUi = ui.GetComponent<Canvas> ();
	}

}
