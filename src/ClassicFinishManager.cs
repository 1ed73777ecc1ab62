using UnityEngine;
using System.Collections;
using UnityEngine.UI;

// Looks up: children "txtResult", "txtAward", "btmPlayer1"/"btmPlayer2" each with "txtName" and "txtScore"; canvas "cvsClassicMatch";
// the LevelUpSubscriber and FirstLevupSubscriber on this canvas.
/// <summary>
/// Finish canvas of a match against the AI: result, both scores, the gold won, then the back
/// button and, if the fee can be paid again, play again. RushFinishManager reuses it.
/// </summary>
public class ClassicFinishManager : MonoBehaviour {

	public Button btnBack;
	public Button btnPlayAgain;
	public Image palMask;
	public bool isCanBack;
	public int self;

	void OnEnable()
	{
		StartProc();
	}

	void OnDisable()
	{
		UIBaseManager.OnDisableProc();
	}

	void Update()
	{
		UpdateProc();
	}

	protected void StartProc()
	{
		UIBaseManager.UiInit(palMask);
		isCanBack = false;
		btnPlayAgain.gameObject.SetActive(false);
		btnBack.gameObject.SetActive(false);
		self = GetSelf();
		GameResult result = GetResult();
		string resultText = "DRAW";
		if (result == GameResult.win)
			resultText = "YOU WIN";
		else if (result == GameResult.fail)
			resultText = "YOU LOSE";
		transform.Find("txtResult").GetComponent<Text>().text = resultText;
		MusicManager.PlaySoundWithEvent(result == GameResult.fail ? SoundEvent.finishAndLose : SoundEvent.finishAndWin);
		for (int index = 1; index <= 2; index++)
		{
			Transform btmPlayer = transform.Find("btmPlayer" + index);
			btmPlayer.Find("txtName").GetComponent<Text>().text = index == self ? GameDataManager.showUserId : GameDataManager.otherShowUserId;
			btmPlayer.Find("txtScore").GetComponent<Text>().text = GetPlayerScore(index).ToString();
		}
		// The gold a win paid: the fee raised by the bounds bonus, as the match computed it.
		int award = 0;
		if (result == GameResult.win)
			award = Mathf.FloorToInt(GetFee() * (1 + EquipDataManager.GetPropAdd(PropType.bounds)));
		transform.Find("txtAward").GetComponent<Text>().text = award.ToString();
		GameEventManager.CheckHasEvent(GameEventType.levup, GetComponent<LevelUpSubscriber>());
		GameEventManager.CheckHasEvent(GameEventType.firstLevup, GetComponent<FirstLevupSubscriber>());
		StartCoroutine(ShowPlayAgainDelay(1.5f));
	}

	protected void UpdateProc()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && isCanBack)
		{
			UIBaseManager.EspaseProc();
		}
	}

	int GetFee()
	{
		if (GameDataManager.gameMode == GameMode.rush)
			return RushDataManager.GetCurRushData().fee;
		return ClassicDataManager.GetCurClassicData().fee;
	}

	protected virtual GameResult GetResult()
	{
		return ClassicDataManager.gameResult;
	}

	protected virtual int GetSelf()
	{
		return ClassicDataManager.GetCurClassicData().self;
	}

	/// <summary>
	/// index is 1-based like self; the score is the one of the last set played.
	/// </summary>
	public virtual int GetPlayerScore(int index)
	{
		return ClassicDataManager.GetScore(index == self);
	}

	public virtual void ClickBtnPlayAgain()
	{
		UIBaseManager.RemoveCurUI();
		UIBaseManager.PushAndGotoCvs("cvsClassicMatch", true, false);
	}

	public void ClickBtnBack()
	{
		if (!isCanBack)
			return;
		UIBaseManager.BackAndHideCvs(false);
	}

	protected virtual IEnumerator ShowPlayAgainDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		if (ClassicDataManager.GetCurClassicData().fee <= GameDataManager.gold)
		{
			btnPlayAgain.gameObject.SetActive(true);
		}
		btnBack.gameObject.SetActive(true);
		isCanBack = true;
	}
}
