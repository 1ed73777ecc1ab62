/*
 * Popup that compares the player's power with the power a match requires. SetSelectUi must run
 * first. Play removes the popup and calls MatchGame on the stored selection UI. Go Shop raises a
 * ThresholdGuid event with the stored equipment id, then opens the equipment shop canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromptPropLimited : PopFormBase
{
    ClassicSleceUI selectUi;
    public Button btnGoshop;
    public Button btnPlay;
    /// <summary>
    /// Holds -1 until SetSelectUi stores an equipment id; ClickBtnGoShop sends whatever value is
    /// held.
    /// </summary>
    int threshold = -1;

    public void SetSelectUi(ClassicSleceUI ui, int equipId)
    {
        selectUi = ui;
        threshold = equipId;
    }

    public void ClickBtnGoShopBegan()
    {
        UIBaseManager.MakeBtnScale(btnGoshop, true);
    }

    public void ClickBtnGoShopCancle()
    {
        if (btnGoshop != null)
        {
            UIBaseManager.MakeBtnScale(btnGoshop, false);
        }
    }

    public void ClickBtnGoShop()
    {
        GameEventManager.NoticeTriggerEvent(GameEventType.ThresholdGuid, threshold);
        UIBaseManager.PopRemoveBorder();
        UIBaseManager.PushAndGotoCvs("cvsEquipShop", true, false);
    }

    public void ClickBtnPlayBegan()
    {
        UIBaseManager.MakeBtnScale(btnPlay, true);
    }

    public void ClickBtnPlayCancle()
    {
        if (btnPlay != null)
        {
            UIBaseManager.MakeBtnScale(btnPlay, false);
        }
    }

    public void ClickBtnPlay()
    {
        UIBaseManager.PopRemoveBorder();
        selectUi.MatchGame();
    }

    public void SetPromptContent(int playerPower, int requiredPower)
    {
        GameObject palPropt = transform.Find("btmProm").Find("txtProm").gameObject;
        // Both values are shown as percentages; for example, 80 becomes "80%".
        palPropt.transform.Find("txtPlayerPower").GetComponent<Text>().text = playerPower.ToString() + "%";
        palPropt.transform.Find("txtNeedPower").GetComponent<Text>().text = requiredPower.ToString() + "%";
    }

}
