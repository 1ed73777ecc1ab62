/*
 * Runs a matchmaking screen for a two-player match. On every enable, it resets both player panels,
 * fills in the local player's slot, marks the other slot as searching, slides the panels in and
 * asks GameSDKManager for an opponent. A random 3–5 second timer ends the search whatever the SDK
 * returns. When it fires, it locks Back, charges the fee, and fills the opponent slot with the
 * SDK's first opponent if one was found or a generated id if not. It then closes this UI and loads
 * the game scene a second later. isMatch and isCanBack are shared flags that gate the repeating
 * search sound and the Escape key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class ClassicMatching : MonoBehaviour 
{
	public Image imgBtmPlayer1;
	public Image imgBtmPlayer2;
	public Button btnBack;
	/// <summary>
	/// Cleared when the search timer fires, so neither Escape nor the hidden Back button can leave
	/// after the fee is charged.
	/// </summary>
	private bool isCanBack = true;


	/// <summary>
	/// Set by InitPlayerData to the panel that is not the local player's, so InitData must run
	/// before StartMatch and UpdateOpponentInfo read it.
	/// </summary>
	private Image imgBtmPlayerMatch;
	/// <summary>
	/// Player slot (1 or 2) of the local player; the other slot becomes the opponent slot.
	/// </summary>
	private int self;
	private bool isMatch;
	protected bool isInit;
	/// <summary>
	/// Captured on the first enable, before PlayerFlyOut shifts the panels, and restored on later
	/// enables so each slide-in starts from the same spot.
	/// </summary>
	private Vector3 posPlayer1Bottom;
	private Vector3 posPlayer2Bottom;

	/// <summary>
	/// The first enable runs StartProc and marks the screen initialised; every later enable runs
	/// OnEnableProc instead.
	/// </summary>
	void OnEnable()
	{

		if(!isInit)
		{
			StartProc();
			isInit = true;	
		}
		else 
		{
			OnEnableProc();
		}
	}

	void OnDisable()
	{
	   UIBaseManager.OnDisableProc();
	}

	protected virtual void StartProc()
	{
		UIBaseManager.UiInit(null);
		// Read before PlayerFlyOut runs, because the fly-out moves the panels away from these
		// layout positions.
		posPlayer1Bottom = imgBtmPlayer1.transform.localPosition;
		posPlayer2Bottom = imgBtmPlayer2.transform.localPosition;
		InitData();
		StartMatch();
		StartCoroutine(PlayerFlyOut());
	}

	protected virtual void OnEnableProc()
	{
		UIBaseManager.UiInit(null);
		// Without this reset, each re-enable would shift the panels by another panel width.
		imgBtmPlayer1.transform.localPosition = posPlayer1Bottom;
		imgBtmPlayer2.transform.localPosition = posPlayer2Bottom;
		InitData();
		StartMatch();
		StartCoroutine(PlayerFlyOut());
	}

	protected virtual int GetSelf()
	{
		return ClassicDataManager.GetCurClassicData().self;
	}

	protected virtual int GetFee()
	{
		return ClassicDataManager.GetCurClassicData().fee;
	}

	void InitData()
	{
		isCanBack = true;
		isMatch = false;
		btnBack.gameObject.SetActive(true);

		// Cleared so that a result left over from the previous search does not fill in the
		// opponent slot.
		GameSDKManager.s_instance.isFindOpponent = false;
		self = GetSelf();
		for(int i = 1;i <= 2;i++)
		{
			InitPlayerData(i);	
		}
	}

	/// <summary>
	/// Index 2 selects panel 2 and any other index selects panel 1. The local slot shows the Google
	/// profile name and head if logged in, otherwise "player" plus the user id. The other slot
	/// shows a placeholder.
	/// </summary>
	protected void InitPlayerData(int index)
	{
		Image imgBtmPlayer = imgBtmPlayer1;
		if(index == 2)
		{
			imgBtmPlayer = imgBtmPlayer2;
		}

		Image imgBtmHead = imgBtmPlayer.transform.Find("btmHead").GetComponent<Image>();
		Text txtStatus =imgBtmHead.transform.Find("txtStatus").GetComponent<Text>();
		Image imgHead = imgBtmHead.transform.Find("imgHead").GetComponent<Image>();
		Image palMatch = imgBtmHead.transform.Find("palMatch").GetComponent<Image>();

		Image imgBtmFee = imgBtmPlayer.transform.Find("imgBtmFee").GetComponent<Image>();
		Text txtFee = imgBtmFee.transform.Find("txtFee").GetComponent<Text>();
		txtFee.text = GetFee().ToString();

		Text txtName = imgBtmHead.transform.Find("txtName").GetComponent<Text>();
		string playerName = string.Empty;
		if(self == index)
		{
			txtStatus.text = "PREPARE";
			palMatch.gameObject.SetActive(false);
			imgHead.gameObject.SetActive(true);
			if(GameSDKManager.s_instance.isGoogleLogin)
			{
				playerName = GameSDKManager.s_instance.selfGGPLB.name;
				UIBaseManager.RefreshHeadImage(imgHead, TextrueIndex.selfHead);
			}
			else
			{
				playerName = "player" + GameDataManager.userId;
			}
		}
		else
		{
			txtStatus.text = "LOOK FOR";
			imgHead.gameObject.SetActive(false);
			palMatch.gameObject.SetActive(true);
			imgBtmPlayerMatch = imgBtmPlayer;
			playerName = "????";
		}
		txtName.text = playerName;
	}

	private void StartMatch()
	{
		// Uniform float between 3 and 5 seconds; this is how long the search appears to run before
		// StopMatchDelay ends it.
		float delay = Random.Range(3f,5f);
		MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchBegin,-1);

		Image imgBtmHead = imgBtmPlayerMatch.transform.Find("btmHead").GetComponent<Image>();
		Image palMatch = imgBtmHead.transform.Find("palMatch").GetComponent<Image>();
		palMatch.GetComponent<CircularRolling>().StartRolling();
		isMatch = true;
		StartCoroutine(PlayMatchSound(0.2f));
		StartCoroutine(StopMatchDelay(delay));
		// Rush mode asks the SDK for opponent type 1; every other mode uses 0.
		int opponentType = 0;
		if(GameDataManager.gameMode == GameMode.rush)
		{
			opponentType = 1;
		}
		GameSDKManager.s_instance.OpponentTexture = null;
		GameSDKManager.s_instance.BeginMatchOneOppentProc(this,opponentType);
	}

	/// <summary>
	/// Reschedules itself every 0.2 s while isMatch stays true, so a 4 s search plays the sound
	/// about 20 times. The chain ends on the first tick after StopMatchDelay clears isMatch.
	/// </summary>
	private IEnumerator PlayMatchSound(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(isMatch)
		{
			MusicManager.PlaySoundWithEvent(SoundEvent.classicMatching,-1);
			StartCoroutine(PlayMatchSound(0.2f));
		}
	}

	private IEnumerator StopMatchDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Back is locked before the gold is deducted, so the player cannot leave after paying.
		isCanBack = false;
		isMatch = false;
		btnBack.gameObject.SetActive(false);
		MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchFinish,-1);
		// Deducts the fee as a negative change; for example, a fee of 100 passes -100.
		GameDataManager.ChangeGold(-GetFee());
		UpdateOpponentInfo();
		UIBaseManager.RemoveCurUI();
		StartCoroutine(StartGameDelay(1f));
	}

	/// <summary>
	/// Stops the search spinner and shows the opponent's head. If the SDK found an opponent, it
	/// uses that opponent's name and head texture. Otherwise it generates a substitute id to
	/// display and calls EndProc on the SDK.
	/// </summary>
	private void UpdateOpponentInfo()
	{
		Image imgBtmHead = imgBtmPlayerMatch.transform.Find("btmHead").GetComponent<Image>();
		Image palMatch = imgBtmHead.transform.Find("palMatch").GetComponent<Image>();
		palMatch.GetComponent<CircularRolling>().StopRolling();
		palMatch.gameObject.SetActive(false);

		Image imgHead = imgBtmHead.transform.Find("imgHead").GetComponent<Image>();

		Text txtStatus = imgBtmHead.transform.Find("txtStatus").GetComponent<Text>();
		txtStatus.text = "PREPARE";

		imgHead.gameObject.SetActive(true);
		imgHead.transform.Find("tx_dz_pp").gameObject.SetActive(true);
		Text txtName = imgBtmHead.transform.Find("txtName").GetComponent<Text>();
		if(GameSDKManager.s_instance.isFindOpponent)
		{
			txtName.text = GameSDKManager.s_instance.GGPLBList[0].name;
			
			UIBaseManager.RefreshHeadImage(imgHead,TextrueIndex.oppentHead);
		}
		else
		{
			GameDataManager.GeneralOtherId();
			txtName.text = GameDataManager.otherShowUserId;
			GameSDKManager.s_instance.EndProc();
		}
		
	}

	private IEnumerator StartGameDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		StartCoroutine(SceneOperator.loadScene());
	}

	void Update()
	{
		UpdateProc();
	}

	protected void UpdateProc()
	{
		// Escape is honoured only until the search timer fires.
		if(isCanBack && Input.GetKeyDown(KeyCode.Escape)) 
		{            
			UIBaseManager.EspaseProc(); 
		}
	}

	public void ClickBtnBack()
	{
		UIBaseManager.EspaseProc(); 
	}

	/// <summary>
	/// Waits one frame, then slides panel 1 right and panel 2 left, each by its own width, over 0.3
	/// s. For example, a 300-wide panel at x 0 ends at x 300.
	/// </summary>
	IEnumerator PlayerFlyOut()
	{
		yield return null;
		Vector3 posBtmPlayer1 = imgBtmPlayer1.transform.localPosition;
		posBtmPlayer1.x += imgBtmPlayer1.rectTransform.rect.width;
		UIBaseManager.FlyOut(imgBtmPlayer1.gameObject,posBtmPlayer1,0.3f,Ease.OutBack);
		Vector3 posBtmPlayer2 = imgBtmPlayer2.transform.localPosition;
		posBtmPlayer2.x -= imgBtmPlayer2.rectTransform.rect.width;
		UIBaseManager.FlyOut(imgBtmPlayer2.gameObject,posBtmPlayer2,0.3f,Ease.OutBack);
	}

	/// <summary>
	/// Starts a download of the first listed opponent's head image into the opponent head slot,
	/// using this component.
	/// </summary>
	public void MatchOppentSuccessCallback(){
		string head = GameSDKManager.s_instance.GGPLBList[0].headUri;
		UIBaseManager.DownloadTexture(head,TextrueIndex.oppentHead,this);
	}
}
