/*
 * Base class for popup forms. The press and release handlers scale the confirm button, and
 * confirming or closing removes the popup through UIBaseManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopFormBase : MonoBehaviour
{
    public Button btnConfirm;

    public void ClickBtnAfterBuyConfirmBegin()
    {
        UIBaseManager.MakeBtnScale(btnConfirm, true);
    }
    public void ClickBtnAfterBuyConfirmCancel()
    {
        if (btnConfirm != null)
        {
            UIBaseManager.MakeBtnScale(btnConfirm, false);
        }
    }
    public void ClickBtnAfterBuyConfirm()
    {
        UIBaseManager.PopRemoveBorder();
    }

    /// <summary>
    /// Subclasses may override this; the base version only removes the popup.
    /// </summary>
    public virtual void ClickBtnClose()
    {
        UIBaseManager.PopRemoveBorder();

    }
}
