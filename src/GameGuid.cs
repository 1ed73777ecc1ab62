/*
 * Handles the buttons of the classic-mode guide popup: closing it or choosing to play both mark
 * the guide finished and remove the popup, and playing also leaves the current screens for classic
 * matching.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameGuid : MonoBehaviour {
    public Button btnClose;
    public Button btnPlayClassic;

    public void ClickBtnClose()
    {
        GameDataManager.FinishClassicGuid();
        UIBaseManager.PopRemoveBorder();
    }

    public void ClickBtnClassic()
    {
        GameDataManager.FinishClassicGuid();
        UIBaseManager.PopRemoveBorder();
		
        UIBaseManager.RemoveCurUI();
        UIBaseManager.RemoveCurUI();
        UIBaseManager.PushUiName("cvsClassicSelect", false);
        // The mode is set before PushAndGotoCvs runs, so any code that runs during that jump
        // already sees classicsolo.
        GameDataManager.gameMode = GameMode.classicsolo;
        UIBaseManager.PushAndGotoCvs("cvsClassicMatch", true, false);
    }

    public void ClickBtnClassicBegan()
    {
        UIBaseManager.MakeBtnScale(btnPlayClassic, true);
    }

    public void ClickBtnClassicCancel()
    {
        UIBaseManager.MakeBtnScale(btnPlayClassic, false);
    }
}
