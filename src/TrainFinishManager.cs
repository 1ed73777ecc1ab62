using UnityEngine;
using UnityEngine.UI;

// Looks up: children "txtResult", "txtAward"; the LevelUpSubscriber and FirstLevupSubscriber on this canvas.
/// <summary>
/// Finish canvas of a training level: passed or failed and the gold the level paid, as the game left
/// them. Back returns to the training select screen, whose start callback opens the next level's border.
/// </summary>
public class TrainFinishManager : MonoBehaviour {

	public Image palMask;

	void OnEnable()
	{
		UIBaseManager.UiInit(palMask);
		transform.Find("txtResult").GetComponent<Text>().text = GameLevTargetManager.result ? "PASSED" : "FAILED";
		transform.Find("txtAward").GetComponent<Text>().text = GameLevTargetManager.award.ToString();
		GameEventManager.CheckHasEvent(GameEventType.levup, GetComponent<LevelUpSubscriber>());
		GameEventManager.CheckHasEvent(GameEventType.firstLevup, GetComponent<FirstLevupSubscriber>());
	}

	void OnDisable()
	{
		UIBaseManager.OnDisableProc();
	}

	void Update()
	{
		// The back key closes a border first; without one it leaves as the back button does.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (UIBaseManager.GetBorderCount() > 0)
				UIBaseManager.EspaseProc();
			else
				ClickBtnBack();
		}
	}

	public void ClickBtnBack()
	{
		UIBaseManager.BackAndHideCvs(true);
	}
}
