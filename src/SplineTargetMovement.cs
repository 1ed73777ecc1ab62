/*
 * Moves a target along a spline through an animator whose speed comes from the current mode's
 * level data. Restoring takes two steps: PauseMoveWaitRestore stops the animator and records its
 * time, then repeated MoveBrildeToRestore calls ease the animator's time toward a predicted time
 * over GameConfig.rushBridleRestoreTime, after which RestoreBrildeMove is called.
 */
using UnityEngine;

public class SplineTargetMovement : TargetMovement
{
    public AcherySpineAnimator  splineAnimator;
    private float passTimeWhenRestore;
    private float  passTimeWhenStop;

    void Start()
    {
        InitTargetMoveParam();
        ResetMoveTime();
    }

    protected override void InitTargetMoveParam()
    {
        if (GameDataManager.gameMode == GameMode.train || GameDataManager.gameMode == GameMode.mission)
        {
            var lev =GameDataManager.GetGameLevData();
            movenType = lev.bridleMoveType;
            moveCycle = lev.bridleMoveCycle;
        }
        else if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            var lev = ClassicDataManager.GetCurClassicData();
            movenType = lev.bridleMoveType;
            moveCycle = lev.bridleMoveCycle;
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            var lev = RushDataManager.GetCurRushData();
            movenType = lev.bridleMoveType;
            moveCycle = lev.bridleMoveCycle;
        }
        // A moveCycle of 4 gives speed 0.25; modes other than the three above keep the inherited
        // movenType and moveCycle.
        splineAnimator.speed = 1 / moveCycle;

        isSplineTarget = true;
        splineAnimator.InitParam();
        isStartRestoreBridle = false;
    }

    public override void PauseMoveWaitRestore() {
        splineAnimator.Stop();
        passTimeWhenStop = splineAnimator.passedTime;
    }

    public override void RestoreMove() {
		splineAnimator.Restroe();  
    }

    public override bool isPauseWaitRestore() {
        return splineAnimator.IsStop();
    }

    public override void PauseMove() {
        splineAnimator.Pause();
    }

    public override void ResumeMove() {
        splineAnimator.Resume();
    }



    /// <summary>
    /// The first call fixes the target at the current time plus the restore time's worth of
    /// movement. Example: passedTime 10, restore time 2 and speed 0.25 give a target of 10.5, and
    /// one second in, the lerp sets time 10.25. Once the timer passes the restore time it is
    /// clamped and RestoreBrildeMove is called.
    /// </summary>
    public override void MoveBrildeToRestore()
    {
        if (!isStartRestoreBridle)
        {
            isStartRestoreBridle = true;
            bridelRestotreLastTime = 0;
            passTimeWhenRestore = GetPredictionPassTime(GameConfig.rushBridleRestoreTime);
        }

        bridelRestotreLastTime +=Time.deltaTime;
        if (bridelRestotreLastTime > GameConfig.rushBridleRestoreTime)
        {
            bridelRestotreLastTime = GameConfig.rushBridleRestoreTime;
            RestoreBrildeMove();
        }

        var needTime = Mathf.Lerp(passTimeWhenStop,passTimeWhenRestore, bridelRestotreLastTime/ GameConfig.rushBridleRestoreTime);
        splineAnimator.MakeMove(needTime);
    }

    public float GetPredictionPassTime(float predictionTime) {
        return splineAnimator.passedTime + predictionTime *splineAnimator.speed;
    }
}
