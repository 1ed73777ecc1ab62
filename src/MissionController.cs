/*
 * Runs a single mission level. Start resets the target, opens the mission UI and enters showSence.
 * Each Update advances a countdown and, unless the UI was clicked, steps the shared state machine.
 * When the level has a rush target time, hits count only while time remains, and a precise enough
 * hit goes straight to the finish-or-next-round check. The game ends through status finish;
 * PassThisLev marks success and records the mission in MissionDataManager.
 */
using UnityEngine;

public class MissionController : GameControl
{
	public bool isCutDown = false;
	public float lastCutDownTime = 0.0f;
	public MissionUiControl missionUiManager;

	// Use this for initialization
	void Awake ()
	{
		AwakeProc ();
		isCutDown = false;
	}

	void Start ()
	{
		StartProc ();
	}

	protected override void StartProc ()
	{
		ResetCurBridle ();
		GetGameUi ().BeginGame ();
		status = ShootStatus.showSence;
		StartCoroutine (GoToFinishUi ("cvsMissionSelect"));
		UmengTrack.Track (UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Start, GameDataManager.GetGameLevData ().umengID, string.Empty, 0, 0);

		isCutDown = false;
		lastCutDownTime = 0.0f;
		// A value of zero or less means no time limit; the timed branches in SelfHitBridlePorc and
		// CalResultEvaluate test the same condition.
		cutDownTime = GameLevTargetManager.GetRushTargetTime ();
		if (cutDownTime > 0) {
			missionUiManager.BeginRefreshLastTime ();
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// The countdown runs before the UI-click check, so time keeps passing on frames where the
		// state machine is skipped.
		GameCutDown ();
		if (GetGameUi ().isGameUiClick)
			return;
		gameStateMachine.StateUpdate ();
	}

	public override void InitGameUi ()
	{
		string resPath = "prefeb/game/core/MissionUiController";
		missionUiManager = ResourceManager.CreateGameObjFullPath (resPath).GetComponent<MissionUiControl> ();
	}

	public override void FinishGame ()
	{
		MusicManager.PlaySoundWithEvent (SoundEvent.finish);
		EquipDataManager.CheckIsTryUnlock ();
		PassTargetModeFinish ();
		if (this.status == ShootStatus.Sucess) {
			UmengTrack.Track (UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Win, GameDataManager.GetGameLevData ().umengID, string.Empty, 0, 0);
		} else {
			UmengTrack.Track (UmengTrack.TRACK_ID.Level, (int)UmengTrack.LevelParam.Lose, GameDataManager.GetGameLevData ().umengID, string.Empty, 0, 0);
		}
	}

	protected override void PassThisLev ()
	{
		status = ShootStatus.Sucess;
		MissionDataManager.FinishOneMission (MissionDataManager.GetCurMissionDataId ());
		GameLevTargetManager.result = true;
	}

	//不加钱了 只算经验
	protected override void AwardForThisLev ()
	{
	}

	protected override void OverGameDelay ()
	{
		if (PassTargetShow (true)) {
			StartCoroutine (ShowFinishUIDelay (true));
		} else {
			ShowFinishUI (true);                
			StartCoroutine (ShowFinishUIDelay (true));
		}
	}

	void GameCutDown ()
	{
		// Paused frames add no time. With cutDownTime 3, frame deltas add up until the sum reaches
		// 3; then counting stops and the game goes to finish.
		if (isCutDown && status != ShootStatus.pause) {
			this.lastCutDownTime += Time.deltaTime;
			if (this.lastCutDownTime >= cutDownTime) {
				this.isCutDown = false;
				status = ShootStatus.finish;
			}
		}
	}

	void GoFinish ()
	{
		if (this.isCutDown)
			this.isCutDown = false;
		status = ShootStatus.finish;
	}

	public override void JudegeFinishOrGoNextRound ()
	{
		// Running out of arrows finishes first. Otherwise the early-fail and early-success checks
		// each finish, and only when neither holds does the camera start moving and the next round
		// begin.
		if (arrowCountManager.arrowCount <= 0) {
			GoFinish ();
			return;
		} else {

			if (GameLevTargetManager.CheckGameFailedAdvance ()) {
				GoFinish ();
				return;
			} else if (GameLevTargetManager.CheckGameSuccessAdvance ()) {
				GoFinish ();
				return;
			} else {
				if (!cameraManager.isCameraToBridleMoving) {
					cameraManager.isCameraToBridleMoving = true;
				}
				status = ShootStatus.nextRound;
			}
		}
	}

	public override GameUiBaseManager GetGameUi ()
	{
		return missionUiManager;
	}

	public override void SelfHitBridlePorc (int score, int realScore, float distWithCenter = 0, float precisionScore = 0)
	{
		if (cutDownTime > 0) {              
			// In timed mode a hit after the time is up is ignored, with no score and no status
			// change.
			if (lastCutDownTime < cutDownTime) {
				ScoreProcWithLevMode (score, realScore);
				setShootStatus (ShootStatus.showResult);
				MissionTimeHitProc (precisionScore);
			}
		} else {
			ScoreProcWithLevMode (score, realScore);
			setShootStatus (ShootStatus.showResult);
			cameraManager.NoticeArrowOver ();
		}
	}
    //3秒模式下面命中的时间处理
	private void MissionTimeHitProc (float precisionScore)
	{
		// Required precision falls as target distance grows: 20 or less needs 9, up to 35 needs 8,
		// and beyond that 7. At distance 30, a precision of 8.5 passes and play moves on at once.
		float needScore = 10;
		float dist = GetBridleDesignDistance();
		if (dist <= 20)
			needScore = 9f;
		else if (dist <= 35)
			needScore = 8f;
		else
			needScore = 7f;

		if (precisionScore >= needScore) {
			MusicManager.PlaySoundWithEvent (SoundEvent.speedUp);
			cameraManager.isCameraToBridleMoving = true;
			cameraManager.ResetRoundParam ();
			JudegeFinishOrGoNextRound ();
		} else {
			cameraManager.NoticeArrowOver ();
		}
	}

	protected override void CalResultEvaluate (Vector3 velocityShoot = default(Vector3))
	{
		this.preRings = PreCalRingsWithOutRay (velocityShoot);
		// Timed mode never takes the slow-camera perfect path.
		if (cutDownTime > 0) {
			NormalShootProc ();
		} else if (IsShootWithSlowCamera (this.preRings)) {
			shootResult = ShootResult.perfecet;
			status = ShootStatus.shooting;
		} else {
			NormalShootProc ();
		}
	}

	void NormalShootProc ()
	{
		// Zero or negative predicted rings count as a miss.
		if (this.preRings <= 0) {
			shootResult = ShootResult.outBridle;
		} else {
			shootResult = ShootResult.hitBridle;        
		}
		status = ShootStatus.shootForecast;
	}
}
