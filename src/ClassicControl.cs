/*
 * Runs a turn-based classic archery match between the player's shooter and a computer-driven
 * opponent. Each pair of arrows is one shot per side, a round ends when its arrow count runs out,
 * and round results add up to a game result. Update hands each frame to classicStateMachine, while
 * UpdateProc maps the shared status field to a per-phase method. Timed pauses go through
 * Invoke("NoticeNextStatus"), which moves status to the next phase. The opponent picks a hit point
 * from a ring count given by ClassicDentargMatch, sweeps its aim toward it in random half-second
 * steps, then fires at a speed from CalOtherArrowImplus.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

	public class ClassicControl:GameControl
	{
		/// <summary>
		/// Set by ChangePlayerPrepare so that GotoPlayerTurn, which runs every frame during
		/// selfTurn/otherTurn, swaps shooters only once per turn; nothing in this class clears it.
		/// </summary>
		public bool isTurnPrepare;
		/// <summary>
		/// Shots finished in the current arrow pair. shoot, OtherShootParamPrepare and
		/// AimTimeOutProc each add one. At 2 the status moves to nextArrow, and NextArrowPrapre
		/// sets it back to 0.
		/// </summary>
		public int comleteCount;
		/// <summary>
		/// Round balance: +1 for each round won and -1 for each round lost, draws unchanged;
		/// NextRoundPrapre reads it after rounds 2 and 3.
		/// </summary>
		int winCount;
		public ClassicUiManager classicUiManager;

		/// <summary>
		/// Pause in judgeWhoWin before nextRound; from round 4 on, ChangeShootStatutsDelay uses
		/// GameConfig.judgeWhoWinOverTime instead.
		/// </summary>
		public float timeJudgeWhoWin;

		protected float otherTotalAimTime;
		protected bool isAimPrepare;
		protected bool isOtherAimPrepare;
		/// <summary>
		/// Speed applied to the opponent's arrow as a velocity change; 10 only until StartProc
		/// calls CalOtherArrowImplus.
		/// </summary>
		protected float otherArrowImplus=10f;
		protected float otherAimInterval;
		/// <summary>
		/// Current aim waypoint: otherHitPos plus a random x/y offset, chosen again by
		/// SetAiAimAction at each step.
		/// </summary>
		protected Vector3 otherTargetPoint;
		protected Vector3 otherHitPos;
		/// <summary>
		/// Number of aim waypoints before the opponent fires; otherCurAimCount is the current one,
		/// and 0 means none has been chosen yet.
		/// </summary>
		protected int otherAimCount;
		protected int otherCurAimCount;
		protected float otherAimDist;
		protected float speedOtherMove;
		/// <summary>
		/// Third argument to LookatPoint for the current waypoint: 1.8, 0.6 or 0.12 depending on
		/// the step type SetAiAimAction picked.
		/// </summary>
		protected float otherAimdegressDetal;
		/// <summary>
		/// Time spent on the current waypoint, clamped to otherAimInterval so the equality test in
		/// DoAiAimAction can fire.
		/// </summary>
		protected float otherAimStepTime;
		/// <summary>
		/// Set when the aim steps run out so that DoAiAimAction does nothing more this turn;
		/// OtherShootParamPrepare clears it.
		/// </summary>
		protected bool isOtherAimOver;
		public ClassicStateMachine classicStateMachine;

		/// <summary>
		/// init must run first because it fills senceInitor.shooters. classicData.self is 1-based:
		/// self 1 makes shooter 0 the player and self 2 makes shooter 1 the player; the other one
		/// gets isSelf false.
		/// </summary>
		void Awake()
		{
			init();
			winCount=0;
			aimTime=0;
			isTimeCritical=false;
			isTurnPrepare=false;
			isBowInRange=true;
			addTimeArrowAndSight=0;
			status=ShootStatus.showSence;
			shootResult=ShootResult.outBridle;
			isOtherAimPrepare=false;
			ClassicSoloData classicData=ClassicDataManager.GetCurClassicData();
			for(int i=0;i<2;i++)
			{
				bool isSelf=false;
				if(classicData.self-1==i)
				{
					isSelf=true;
				}
				(senceInitor.shooters[i].transform).GetComponent<ShooterManager>().Init(i,isSelf);
			}
			cameraManager.Init();
			if(GameConfig.aimViewMode==ViewMode.jointView)
				cameraManager.ResetShootCameraStartRatation(true);
		}

		/// <summary>
		/// StartProc needs the bridle, UI and shooters that Awake's init built.
		/// </summary>
		void Start()
		{
			StartProc();
		}

		/// <summary>
		/// Gives a speed that covers the target distance in about factFlyTime seconds. Example:
		/// arrowFlyTime 1, arrowFlyAddTimeWithDist 0.5, distance 30, strength 0 gives
		/// 1+(30-10)/10*0.5 = 2 s and a speed of 10*3/2 = 15. With strength 1 the time halves to 1
		/// s and the speed is 30. Negative strength counts as 0, and the time never drops below
		/// 0.25 s.
		/// </summary>
		public virtual void CalOtherArrowImplus(float distBridle,EquipData equipData)
		{
			float str=EquipDataManager.GetEquipPropData(equipData,PropType.strength);
			if(str<0)
				str=0;
			float sigWith=10f;
			float sigHeith=10f;
			float flyTime=GameConfig.arrowFlyTime;
			float factFlyTime=flyTime+(distBridle-sigHeith)/sigHeith*GameConfig.arrowFlyAddTimeWithDist;
			factFlyTime/=(1+str);
			factFlyTime=factFlyTime<0.25f?0.25f:factFlyTime;
			otherArrowImplus=sigWith*(distBridle/sigHeith)/factFlyTime;
		}

		/// <summary>
		/// While a game UI button is being clicked, the state machine is not advanced for that
		/// frame.
		/// </summary>
		void Update()
		{
			if(classicUiManager.isGameUiClick)
				return;
			classicStateMachine.StateUpdate();

		}

		/// <summary>
		/// Order matters. InitSence sets shooterManager. InitGameUi creates classicUiManager, which
		/// InitGameObjAndParam searches for GameInfo. environmentManager is set in that step,
		/// before AwakeProc uses it.
		/// </summary>
		protected override void init()
		{
			ReadConfData();
			ClassicDataManager.InitRoundData();
			ClassicDentargMatch.GetInstance().ResetAiData();
			senceInitor=GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
			InitSence();
			InitGameUi();
			InitGameObjAndParam();
			senceInitor.CreateBridleForClassic();
			environmentManager.AwakeProc();
		}


		/// <summary>
		/// All references are found by child name under the UI's GameInfo object, so renaming those
		/// children in the prefab breaks the lookups.
		/// </summary>
		protected override void InitGameObjAndParam()
		{
			senceInitor.gameInfo=classicUiManager.transform.Find("GameInfo").gameObject;
			cameraManager=GameObject.Find("CameraController").GetComponent<CameraManager>();
			environmentManager=senceInitor.gameInfo.transform.Find("EnvmController").GetComponent<EnvironmentManager>();
			aimTimeManager=senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<AimTimeManager>();
			arrowCountManager=senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<ArrowCountManager>();
			
		}

		public override void InitGameUi()
		{
			string path="prefeb/game/core/";
			path+="ClassicUiController";
			classicUiManager=ResourceManager.CreateGameObjFullPath(path).GetComponent<ClassicUiManager>();
		}

		/// <summary>
		/// shooterManager starts as shooter 0; ChangePlayerPrepare later switches it to the shooter
		/// of curPlayerIndex.
		/// </summary>
		protected override void	InitSence()
		{
			InitShooter();
			senceInitor.gameController = this.gameObject;
			shooterManager=senceInitor.shooters[0].GetComponent<ShooterManager>();
		}

		protected override void ReadConfData()
		{
			base.ReadConfData();
			timeBtwRound=GameConfig.timeBtwRound;
			timeWhenMoveCnt=GameConfig.timeWhenMoveCnt;
			timeWhenshowResult=GameConfig.timeWhenshowResult;

			timeJudgeWhoWin=GameConfig.judgeWhoWinTime;


		}


		/// <summary>
		/// outBridleZ is the target's z plus the arrow collider's scaled length. Example: target at
		/// z 50, collider height 1, arrow z scale 0.8 gives 50.8. CheckArrowOutBridle counts an
		/// arrow past this plus outTargetBuffer as a miss.
		/// </summary>
		protected override void ResetCurBridle()
		{
			bridle=senceInitor.GetCurBridle();
			bridleManager=bridle.GetComponent<BridleManager>();
			CalArrowImplus(GetBridleDesignDistance());
			outBridleZ=bridle.transform.position.z;
			outBridleZ=outBridleZ+shooterManager.arrow.GetComponent<CapsuleCollider>().height*shooterManager.arrow.transform.localScale.z;
		}


		/// <summary>
		/// gameRound is 1-based, so round 1 reads roundDatas[0].
		/// </summary>
		public override float GetBridleDesignDistance()
		{
			return ClassicDataManager.GetCurClassicData().roundDatas[ClassicDataManager.gameRound-1].distBridle;
		}

		void CheckBowInRange()
		{
		}

		/// <summary>
		/// Places the current target and computes the player's arrow speed. It then starts the UI,
		/// counts one more classic play, sends the level-start event and sets the opponent's arrow
		/// speed for the round's distance.
		/// </summary>
		protected override void StartProc()
		{
			ResetCurBridle();
			classicUiManager.BeginClassicGame();
			status=ShootStatus.showSence;
			GameDataManager.SetStaticData(GameStasticsType.classicRecord,GameDataManager.classicPlayCount+1);
			UmengTrack.Track(UmengTrack.TRACK_ID.Level,(int)UmengTrack.LevelParam.Start,ClassicDataManager.GetCurClassicData().umengID);
			CheckHasAsync("cvsClassicSelect");
			InitOtherParam();
		}

		protected void InitOtherParam()
		{
			CalOtherArrowImplus(GetBridleDesignDistance(),GetOtherShooter().bowData);
		}

		/// <summary>
		/// Returns the first shooter whose isSelf is false, or null when none is.
		/// </summary>
		public ShooterManager GetOtherShooter()
		{
			for(int i=0;i<senceInitor.shooters.Count;i++)
			{
				if(!senceInitor.GetShooterManager(i).isSelf)
				{
					return senceInitor.GetShooterManager(i);
				}
			}
			return null;
		}

		/// <summary>
		/// Statuses missing from this chain, such as moveToBridleCenter, otherShowResult,
		/// aimTimeOut, judgeWhoWin and gameOver, do nothing per frame and wait for a scheduled
		/// NoticeNextStatus.
		/// </summary>
		protected override  void UpdateProc()
		{
			if(classicUiManager.isGameUiClick)
				return;
			if(status==ShootStatus.idle)
			{
				IdleProc();
			}
			else if(status==ShootStatus.showSence)
			{
				ShowPlayerTurn();
			}
			else if(status==ShootStatus.nextDrawPrepare)
			{
				DrawPrepare();
			}
			else if(status==ShootStatus.drawArrow)
			{
				DrawArrow();
			}
			else if(status==ShootStatus.aiming)
			{
				aimBeforeShoot();
			}
			else if(status==ShootStatus.shootForecast)
			{
				ShootForecast();
			}
			else if(status==ShootStatus.shooting)
			{
				ShootingProc();
			}
			else if(status==ShootStatus.otherShooting)
			{
				OtherShootingProc();
			}
			else if(status==ShootStatus.showResult)
			{
				ShowResultProc();
			}
			else if(status==ShootStatus.finish)
			{
				FinishGame();
			}
			else if(status==ShootStatus.otherTurn||status==ShootStatus.selfTurn)
			{
				GotoPlayerTurn();
			}
			else if(status==ShootStatus.otherDrawArrow)
			{
				OtherDrawArrow();
			}
			else if(status==ShootStatus.otherAim)
			{
				OtherAiming();
			}
			else if(status==ShootStatus.nextArrow)
			{
				NextArrowPrapre();
			}
			else if(status==ShootStatus.nextRound)
			{
				NextRoundPrapre();
			}
		}





		/// <summary>
		/// Goes straight to drawArrow, skipping the nextDrawPrepare step.
		/// </summary>
		public override void beginShoot()
		{
			status=ShootStatus.drawArrow;
		}

		/// <summary>
		/// A moving target uses a separate reset rotation from a still one.
		/// </summary>
		protected override void ResetShooter()
		{
			if(bridleManager.movement.GetComponent<TargetMovement>().IsMoveTarget())
			{
				shooterManager.ResetMoveShootRotation();
			}
			else
			{
				shooterManager.ResetShootRotation();
			}

		}

		/// <summary>
		/// The player's release. It stops the aim timer and records the arrow's direction before
		/// the base velocity call. Detaching the arrow from the shooter lets it fly on its own. The
		/// bow is hidden and brought back 0.12 s later through Invoke by method name.
		/// </summary>
		public override void shoot()
		{
			shootForestLastTime=0;
			isPreCalRings=false;
			comleteCount++;

			aimTimeManager.isTiming=false;
			MusicManager.PlaySound("sound/ArrowShoot");
			shooterManager.arrow.GetComponent<ArrowObj>().RecordEulerAngle(this.shooterManager.arrow.transform.forward);
			AddVelocityAndCalResultEvaluate();

			classicUiManager.EndAimTime();
			bridleManager.movement.GetComponent<TargetMovement>().PauseMove();
			shooterManager.arrow.transform.SetParent(null);
			shooterManager.isArrowNew=false;
			this.classicUiManager.RefreshClassicArrowCountUi();
			HideBowAndShooter();
			Invoke("ResetBowAndShooter",0.12f);
			StartCoroutine(shooterManager.ShowArrowEffectDelay(0f));

			ClassicDentargMatch.GetInstance().AddArrowCount();
			cameraManager.ResetViewField();
			StartCoroutine(PlayArrowShotingSoundDelay(0f));
		}

		/// <summary>
		/// Experience is floor((expMuti + 50*(curLevel-1)) * skill add). Example: expMuti 100,
		/// level 3, skill 1.1 gives 220; a draw cuts it to floor(220*0.75) = 165 and a loss to 110.
		/// A draw still counts as a classic win and extends the streak, but it is reported as a
		/// Lose event. The status ends at gameOver, which UpdateProc does not handle.
		/// </summary>
		public override void FinishGame( )
		{
			MusicManager.PlaySoundWithEvent(SoundEvent.finish);
			EquipDataManager.CheckIsTryUnlock();
			DailyDataManager.AddCompPercetCount(TaskType.completeClassic,1);
			bool isWinGame=false;
			int addExp=Mathf.FloorToInt((GameConfig.expMuti+50*(ClassicDataManager.curLevel-1))*EquipDataManager.GetPropAdd(PropType.skill));
			if(ClassicDataManager.gameResult==GameResult.win)
			{
				EquipData gear=EquipDataManager.GetCurEquipData(EquipType.gear);
				// Gold is the fee back plus the fee raised by the bounds bonus (GetPropAdd gives
				// 1+bonus), floored. Example: fee 100 and bonus 0.2 give 220.
				int earnGold=Mathf.FloorToInt(ClassicDataManager.GetCurClassicData().fee*(1+EquipDataManager.GetPropAdd(PropType.bounds)));
				GameDataManager.ChangeGold(earnGold);
				GameDataManager.SetStaticData(GameStasticsType.classicWin,GameDataManager.classicWinCount+1);
				GameDataManager.SetStaticData(GameStasticsType.winSteak,GameDataManager.winSteakCount+1);
				// Integer division: an earnGold of 221 adds 110 to the classicWinGold total.
				GameDataManager.SetStaticData(GameStasticsType.classicWinGold,GameDataManager.classicWinGold+earnGold/2);
				int strenth=0;
				GameSDKManager.s_instance.BeginSumbitGGPScoreProc(GameDataManager.classicWinGold,strenth);
				isWinGame=true;
				DailyDataManager.AddCompPercetCount(TaskType.winGameTimes,1);
				UmengTrack.Track(UmengTrack.TRACK_ID.Bonus,(int)BonusType.classic,string.Empty,string.Empty,earnGold);
			}
			else if(ClassicDataManager.gameResult==GameResult.draw)
			{
				addExp=Mathf.FloorToInt(addExp*0.75f);
				GameDataManager.SetStaticData(GameStasticsType.classicWin,GameDataManager.classicWinCount+1);
				GameDataManager.SetStaticData(GameStasticsType.winSteak,GameDataManager.winSteakCount+1);
				DailyDataManager.AddCompPercetCount(TaskType.winGameTimes,1);
			}
			else
			{
				addExp=Mathf.FloorToInt(addExp*0.5f);
				GameDataManager.SetStaticData(GameStasticsType.winSteak,0);
			}
			GameDataManager.ChangeExp(addExp);
			if(isWinGame)
				UmengTrack.Track(UmengTrack.TRACK_ID.Level,(int)UmengTrack.LevelParam.Win,ClassicDataManager.GetCurClassicData().umengID);
			else
				UmengTrack.Track(UmengTrack.TRACK_ID.Level,(int)UmengTrack.LevelParam.Lose,ClassicDataManager.GetCurClassicData().umengID);
			ClassicDentargMatch.GetInstance().BalanceEvaluate(isWinGame);
			GameSDKManager.s_instance.HideBanner();
			MusicManager.StopMusic();
			MusicManager.PlayMusic(0);
			classicUiManager.OverGame();
			status=ShootStatus.gameOver;
		}

		/// <summary>
		/// Runs through Invoke after the delays set in ChangeShootStatutsDelay. After a result and
		/// the move to the target center, comleteCount 2 means both sides have shot this pair, so
		/// it goes to nextArrow; otherwise the other side gets the turn. A timeout decides whose
		/// turn is next from the current shooterManager.
		/// </summary>
		protected override void NoticeNextStatus()
		{

			if(status==ShootStatus.showResult)
			{
				status=ShootStatus.moveToBridleCenter;
			}
			else if(status==ShootStatus.otherShowResult)
			{
				status=ShootStatus.otherMoveToBridleCenter;
			}
			else if(status==ShootStatus.otherMoveToBridleCenter)
			{
				if(comleteCount==2)
				{
					status=ShootStatus.nextArrow;
				}
				else
				{
					status=ShootStatus.selfTurn;
				}
			}
			else if(status==ShootStatus.moveToBridleCenter)
			{
				if(comleteCount==2)
				{
					status=ShootStatus.nextArrow;
				}
				else
				{
					status=ShootStatus.otherTurn;
				}
			}
			else if (status==ShootStatus.aimTimeOut)
			{
				if(comleteCount==2)
				{
					status=ShootStatus.nextArrow;
				}
				else
				{
					if(shooterManager.isSelf)
						status=ShootStatus.otherTurn;
					else
						status=ShootStatus.selfTurn;
				}
			}
			else if(status==ShootStatus.otherIdle)
			{
				OtherIdle();
			}
			else if(status==ShootStatus.judgeWhoWin)
			{
				status=ShootStatus.nextRound;
			}
		}

		/// <summary>
		/// Resets targets and the shoot camera, shows the pause button and restarts the target's
		/// movement before drawing begins.
		/// </summary>
		public override void DrawPrepare()
		{
			senceInitor.ResetBridlesForClassic();
			cameraManager.ResetShootCamera();
			cameraManager.isCameraBackStart=false;
			cameraManager.isCameraGoAhead=false;
			classicUiManager.btnPauseGame.gameObject.SetActive(true);
			isEnterBridle=false;
			bridleManager.movement.GetComponent<TargetMovement>().ResumeMove();

			status=ShootStatus.drawArrow;
		}

		/// <summary>
		/// The reset of isEnterBridle, addTimeArrowAndSight and isHitBridle happens only on the
		/// first frame of the turn, together with the shooter swap.
		/// </summary>
		public override void GotoPlayerTurn()
		{
			if(isTurnPrepare==false)
			{
				ChangePlayerPrepare();
				isEnterBridle=false;
				addTimeArrowAndSight=0;
				isHitBridle=false;
			}
			cameraManager.ShowPlayerTurn();
		}


		/// <summary>
		/// 1 - index toggles between 0 and 1, so it needs curPlayerIndex to hold one of those
		/// values. The shooter, camera and target then follow the new index.
		/// </summary>
		protected virtual void ChangePlayerPrepare()
		{
			ClassicDataManager.curPlayerIndex=1-ClassicDataManager.curPlayerIndex;
			shooterManager = senceInitor.shooters[ClassicDataManager.curPlayerIndex].GetComponent<ShooterManager>();
			cameraManager.ResetShootCamera();
			bridle=senceInitor.GetCurBridle();
			cameraManager.ResetShootCameraPostion();
			isTurnPrepare=true;
		}



		/// <summary>
		/// A random 0.2–0.6 s pause before the next status.
		/// </summary>
		public void OtherDrawIdleProc()
		{
			float waitTime=UnityEngine.Random.Range(0.2f,0.6f);
			Invoke("NoticeNextStatus",waitTime);
		}

		/// <summary>
		/// The opponent's version of shoot: it prepares shared state, sets the velocity toward
		/// otherHitPos, detaches the arrow, brings the bow back after 0.2 s and goes to
		/// shootForecast.
		/// </summary>
		public virtual void OtherShoot()
		{
			OtherShootParamPrepare();
			MusicManager.PlaySound("sound/ArrowShoot");
			OtherCalAndArrowAddVelocity();
			shooterManager.arrow.transform.SetParent(null);
			shooterManager.isArrowNew=false;
			classicUiManager.RefreshClassicArrowCountUi();
			aimTimeManager.isTiming=false;
			HideBowAndShooter();
			Invoke("ResetBowAndShooter",0.2f);
			shooterManager.ShowArrowEffect();
			cameraManager.ResetViewField();
			status=ShootStatus.shootForecast;
			MusicManager.PlaySoundWithEvent(SoundEvent.arrowShot);
		}

		/// <summary>
		/// ForceMode.VelocityChange ignores mass, so the arrow gains exactly otherArrowImplus of
		/// speed along the line from the arrow to otherHitPos. The camera's shooting time comes
		/// from that same vector.
		/// </summary>
		protected void OtherCalAndArrowAddVelocity()
		{
			Vector3 aimDirUnit=(otherHitPos-shooterManager.arrow.transform.position).normalized;
			shooterManager.arrow.GetComponent<ArrowObj>().RecordEulerAngle(Quaternion.FromToRotation(Vector3.forward,aimDirUnit).eulerAngles);
			Rigidbody arrowBody=shooterManager.arrow.GetComponent<Rigidbody>();
			Vector3 impluse=aimDirUnit*otherArrowImplus;
			arrowBody.AddForce(impluse,ForceMode.VelocityChange);
			cameraManager.CalShootingTime(impluse);
			cameraManager.CalCameraToBridleSpeed();
		}

		/// <summary>
		/// Counts the shot and pauses the target before the arrow is fired, so the flight is
		/// checked against a still target. It also restarts the forecast timer.
		/// </summary>
		private void OtherShootParamPrepare()
		{
			classicUiManager.EndAimTime();
			isOtherAimOver=false;
			comleteCount++;
			bridleManager.movement.GetComponent<TargetMovement>().PauseMove();
			shootForestLastTime=0;	
			isPreCalRings=false;
		}

		public virtual void GotoNextArrow()
		{
			senceInitor.ResetShooters();
		}

		/// <summary>
		/// Called once per finished pair; each call uses up one arrow. Once no arrows are left the
		/// round is judged. Rounds 1–3 show a round result. From round 4 (overtime), a draw goes
		/// straight to nextRound without tracking or a delay, while any other result shows the
		/// overtime result. If arrows remain, the side that did not shoot last starts the next
		/// pair.
		/// </summary>
		public override void NextArrowPrapre()
		{
			comleteCount=0;
			isEnterBridle=false;
			isOtherAimPrepare=false;
			isAimPrepare=false;
			ClassicDataManager.arrowCount--;
			GotoNextArrow();
			if(ClassicDataManager.arrowCount<=0)
			{
				CheckHasAsync("cvsClassicFinish");
				GameResult result=ClassicDataManager.CalRoundResult();
				if(result==GameResult.win)
				{
					winCount++;
					result=GameResult.win;
				}
				else if(result==GameResult.fail)
				{
					winCount--;
					result=GameResult.fail;
				}
				else
				{
					result=GameResult.draw;
				}

				status=ShootStatus.judgeWhoWin;
				if(ClassicDataManager.gameRound<4)
					classicUiManager.ShowRoundResult(result);
				else
				{
					ClassicDataManager.gameResult=ClassicDataManager.CalRoundResult();
					if(ClassicDataManager.gameResult!=GameResult.draw)
					{
						classicUiManager.ShowOverTimeResult(result);
					}
					else
					{
						status=ShootStatus.nextRound;
						return;
					}
				}
				TrackRoundScore();
				ChangeShootStatutsDelay();
			}
			else
			{
				if(shooterManager.isSelf)
					status=ShootStatus.otherTurn;
				else
					status=ShootStatus.selfTurn;				
			}
		}

		/// <summary>
		/// The key reads like "classic_score_&lt;level&gt;_set&lt;round&gt;". Round 4 reports the
		/// extra distance, with its integer form floored from ×100 (0.347 gives 34); other rounds
		/// report the score.
		/// </summary>
		void TrackRoundScore()
		{
			string keyStr="classic_score_"+ClassicDataManager.curLevel+"_set"+ClassicDataManager.gameRound;
			string valueStr=string.Empty;
			int iValue=0;
			if(ClassicDataManager.gameRound==4)
			{
				valueStr=ClassicDataManager.GetExtalDist(true).ToString();
				iValue=Mathf.FloorToInt(ClassicDataManager.GetExtalDist(true)*100);
			}
			else
			{
				valueStr=ClassicDataManager.GetScore(true).ToString();
				iValue=ClassicDataManager.GetScore(true);
			}
			UmengTrack.Track(UmengTrack.TRACK_ID.gameScore,iValue,keyStr,valueStr);
		}

		/// <summary>
		/// After round 2, only 2-0 (winCount ±2) ends the game. After round 3, any nonzero balance
		/// ends it: win, loss, win gives +1, a win. A zero balance carries on. In round 4 a draw
		/// resets the round data and plays again without resetting targets, and any other result
		/// finishes. In every other case the next round is set up, and overtime preparation starts
		/// if gameRound then reads 4.
		/// </summary>
		public virtual void NextRoundPrapre()
		{
			if(ClassicDataManager.gameRound==2)
			{
				if(winCount>=2)
				{
					ClassicDataManager.gameResult=GameResult.win;
					status=ShootStatus.finish;
					return;
				}
				else if(winCount<=-2)
				{
					ClassicDataManager.gameResult=GameResult.fail;
					status=ShootStatus.finish;
					return;
				}
			}
			else if(ClassicDataManager.gameRound==3)
			{
				if(winCount>0)
				{
					ClassicDataManager.gameResult=GameResult.win;
					status=ShootStatus.finish;
					return;
				}
				else if(winCount<0)
				{
					ClassicDataManager.gameResult=GameResult.fail;
					status=ShootStatus.finish;
					return;
				}
			}
			else if(ClassicDataManager.gameRound==4)
			{
				ClassicDataManager.gameResult=ClassicDataManager.CalRoundResult();
				if(ClassicDataManager.gameResult==GameResult.draw)
				{
					ClassicDataManager.ResetRoundData();
					environmentManager.ResetWindParam(0);
					classicUiManager.ResetScore();
					classicUiManager.SetRound();
					if(shooterManager.isSelf)
						status=ShootStatus.otherTurn;
					else
						status=ShootStatus.selfTurn;
					return;
				}
				else
				{
					status=ShootStatus.finish;
					return;
				}
			}
			ClassicDataManager.ResetRoundData();
			senceInitor.ResetBridlesForClassic();
			ResetCurBridle();
			environmentManager.ResetWindParam(0);
			classicUiManager.ResetScore();
			classicUiManager.SetRound();
			if(ClassicDataManager.gameRound==4)
			{
				status=ShootStatus.overTimePrepaer;
				classicUiManager.OverTimePrepare();
			}
			else if(shooterManager.isSelf)
				status=ShootStatus.otherTurn;
			else
				status=ShootStatus.selfTurn;
		}

		/// <summary>
		/// Ends overtime preparation by giving the turn to the side that did not shoot last.
		/// </summary>
		public void OverTimeEndProc()
		{
			if(shooterManager.isSelf)
				status=ShootStatus.otherTurn;
			else
				status=ShootStatus.selfTurn;			
		}

		/// <summary>
		/// Schedules NoticeNextStatus by method name after a delay that depends on the status. A
		/// miss waits timeWaitWhenOutBridle and a hit waits timeWhenshowResult. A move to the
		/// center waits timeWhenMoveCnt plus timeAfterMoveCnt. Statuses not listed here schedule
		/// nothing.
		/// </summary>
		public override void ChangeShootStatutsDelay()
		{
			if(status==ShootStatus.showResult)
			{
				if(isHitBridle)
				{
					Invoke("NoticeNextStatus",timeWhenshowResult);
				}
				else
					Invoke("NoticeNextStatus",GameConfig.timeWaitWhenOutBridle);
			}
			else if(status==ShootStatus.otherShowResult)
			{
				Invoke("NoticeNextStatus",timeWhenshowResult);
			}
			else if(status==ShootStatus.moveToBridleCenter)
				Invoke("NoticeNextStatus",timeWhenMoveCnt+GameConfig.timeAfterMoveCnt);
			else if(status==ShootStatus.otherMoveToBridleCenter)
				Invoke("NoticeNextStatus",timeWhenMoveCnt+GameConfig.timeAfterMoveCnt);
			else if (status==ShootStatus.judgeWhoWin)
			{
				float waitTime=timeJudgeWhoWin;
				if(ClassicDataManager.gameRound>=4)
				{
					waitTime=GameConfig.judgeWhoWinOverTime;
				}
				Invoke("NoticeNextStatus",waitTime);
			}
			else if(status==ShootStatus.nextRound)
				Invoke("NoticeNextStatus",timeBtwRound);
			else if(status==ShootStatus.aimTimeOut)
				Invoke("NoticeNextStatus",GameConfig.aimTimeOutPromptTime);
		}

		/// <summary>
		/// A miss sets isHitBridle false, shows -1 points, pauses the target and destroys the arrow
		/// after timeDestoyOutArrow.
		/// </summary>
		protected override void CheckArrowOutBridle()
		{
			float arrowPosZ=shooterManager.arrow.transform.position.z;
			if(arrowPosZ>=outBridleZ+GameConfig.outTargetBuffer)
			{
				isHitBridle=false;
				if(shooterManager.isSelf)
					setShootStatus(ShootStatus.showResult);
				else
					setShootStatus(ShootStatus.otherShowResult);
				GetGameUi().showPoint(-1);
				cameraManager.NoticeArrowOver();
				bridleManager.movement.GetComponent<TargetMovement>().PauseMove();
				GameObject.Destroy(shooterManager.arrow,GameConfig.timeDestoyOutArrow);
			}
		}

		/// <summary>
		/// Offset = (10 - rings + r) ring radii in a random direction, where r is 0.1–0.9 (integer
		/// Range 1..9 over 10). Example: rings 8 and r 0.3 put the point 2.3 radii from the center.
		/// </summary>
		protected Vector3 CalOtherHitPos(Vector3 bridleCenterPos)
		{
			int rings=(int)ClassicDentargMatch.GetInstance().CalAiOneShootResult();
			Vector3 result=bridleCenterPos;
			Vector2 dir=UnityEngine.Random.insideUnitCircle;
			dir=dir.normalized*GameConfig.radiusPerRing;
			float ringOffset=(UnityEngine.Random.Range(1,10)/10f);
			result.x+=((10-rings+ringOffset)*dir).x;
			result.y+=((10-rings+ringOffset)*dir).y;
			return result;
		}

		/// <summary>
		/// Offset = (11 - rings) ring radii in a random x/y direction: 10 rings gives 1 radius and
		/// 10.5 gives 0.5. The ring count is also kept in preRings.
		/// </summary>
		protected Vector3 CalOtherHitPosA(Vector3 bridleCenterPos)
		{
			float rings=ClassicDentargMatch.GetInstance().CalAiOneShootResult();
			preRings=rings;
			Vector3 result=bridleCenterPos;
			Vector2 dir=UnityEngine.Random.insideUnitCircle;
			dir=dir.normalized*GameConfig.radiusPerRing;
			result.x+=((11-rings)*dir).x;
			result.y+=((11-rings)*dir).y;
			return result;
		}

		/// <summary>
		/// A random point within a circle of radius 0.5.
		/// </summary>
		protected Vector2 CalHitOffset()
		{
			return UnityEngine.Random.insideUnitCircle*0.5f;
		}


		/// <summary>
		/// On the first frame it fixes the hit point, a total aim time and the number of waypoints.
		/// levelOffset is 0–2, so in one case out of three there are 10–24 waypoints, otherwise
		/// 6–14. After that, each frame checks for timeout before stepping the aim.
		/// </summary>
		public override void OtherAiming()
		{
			CheckTouchWhenOtherTurn();
			if(isOtherAimPrepare==false)
			{
				isOtherAimPrepare=true;
				otherHitPos=CalOtherHitPosA(bridle.GetComponent<BridleManager>().GetBridleCenterPos());
				otherTotalAimTime=UnityEngine.Random.Range(GameConfig.otherMinAimTime,GameConfig.otherMaxAimTime);
				int minCount=10;
				int maxCount=25;
				int levelOffset=UnityEngine.Random.Range(0,3);
				if(levelOffset>0)
				{
					minCount=6;
					maxCount=15;
				}
				otherAimCount=UnityEngine.Random.Range(minCount,maxCount);
				otherCurAimCount=0;
			}
			if(!CheckTimeOut())
			{
				DoAiAimAction();
			}
		}

		/// <summary>
		/// Returns true once the count passes otherAimCount, which tells the caller to fire. The
		/// first three steps are always wide: up to 5 ring radii with 1.8. Later steps pick a type
		/// from 1–4: type 1 wide, type 2 up to 2 radii with 0.6, types 3 and 4 fine with 0.12,
		/// landing on the hit point half the time and otherwise within half a radius. Each step
		/// lasts 0.5 s.
		/// </summary>
		private bool SetAiAimAction()
		{
			otherCurAimCount++;
			if(otherCurAimCount>otherAimCount)
			{
				otherCurAimCount=0;
				otherAimStepTime=0;
				isOtherAimOver=true;
				if(shooterManager.isDrawing)
					shooterManager.isDrawing=false;
				return true;
			}
			int randOffset=0;
			otherAimStepTime=0;

			int actType=1;
			if(otherCurAimCount<=3)
			{
				actType=1;
			}
			else
			{
				actType=UnityEngine.Random.Range(1,5);
			}
			if(actType==1)
			{
				otherAimInterval=0.5f;
				otherAimDist=UnityEngine.Random.Range(0,GameConfig.radiusPerRing*5);
				otherAimdegressDetal=1.8f;
			}
			else if(actType==2)
			{
				otherAimInterval=0.5f;
				otherAimDist=UnityEngine.Random.Range(0,GameConfig.radiusPerRing*2);
				otherAimdegressDetal=0.6f;
			}
			else
			{
				otherAimInterval=0.5f;
				randOffset=UnityEngine.Random.Range(0,2);
				otherAimdegressDetal=0.12f;
				if(randOffset!=1)
					otherAimDist=0;
				else
					otherAimDist=UnityEngine.Random.Range(0,GameConfig.radiusPerRing*0.5f);
			}
			Vector2 dirDetal=UnityEngine.Random.insideUnitCircle*otherAimDist;
			otherTargetPoint.x=otherHitPos.x+dirDetal.x;
			otherTargetPoint.y=otherHitPos.y+dirDetal.y;
			otherTargetPoint.z=otherHitPos.z;
			return false;
		}

		/// <summary>
		/// Each frame turns the shooter toward the waypoint and picks the next one when the 0.5 s
		/// interval is full. Example: otherAimCount 6 gives six waypoints over about 3 s, then the
		/// seventh SetAiAimAction call returns true and the opponent shoots. If maxAimTime runs out
		/// first, CheckTimeOut ends the turn instead.
		/// </summary>
		private void DoAiAimAction()
		{
			if(isOtherAimOver==true)
				return;
			if(otherCurAimCount==0)
				SetAiAimAction();
			otherAimStepTime+=Time.deltaTime;
			if(otherAimStepTime>otherAimInterval)
				otherAimStepTime=otherAimInterval;
			LookatPoint(shooterManager.transform.gameObject,otherTargetPoint,otherAimdegressDetal);
			if(otherAimStepTime==otherAimInterval)
			{
				if(SetAiAimAction())
				{
					OtherShoot();
				}
			}
		}

		/// <summary>
		/// The timeout check runs before the release check, so a release on the frame the time runs
		/// out does not fire.
		/// </summary>
		public override void aimBeforeShoot()
		{
			
			if(!isAimPrepare)
			{
				isAimPrepare=true;
			}
			if(CheckTimeOut())
				return ;
			if(Input.GetMouseButtonUp(0)||(Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Ended))
			{
				shoot();
			}
		}

		/// <summary>
		/// A timeout counts as a finished shot scored 0. The arrow is destroyed after a delay and
		/// the next status comes after aimTimeOutPromptTime.
		/// </summary>
		protected void AimTimeOutProc()
		{
			status=ShootStatus.aimTimeOut;
			GameObject.Destroy(shooterManager.arrow,GameConfig.timeDestoyOutArrow);
			if(shooterManager.isDrawing)
				shooterManager.isDrawing=false;
			comleteCount++;
			ClassicDentargMatch.GetInstance().AddArrowCount();
			ScoreProc(0,0);
			ChangeShootStatutsDelay();
		}


		/// <summary>
		/// Scores for whichever side shooterManager currently points to.
		/// </summary>
		private void ScoreProc(int score,int realScore)
		{
			ClassicDataManager.RecordScore(shooterManager.isSelf,score);
			classicUiManager.RecordScore(shooterManager.isSelf);
			classicUiManager.showPoint(score);
		}

		/// <summary>
		/// aimTime builds up over every phase that calls this (idle, draw, aim, opponent draw and
		/// aim), so the limit covers the whole turn.
		/// </summary>
		protected bool CheckTimeOut()
		{
			aimTime+=Time.deltaTime;
			classicUiManager.ReflushAimTime();
			if(aimTime>=GameConfig.maxAimTime)
			{
				AimTimeOutProc();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Slow-motion handling is applied only while the shot result is still outBridle.
		/// </summary>
		public override void ShootingProc()
		{
			CheckArrowOutBridle();
			if(shootResult==ShootResult.outBridle)
			{
				TimeScaleChange();
			}

		}

		/// <summary>
		/// The forecast lasts shootForestTime and then passes to shooting, with the timer clamped
		/// at that limit.
		/// </summary>
		private void SelfSHootForecast()
		{
			shootForestLastTime+=Time.deltaTime;
			if(shootForestLastTime>=GameConfig.shootForestTime)
			{
				shootForestLastTime=GameConfig.shootForestTime;
				status=ShootStatus.shooting;
			}
			cameraManager.CamerShootForestProc();
		}

		private void OtherShootForecast()
		{
			shootForestLastTime+=Time.deltaTime;
			if(shootForestLastTime>=GameConfig.shootForestTime)
			{
				shootForestLastTime=GameConfig.shootForestTime;
				status=ShootStatus.otherShooting;
			}
			cameraManager.CamerShootForestProc();
		}

		/// <summary>
		/// Like OtherShootForecast, but it also recomputes the camera speed and runs the forecast
		/// camera only while it follows the arrow; ShootForecast calls OtherShootForecast instead.
		/// </summary>
		private void OtherShootForecast1()
		{
			shootForestLastTime+=Time.deltaTime;
			if(shootForestLastTime>=GameConfig.shootForestTime)
			{
				shootForestLastTime=GameConfig.shootForestTime;
				status=ShootStatus.otherShooting;
			}
			cameraManager.CalCameraToBridleSpeed();
			if(cameraManager.isFollowArrow)
			{
				cameraManager.CamerShootForestProc();
			}
			
		}


		public override void ShootForecast()
		{
			if(shooterManager.isSelf)
				SelfSHootForecast();
			else
				OtherShootForecast();
		}

		public override GameUiBaseManager GetGameUi()
		{
			return classicUiManager;
		}


		public override bool IsSelf(int playerIndex)
		{
			return senceInitor.GetShooterManager(playerIndex).isSelf;
		}

		/// <summary>
		/// Records the score, then shows the player's result and stops the camera following the
		/// arrow.
		/// </summary>
		public override void SelfHitBridlePorc(int score,int realScore,float distWithCenter=0f,float precisionScore=0f)
		{
			ScoreProc(score,realScore,distWithCenter,precisionScore);
			setShootStatus(ShootStatus.showResult);
			cameraManager.NoticeArrowOver();
		}

		public override void OtherHitBridlePorc(int score,int realScore,float distWithCenter=0f,float precisionScore=0f)
		{
			ScoreProc(score,realScore,distWithCenter,precisionScore);
			setShootStatus(ShootStatus.otherShowResult);
			cameraManager.NoticeArrowOver();
		}

		/// <summary>
		/// Besides the score, stores the distance from center that round 4 reports. For the player
		/// only, it passes precision, wind force and target distance to
		/// ClassicDentargMatch.RecordEvaluate.
		/// </summary>
		private void ScoreProc(int score,int realScore,float dist,float precisionScore)
		{
			ClassicDataManager.RecordScore(shooterManager.isSelf,score);
			ClassicDataManager.SetExtalDist(shooterManager.isSelf,dist);
			if(shooterManager.isSelf)
			{
				float bridleDist=ClassicDataManager.GetCurRoundClassicData().distBridle;
				ClassicDentargMatch.GetInstance().RecordEvaluate(precisionScore,environmentManager.windForce,bridleDist);
			}
			ClassicUiManager cui=(ClassicUiManager)GetGameUi();
			cui.RecordScore(shooterManager.isSelf);
			cui.showPoint(score);
		}




		public override void ShowPlayerTurn()
		{
			cameraManager.ShowClassicPalyerTurn();
		}

		/// <summary>
		/// A tap during the opponent's phases, while not paused, shows the not-your-turn prompt at
		/// the touch x. Its y is fixed 250 scaled units below the top of the screen, because mouse
		/// y counts from the bottom.
		/// </summary>
		private void CheckTouchWhenOtherTurn()
		{
			if(classicUiManager.isPause==false)
			{
				if(Input.GetMouseButtonDown(0) || (Input.touchCount>0&&Input.GetTouch(0).phase==TouchPhase.Began))
				{
					Vector3 tmpPos=Input.mousePosition;
					tmpPos.y=Screen.height-250*GameDataManager.screenScale.y;
					classicUiManager.ShowNotYourTurn(tmpPos);
				}
			}

		}

		/// <summary>
		/// Timeout is checked before the base idle step so an expired turn skips it.
		/// </summary>
		public override void IdleProc()
		{
			if(CheckTimeOut())
				return;
			base.IdleProc();
		}

		public override void DrawArrow()
		{
			if(CheckTimeOut())
				return;
			shooterManager.DrawArrow();
		}

		public override void OtherDrawArrow()
		{
			CheckTouchWhenOtherTurn();
			if(CheckTimeOut())
				return;
			shooterManager.OtherDrawArrow();
		}

		/// <summary>
		/// Moves straight to otherDrawArrow; OtherDrawIdleProc holds the random pause.
		/// </summary>
		public override void OtherIdle()
		{
			CheckTouchWhenOtherTurn();
			status=ShootStatus.otherDrawArrow;
		}

		public override void GotoNextRound()
		{
			NextRoundPrapre();
		}

		/// <summary>
		/// Same branching as the move-to-center cases of NoticeNextStatus, applied right away
		/// instead of after a delay.
		/// </summary>
		public override void JudegeFinishOrGoNextRound()
		{
			if(status==ShootStatus.otherMoveToBridleCenter)
			{
				if(comleteCount==2)
				{
					status=ShootStatus.nextArrow;
				}
				else
				{
					status=ShootStatus.selfTurn;
				}
			}
			else if(status==ShootStatus.moveToBridleCenter)
			{
				if(comleteCount==2)
				{
					status=ShootStatus.nextArrow;
				}
				else
				{
					status=ShootStatus.otherTurn;
				}
			}
		}

		/// <summary>
		/// True when the predicted ring count reaches GameConfig.minBullEye.
		/// </summary>
		public override bool IsShootWithSlowCamera(float preRings)
		{
			if(preRings>=GameConfig.minBullEye)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The camera position mirrors on x: player 0 takes the positive side and player 1 the
		/// negative. Example: ClassicStartPos x -3 gives 3 for player 0 and -3 for player 1.
		/// </summary>
		public override void ResetShootCameraPostion()
		{
			cameraManager.ResetAimOffset();
			Vector3 tmpPos=GameConfig.ClassicStartPos;
			if(ClassicDataManager.curPlayerIndex==0)
			{
				tmpPos.x=Mathf.Abs(tmpPos.x);
			}
			else
			{
				tmpPos.x=-Mathf.Abs(tmpPos.x);
			}
			cameraManager.shootCamera.transform.position=tmpPos;
		}

		public override void SelfHitCollision()
		{
			setShootStatus(ShootStatus.showResult);
		}

		public override void OtherHitCollision()
		{
			setShootStatus( ShootStatus.otherShowResult);
		}

		/// <summary>
		/// The player counts during shooting or shootForecast, but the opponent only during
		/// otherShooting.
		/// </summary>
		public override bool IsShootingAndOutTarget(bool isSelf=true)
		{
			if(isSelf)
			{
				if(getShootStatus()==ShootStatus.shooting||getShootStatus()==ShootStatus.shootForecast)
					return true;
			}
			if(isSelf==false)
				if(getShootStatus()==ShootStatus.otherShooting)
					return true;
			return false;
		}

		/// <summary>
		/// The distance stays the same, so the velocity is scaled by old time over new time.
		/// Example: 1.2 s shortened to 0.8 s gives a ratio of 1.5, so the arrow goes 1.5 times
		/// faster and still lands when the camera expects.
		/// </summary>
		protected override Vector3 AdjustPerfVelocity(Vector3 arrowVelocity)
		{
			float oldShootTime=cameraManager.timeShooting;
			cameraManager.SetShootingTimeWhenPerfect();
			float shootTimeRatio=oldShootTime/cameraManager.timeShooting;
			Vector3 ret=arrowVelocity*shootTimeRatio;
			cameraManager.CalCameraToClassicBridlePerfSpeed();
			return ret;
		}
	}
