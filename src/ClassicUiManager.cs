using UnityEngine;
using System.Collections;
using UnityEngine.UI;

// Looks up: "SenceInit", "cvsGame"/"palPause"; under btmPlayer1/2: "txtgName", "imgHead", "txtArrowCount", "btmRound1".."btmRound4"/"txtScore"; imgRound/"txtRound", imgAimTime/"txtAimTime", imgPrompt/"txtPrompt"; canvas "cvsClassicFinish".
/// <summary>
/// The classic duel HUD: both players with their score in each set and arrows left, the set
/// number, the aim countdown, turn and set-result prompts, pause, and the finish canvas push.
/// </summary>
public class ClassicUiManager : GameUiBaseManager {

	public Image btmPlayer1;
	public Image btmPlayer2;
	public Image imgRound;
	public Image imgAimTime;
	public Image imgPrompt;
	public Image imgNotYourTurn;

	private bool isAimTiming;

	void Awake()
	{
		AwakeProc();
	}

	void Start()
	{
		StartProc();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (!isPause)
				ClickBtnPauseEnd();
			else
				ClickBtnResumeEnd();
		}
	}

	protected override void AwakeProc()
	{
		isGameUiClick = false;
		gameSenceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
		gameControl = gameSenceInitor.gameController.GetComponent<ClassicControl>();
		sizeScreen.x = Screen.width;
		sizeScreen.y = Screen.height;
		LightBackgroud(panelMask);
		cvsGame = GameObject.Find("cvsGame");
		palPause = cvsGame.transform.Find("palPause").gameObject;
	}

	protected override void StartProc()
	{
		CheckIsTryEquip();
		isPause = false;
		initPausePos = palPause.GetComponent<RectTransform>().localPosition;
		GameSDKManager.s_instance.ShowBannerToTop(false);
	}

	/// <summary>
	/// Fills the HUD; a frame later the first arrow goes to shooter 0 (the one ChangePlayerPrepare
	/// switches to first), whose turn move is the opening camera move.
	/// </summary>
	public void BeginClassicGame()
	{
		LoadGameBorder();
		ResetScore();
		SetRound();
		EndAimTime();
		StartCoroutine(FirstTurnDelay());
	}

	IEnumerator FirstTurnDelay()
	{
		yield return null;
		gameControl.setShootStatus(IsSelfFirst() ? ShootStatus.selfTurn : ShootStatus.otherTurn);
	}

	bool IsSelfFirst()
	{
		return ClassicDataManager.GetCurClassicData().self - 1 == 1 - ClassicDataManager.curPlayerIndex;
	}

	protected override void LoadGameBorder()
	{
		Image self = GetPlayerUi(true);
		Image other = GetPlayerUi(false);
		Text selfName = self.transform.Find("txtgName").GetComponent<Text>();
		Text otherName = other.transform.Find("txtgName").GetComponent<Text>();
		if (GameSDKManager.s_instance.isGoogleLogin) {
			selfName.text = GameSDKManager.s_instance.selfGGPLB.name;
			UIBaseManager.RefreshHeadImage(self.transform.Find("imgHead").GetComponent<Image>(), TextrueIndex.selfHead, GameSDKManager.s_instance.selfGGPLB.headUri, this);
		} else {
			selfName.text = GameDataManager.showUserId;
		}
		if (GameSDKManager.s_instance.isGoogleLogin && GameSDKManager.s_instance.isFindOpponent) {
			otherName.text = GameSDKManager.s_instance.GGPLBList[0].name;
			UIBaseManager.RefreshHeadImage(other.transform.Find("imgHead").GetComponent<Image>(), TextrueIndex.oppentHead, GameSDKManager.s_instance.GGPLBList[0].headUri, this);
		} else {
			otherName.text = GameDataManager.otherShowUserId;
		}
		for (int round = 1; round <= 4; round++) {
			GetRoundScore(true, round).text = string.Empty;
			GetRoundScore(false, round).text = string.Empty;
		}
	}

	// classicData.self is 1-based: self 1 plays on btmPlayer1.
	Image GetPlayerUi(bool isSelf)
	{
		bool isSelfFirst = ClassicDataManager.GetCurClassicData().self == 1;
		return isSelf == isSelfFirst ? btmPlayer1 : btmPlayer2;
	}

	Text GetRoundScore(bool isSelf, int round)
	{
		return GetPlayerUi(isSelf).transform.Find("btmRound" + round).Find("txtScore").GetComponent<Text>();
	}

	int GetShowRound()
	{
		return Mathf.Min(ClassicDataManager.gameRound, 4);
	}

	void SetArrowCount(bool isSelf, int count)
	{
		GetPlayerUi(isSelf).transform.Find("txtArrowCount").GetComponent<Text>().text = count.ToString();
	}

	/// <summary>
	/// A new set (or a replayed overtime) starts both scores at 0 with the set's arrows.
	/// </summary>
	public void ResetScore()
	{
		GetRoundScore(true, GetShowRound()).text = "0";
		GetRoundScore(false, GetShowRound()).text = "0";
		SetArrowCount(true, ClassicDataManager.arrowCount);
		SetArrowCount(false, ClassicDataManager.arrowCount);
	}

	public void RecordScore(bool isSelf)
	{
		GetRoundScore(isSelf, GetShowRound()).text = ClassicDataManager.GetScore(isSelf).ToString();
	}

	public void SetRound()
	{
		Text txtRound = imgRound.transform.Find("txtRound").GetComponent<Text>();
		txtRound.text = ClassicDataManager.gameRound >= 4 ? "OVERTIME" : "SET " + ClassicDataManager.gameRound;
	}

	/// <summary>
	/// Called right after a shot: the shooter has one arrow fewer; the other too once both have
	/// shot this arrow (arrowCount only drops when the pair is complete).
	/// </summary>
	public void RefreshClassicArrowCountUi()
	{
		bool isCurSelf = gameControl.shooterManager.isSelf;
		int count = ClassicDataManager.arrowCount;
		SetArrowCount(isCurSelf, count - 1);
		SetArrowCount(!isCurSelf, ((ClassicControl)gameControl).comleteCount >= 2 ? count - 1 : count);
	}

	public void StartReflushAimTime()
	{
		isAimTiming = true;
		imgAimTime.gameObject.SetActive(true);
		ReflushAimTime();
	}

	public void ReflushAimTime()
	{
		if (!isAimTiming)
			return;
		float surplus = GameConfig.maxAimTime - gameControl.aimTime;
		if (surplus < 0)
			surplus = 0;
		imgAimTime.transform.Find("txtAimTime").GetComponent<Text>().text = Mathf.FloorToInt(surplus).ToString();
	}

	public void EndAimTime()
	{
		isAimTiming = false;
		imgAimTime.gameObject.SetActive(false);
	}

	public void ShowPlayerTurn()
	{
		bool isSelf = gameControl.getShootStatus() == ShootStatus.showSence ? IsSelfFirst() : gameControl.shooterManager.isSelf;
		ShowPrompt(isSelf ? "YOUR TURN" : "OPPONENT'S TURN", GameConfig.timeTurnToPlayer);
	}

	public void ShowNotYourTurn(Vector3 pos)
	{
		imgNotYourTurn.transform.position = pos;
		imgNotYourTurn.gameObject.SetActive(true);
		CancelInvoke("HideNotYourTurn");
		Invoke("HideNotYourTurn", 1f);
	}

	void HideNotYourTurn()
	{
		imgNotYourTurn.gameObject.SetActive(false);
	}

	public void ShowRoundResult(GameResult result)
	{
		string text = result == GameResult.win ? "SET WON" : (result == GameResult.fail ? "SET LOST" : "SET DRAWN");
		ShowPrompt(text, GameConfig.judgeWhoWinTime);
	}

	public void ShowOverTimeResult(GameResult result)
	{
		ShowPrompt(result == GameResult.win ? "OVERTIME WON" : "OVERTIME LOST", GameConfig.judgeWhoWinOverTime);
	}

	/// <summary>
	/// Announces overtime (closest arrow wins), then lets ClassicControl give the next turn.
	/// </summary>
	public void OverTimePrepare()
	{
		ShowPrompt("OVERTIME: CLOSEST ARROW WINS", GameConfig.judgeWhoWinTime);
		StartCoroutine(OverTimeEndDelay(GameConfig.judgeWhoWinTime));
	}

	IEnumerator OverTimeEndDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		((ClassicControl)gameControl).OverTimeEndProc();
	}

	void ShowPrompt(string text, float showTime)
	{
		imgPrompt.gameObject.SetActive(true);
		imgPrompt.transform.Find("txtPrompt").GetComponent<Text>().text = text;
		CancelInvoke("HidePrompt");
		Invoke("HidePrompt", showTime);
	}

	void HidePrompt()
	{
		imgPrompt.gameObject.SetActive(false);
	}

	/// <summary>
	/// The finish canvas goes on top of the preloaded classic select canvas.
	/// </summary>
	public override void OverGame()
	{
		EndAimTime();
		btnPauseGame.gameObject.SetActive(false);
		GameResult result = ClassicDataManager.gameResult;
		ShowPrompt(result == GameResult.win ? "YOU WIN" : (result == GameResult.fail ? "YOU LOSE" : "DRAW"), 2f);
		UIBaseManager.PushUiName("cvsClassicFinish", false);
	}

	protected override void pauseGame()
	{
		DarkBackgroud(panelMask);
		btnPauseGame.gameObject.SetActive(false);
		MoveToCenter(palPause);
		isPause = true;
		Time.timeScale = 0f;
	}

	protected override void ResumeGame()
	{
		Time.timeScale = 1f;
		LightBackgroud(panelMask);
		isPause = false;
		btnPauseGame.gameObject.SetActive(true);
		MoveToTop(palPause, initPausePos.y);
	}

	/// <summary>
	/// Leaving a match from the pause panel counts as a loss for the streak.
	/// </summary>
	public override void BackUiLayer()
	{
		Time.timeScale = 1f;
		GameSDKManager.s_instance.HideBanner();
		GameDataManager.SetStaticData(GameStasticsType.winSteak, 0);
		MusicManager.StopMusic();
		MusicManager.PlayMusic(0);
		UmengTrack.Track(UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Lose, ClassicDataManager.GetCurClassicData().umengID);
		gameControl.CheckHasAsync("cvsClassicSelect");
		gameControl.setShootStatus(ShootStatus.gameOver);
	}
}
