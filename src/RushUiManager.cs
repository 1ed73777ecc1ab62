/*
 * Runs the in-game HUD for a two-player rush match: names and heads, scores, the countdown timer,
 * the ready/go intro, the pause panel and the finish banner. AwakeProc looks up the scene
 * controller and pause panel, which StartProc then needs to record the pause panel's start
 * position. The self index in the current rush data decides which of the two bottom player panels
 * belongs to the local player, both at setup and on each score update.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class RushUiManager : GameUiBaseManager {

	public Image btmPlayer1;

	public Image btmPlayer2;

	public Image palGameResult;

	public Image imgTimeOutFade;
    public Camera shootCamera;

	public Image imgReady;

	public Image imgTime;

	public Image palFinishProm;

	/// <summary>
	/// Looks up the rush controller and the pause panel in Awake, so they exist before Start calls
	/// StartProc. The mask starts fully transparent.
	/// </summary>
	protected override void AwakeProc()
	{
		isGameUiClick = false;
		gameSenceInitor = GameObject.Find ("SenceInit").GetComponent<GameSenceInitor>();
		gameControl = gameSenceInitor.gameController.GetComponent<RushControl> ();
		sizeScreen.x = UnityEngine.Screen.width;
		sizeScreen.y = UnityEngine.Screen.height;
		Color colAlpha = panelMask.color;
		colAlpha.a = 0.0f;
		panelMask.color = colAlpha;
		cvsGame = GameObject.Find ("cvsGame");
		palPause = cvsGame.transform.Find ("palPause").gameObject;
	}

	#region Mono
	private void Awake()
	{
		AwakeProc();
	}
	void Start()
	{
		StartProc ();
	}
	void Update()
	{
		// Escape toggles pause, with a different sound for each direction.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!isPause) {
                MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn, -1);
                pauseGame();
			} else {
                MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut, -1);
                ResumeGame ();
			}
		}
	}
	#endregion

	public void ReadyForGame()
	{
		StartCoroutine (PlayGameReady ());
	}

	/// <summary>
	/// Waits one frame, then plays READY: scale up for 0.3 s and fade for 0.7 s, about 1 s in all.
	/// GO! is timed to start when it ends, and the text is hidden 1 s after that.
	/// </summary>
	private IEnumerator PlayGameReady()
	{
		yield return null;
		//begin music
		MusicManager.PlaySoundWithEvent(SoundEvent.ready, -1);
		imgReady.gameObject.SetActive (true);
		Text txtReady = imgReady.transform.Find ("txtReady").GetComponent<Text> ();
		txtReady.text = "READY";
		txtReady.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		txtReady.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		Tween twScale = txtReady.rectTransform.DOScale (1f, 0.3f);
		twScale.SetEase (Ease.OutBack);
		twScale.SetAutoKill (true);
		Tween twFadeOut = ShortcutExtensions46.DOFade (txtReady, 0f, 0.7f);
		twFadeOut.SetEase (Ease.InExpo);
		twFadeOut.SetAutoKill (true);
		Sequence sequence = DOTween.Sequence ();
		sequence.Append (twScale);
		sequence.Append (twFadeOut);
		StartCoroutine (PlayGameGo (1.0f));
	}

	private IEnumerator PlayGameGo(float delay)
	{
		yield return new  WaitForSeconds(delay);
		MusicManager.PlaySoundWithEvent(SoundEvent.go, -1);
		imgReady.gameObject.SetActive (true);
		Text txtReady = imgReady.transform.Find ("txtReady").GetComponent<Text> ();
		txtReady.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		txtReady.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		txtReady.text = "GO!";
		txtReady.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		Tween twScale = txtReady.rectTransform.DOScale (1f, 0.3f);
		twScale.SetEase (Ease.OutBack);
		twScale.SetAutoKill (true);
		Tween twFadeOut = ShortcutExtensions46.DOFade (txtReady, 0f, 0.7f);
		twFadeOut.SetEase (Ease.InExpo);
		twFadeOut.SetAutoKill (true);
		Sequence sequence = DOTween.Sequence ();
		sequence.Append (twScale);
		sequence.Append (twFadeOut);
		StartCoroutine (OverGameReady (1.0f));
	}

	private IEnumerator OverGameReady(float delay)
	{
		yield return new  WaitForSeconds(delay);
		imgReady.gameObject.SetActive (false);
	}

	protected override void StartProc()
	{
		LoadSelfHead ();
		LoadGameBorder ();
		ResetScore ();
		CheckIsTryEquip ();
		isPause = false;
		// The start position is kept so ResumeGame can move the pause panel back to its original
		// height.
		initPausePos = palPause.GetComponent<RectTransform> ().localPosition;
		#region  CP3.0
		GameSDKManager.s_instance.ShowBannerToTop(false);
		#endregion
	}

	protected override void LoadGameBorder()
	{
		Image playerOne;
		Image playerTwo;
		// A self index of 1 puts the local player in btmPlayer1; any other value puts them in
		// btmPlayer2.
		if(RushDataManager.GetCurRushData().self == 1)
		{
			playerOne = btmPlayer1;
			playerTwo= btmPlayer2;
		}
		else
		{
			playerOne = btmPlayer2;
			playerTwo= btmPlayer1;
		}
		Text selfName = playerOne.transform.Find ("txtgName").GetComponent<Text>() ;
		Image selfHead = playerOne.transform.Find ("imgHead").GetComponent<Image>() ;
		SetSelfNameAndHead (selfName, selfHead);
		Text otherName =playerTwo.transform.Find ("txtgName").GetComponent<Text>() ;
		Image otherhead = playerTwo.transform.Find ("imgHead").GetComponent<Image>() ;
		SetOppentNameAndHead (otherName, otherhead);

		Text txtTime = imgTime.transform.Find("txtCutdown").GetComponent<Text>();
		// The timer starts at the full rush time with any fraction dropped.
		txtTime.text = ((int)GameConfig.rushTotalTime).ToString();
		//distance for player
        Text txtDistance = palGameResult.transform.Find("btmDistance").Find("txtDistanceData").GetComponent<Text>();
        txtDistance.text = GetShowDistance(RushDataManager.GetCurRushData().distBridle).ToString() + "m";
	}

	private void SetSelfNameAndHead(Text txtName,Image imgHead){
		#region Google play
		// Without a Google login only the user id is shown, and the head image is left as it is.
		if(GameSDKManager.s_instance.isGoogleLogin)
		{
			txtName.text = GameSDKManager.s_instance.selfGGPLB.name;
			UIBaseManager.RefreshHeadImage(imgHead,TextrueIndex.selfHead,GameSDKManager.s_instance.selfGGPLB.headUri,this);
		}
		else{
			txtName.text = GameDataManager.showUserId;
		}
		#endregion
	}
	private void SetOppentNameAndHead(Text txtName,Image imgHead){
		#region Google play
		// Opponent details come from the first leaderboard entry only when logged in and an
		// opponent was found; otherwise a local id is shown.
		if(GameSDKManager.s_instance.isGoogleLogin && GameSDKManager.s_instance.isFindOpponent)
		{
			txtName.text = GameSDKManager.s_instance.GGPLBList[0].name;
			UIBaseManager.RefreshHeadImage(imgHead,TextrueIndex.oppentHead,GameSDKManager.s_instance.GGPLBList[0].headUri,this);
		}
		else{
			txtName.text = GameDataManager.otherShowUserId;
		}
		#endregion
	}

	//重置分数
	public virtual void ResetScore()
	{
		btmPlayer1.transform.Find("btmNormRoud").Find("txtScore").GetComponent<Text>().text = "0";
		btmPlayer2.transform.Find("btmNormRoud").Find("txtScore").GetComponent<Text>().text = "0";
	}

	//暂停游戏
	protected override void pauseGame()
	{
		DarkBackgroud(panelMask);
		btnPauseGame.gameObject.SetActive (false);
		MoveToCenter (palPause);
		isPause = true;
	}

	//恢复游戏
	protected override void ResumeGame()
	{
		LightBackgroud(panelMask);
		isPause = false;
		btnPauseGame.gameObject.SetActive (true);
		MoveToTop (palPause, initPausePos.y);
	}

	public void ShowFinishProc()
	{
		StartCoroutine (ShownFinish ());
	}

	/// <summary>
	/// The panel fades in over 0.5 s. After 0.2 s the finish image appears at 1.8x scale and
	/// shrinks to normal size in 0.3 s.
	/// </summary>
	private IEnumerator ShownFinish()
	{
		Image imgFinish = palFinishProm.transform.Find ("imgFinish").GetComponent<Image> ();
		imgFinish.gameObject.SetActive (false);
		palFinishProm.gameObject.SetActive (true);
		Tween twFadeOut = ShortcutExtensions46.DOFade (palFinishProm, 1f, 0.5f);
		twFadeOut.SetEase (Ease.InQuad);
		twFadeOut.SetAutoKill (true);
		yield return new WaitForSeconds (0.2f);
		imgFinish.gameObject.SetActive (true);
		imgFinish.transform.localScale = new Vector3 (1.8f, 1.8f, 1.8f);
		Tween twScale = imgFinish.rectTransform.DOScale (new Vector3(1f,1f,1f), 0.3f);
		twScale.SetEase (Ease.InQuad);
		twScale.SetAutoKill (true);
	}
			
	/// <summary>
	/// Uses the same side mapping as LoadGameBorder, e.g. with self 2 the local score goes to
	/// btmPlayer2 and the opponent's to btmPlayer1.
	/// </summary>
	public virtual void RecordScore(bool isSelf){
		int ourId = RushDataManager.GetCurRushData ().self;
		Image playerUi;
		if (isSelf) {
			if (ourId == 1) {
				playerUi = btmPlayer1;
			} else {
				playerUi = btmPlayer2;
			}
		} else {
			if (ourId == 1) {
				playerUi = btmPlayer2;
			} else {
				playerUi = btmPlayer1;
			}
		}
		Text playerScore = (playerUi.transform.Find ("btmNormRoud").Find("txtScore")).GetComponent<Text> ();
		playerScore.text = RushDataManager.GetScore (isSelf).ToString ();
	}

	public void BeginRefreshLastTime()
	{
		Invoke ("RefreshLastTime", 0.2f);
	}

	/// <summary>
	/// Remaining time is the total minus rushLastTime, truncated and clamped at 0. It polls itself
	/// every 0.2 s while the controller's isCutDown is true.
	/// </summary>
	private void RefreshLastTime()
	{
		int lastTime = (int)(GameConfig.rushTotalTime -RushDataManager.rushLastTime);
		if (lastTime < 0) {
			lastTime =0;
		}
		Text txtTime = imgTime.transform.Find("txtCutdown").GetComponent<Text>();
		txtTime.text = lastTime.ToString();

		// With a total of 45, for example, 23 to 45 seconds shows the first colour, 8 to 22 the
		// second, and 0 to 7 red.
		if (lastTime >= GameConfig.rushTotalTime / 2.0f) {
			txtTime.color = new Color (37.0f / 255.0f, 224.0f / 255.0f, 237.0f / 255.0f, 1.0f);
		} else if  (lastTime >= 8) {
			txtTime.color = new Color (233.0f / 255.0f, 204.0f / 255.0f, 0.0f / 255.0f, 1.0f);
		} else{
			// isTimeCritical makes the warning flash start only once even though this branch runs
			// every 0.2 s.
			if (!gameControl.isTimeCritical) {
				gameControl.isTimeCritical = true;
				AimTimeCritica ();
			}
			txtTime.color = new Color (235.0f / 255.0f, 47.0f / 255.0f, 10.0f / 255.0f, 1.0f);
		}
		if (((RushControl)gameControl).isCutDown) {
			Invoke ("RefreshLastTime", 0.2f);
		}
	}

	/// <summary>
	/// Each flash is 0.375 s in and 0.375 s out, repeated 10 times, so about 7.5 s in all.
	/// </summary>
	public void AimTimeCritica()
	{
		imgTimeOutFade.gameObject.SetActive (true);
		Tween twFadeIn = ShortcutExtensions46.DOFade (imgTimeOutFade, 1.0f, 0.375f);
		twFadeIn.SetEase (Ease.OutQuad);
		Tween twFadeOut = ShortcutExtensions46.DOFade (imgTimeOutFade, 0.0f, 0.375f);
		twFadeOut.SetEase (Ease.OutQuad);

		Sequence sequen = DOTween.Sequence ();
		sequen.Append (twFadeIn);
		sequen.Append (twFadeOut);
		sequen.SetLoops (10);
		sequen.SetAutoKill (true);
	}
		
	#region UIBackToHighLevel
	/// <summary>
	/// Leaving mid-game resets the win streak statistic to 0 and tracks the level as lost. It then
	/// returns to the rush select screen and marks the game over.
	/// </summary>
	public override void BackUiLayer()
	{
		#region  CP3.0
		GameSDKManager.s_instance.HideBanner();
		#endregion
        GameDataManager.SetStaticData(GameStasticsType.winSteak, 0);
        MusicManager.StopMusic();
        MusicManager.PlayMusic(0);

        //add Track
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Lose, RushDataManager.GetCurRushData().umengID, string.Empty, 0, 0);
        gameControl.CheckHasAsync("cvsRushSelect");
		gameControl.setShootStatus (ShootStatus.gameOver);
	}
    #endregion
}
