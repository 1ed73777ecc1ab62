using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// Looks up: its children btnLev1..n (copies of levBtnModel), each with txtLev, imgLock, imgStar1..3.
/// <summary>
/// The training level buttons: one per level, locked above the unlocked level, showing the stars won; a click
/// chooses the level and opens its border. After a new level is unlocked it is chosen and its lock falls away.
/// </summary>
public class TrainLeveBtnManager : MonoBehaviour
{
	public GameObject levBtnModel;
	public TranlevUiManager tranlevUiManager;

	public void OnEnableProc()
	{
		int unlockLev = GameDataManager.GetUnlockTrainLev();
		bool isNew = GameDataManager.isNewTraining && unlockLev <= GameDataManager.totalTrainLevel;
		for (int lev = 1; lev <= GameDataManager.totalTrainLevel; lev++)
		{
			Transform btn = transform.Find("btnLev" + lev);
			if (btn == null)
			{
				btn = CreateBtn(lev);
			}
			// The new level still shows its lock until the unlock animation.
			RefreshBtn(btn, lev, lev > unlockLev || (isNew && lev == unlockLev));
		}
		if (GameDataManager.isNewTraining)
		{
			if (isNew)
			{
				GameDataManager.curTrainLevel = unlockLev;
				StartCoroutine(UnlockDelay(transform.Find("btnLev" + unlockLev)));
			}
			else
			{
				GameDataManager.SetNewTrainingFlag(false);
			}
		}
	}

	Transform CreateBtn(int lev)
	{
		GameObject btnObj = Instantiate(levBtnModel);
		btnObj.name = "btnLev" + lev;
		btnObj.transform.SetParent(transform, false);
		btnObj.SetActive(true);
		btnObj.GetComponent<Button>().onClick.AddListener(() => ClickBtnLev(lev));
		return btnObj.transform;
	}

	void RefreshBtn(Transform btn, int lev, bool isLocked)
	{
		btn.GetComponent<Button>().interactable = !isLocked;
		btn.Find("txtLev").GetComponent<Text>().text = lev.ToString();
		btn.Find("imgLock").gameObject.SetActive(isLocked);
		int star = GameDataManager.GetTrainStar(lev);
		for (int i = 1; i <= 3; i++)
		{
			btn.Find("imgStar" + i).gameObject.SetActive(i <= star);
		}
	}

	// Within the select screen's 1.2 s prepare mask.
	IEnumerator UnlockDelay(Transform btn)
	{
		yield return new WaitForSeconds(0.3f);
		Transform imgLock = btn.Find("imgLock");
		imgLock.DOScale(0f, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
		{
			imgLock.gameObject.SetActive(false);
			imgLock.localScale = Vector3.one;
		});
		btn.GetComponent<Button>().interactable = true;
		GameDataManager.SetNewTrainingFlag(false);
	}

	public void ClickBtnLev(int lev)
	{
		if (lev > GameDataManager.GetUnlockTrainLev())
		{
			return;
		}
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
		GameDataManager.curTrainLevel = lev;
		tranlevUiManager.ClickBtnLeveBorder();
	}
}
