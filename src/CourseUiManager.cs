/*
 * Runs the UI of the course stage. It shows the target panel and marks passed targets with a
 * scale-and-rise animation followed by a particle effect. It also lets the player skip the course
 * once or go on to the game, and pushes the course award panel when the course is finished.
 * AwakeProc fills the base class's cached references and makes the panel mask fully transparent
 * before StartProc loads the game border.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CourseUiManager : GameUiBaseManager {
	public GameCourseManager gameCourse;
	public Image btmTarget;

	private bool isSkip;
	public GameObject palSkipGame;
	public GameObject btmGameData;
	public Button btnGotoGame;
	public Button btnSkip;

	void Awake(){
		AwakeProc ();			
	}

	protected override void AwakeProc(){
		gameSenceInitor = GameObject.Find ("SenceInit").GetComponent<GameSenceInitor> ();
		isGameUiClick = false;
		gameControl = gameSenceInitor.gameController.GetComponent<GameControl>();
		sizeScreen.x = Screen.width;
		sizeScreen.y = Screen.height;
		Color cl = panelMask.color;
		cl.a = 0;
		panelMask.color = cl;
		cvsGame = GameObject.Find("cvsGame");
	}

	protected override void StartProc(){
		LoadGameBorder ();	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowTarget(){
		btmTarget.gameObject.SetActive (true);
	}

	public void HideTarget(){
		btmTarget.gameObject.SetActive (false);
	}

	public void ShowPassTarget(int index){
		// Only targets 1 and 2 exist; any other index does nothing.
		if (index < 1 || index > 2) {
			return;
		}
		string imgArrowID = "imgArrow" + index;
		GameObject item = btmTarget.transform.Find (imgArrowID).gameObject;
		Image imgFinish = item.transform.Find ("imgFinish").GetComponent<Image> ();
		imgFinish.gameObject.SetActive (true);
		Tween tweenScale = imgFinish.rectTransform.DOScale(1f, 0.4f);
		tweenScale.SetAutoKill ();
		Tween tweenUp = imgFinish.rectTransform.DOLocalMoveY (0, 0.2f, false);
		tweenUp.SetAutoKill ();
		// Join runs the 0.2 s rise alongside the 0.4 s scale, and the particle appears when the
		// rise ends.
		Sequence btmToMid = DOTween.Sequence ();
		btmToMid.Append (tweenScale);
		btmToMid.Join (tweenUp);	
		StartCoroutine (ShowPassPaticleDelay (0.2f, item));
	}

	IEnumerator ShowPassPaticleDelay(float delay, GameObject target){
		yield return new WaitForSeconds (delay);
		GameObject particle = target.transform.Find ("tx_gkjs_jbshanguang_yin").gameObject;
		particle.SetActive (true);
	}

	public void ClickBtnSkip(){
		// Taps after the first do nothing, so SkipGame runs at most once per instance.
		if (isSkip == true) {
			return;		
		}
		isSkip = true;
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn, -1);
		gameControl.SkipGame ();
		gameCourse.gameObject.SetActive (false);
		palSkipGame.SetActive (true);
		btmGameData.SetActive (true);
	}

	public void ClickBtnGotoGame(){
		gameControl.setShootStatus (ShootStatus.gameOver);
	}

	/// <summary>
	/// Press and release handlers that pass true and false to the shared button-scaling helper.
	/// </summary>
	public void ClickBtnGotoGameBegan(){
		UIBaseManager.MakeBtnScale (btnGotoGame, true);
	}

	public void ClickBtnGotoGameCancle(){
		UIBaseManager.MakeBtnScale (btnGotoGame, false);
	}

	public void FinishCourse(){
		UIBaseManager.PushBorder ("palCourseAward", BorderShowMode.scaleUp, null);
		btnSkip.gameObject.SetActive (false);
		btmGameData.gameObject.SetActive (false);
	}
}
