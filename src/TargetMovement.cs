using UnityEngine;

/// <summary>
/// Moves a target (the object carrying this component, parent of the "bridle") for the plain move
/// types: line (side to side), VerticalLine (up and down) and circular, one full cycle every moveCycle
/// seconds around the position it had when the game started. SplineTargetMovement overrides the
/// virtuals for the path-shaped types.
/// </summary>
public class TargetMovement : MonoBehaviour
{
    // Highest MoveType value; GameSenceInitor draws 0..moveTypeCount to pick any type.
    public static int moveTypeCount = (int)MoveType.Peach;

    public MoveType movenType = MoveType.stationary;
    public float moveCycle = 4f;
    public float moveRange = 1f;
    public bool isSplineTarget;
    public bool isStartRestoreBridle;
    public float bridelRestotreLastTime;

    protected float moveTime;
    protected bool isPause;
    protected bool isWaitRestore;
    private float moveTimeWhenStop;
    private float moveTimeWhenRestore;
    private Vector3 startPos;

    public static bool IsMoveTarget(MoveType type)
    {
        return type != MoveType.stationary && type != MoveType.olympics;
    }

    public bool IsMoveTarget()
    {
        return IsMoveTarget(movenType);
    }

    void Start()
    {
        InitTargetMoveParam();
        ResetMoveTime();
    }

    void Update()
    {
        if (isSplineTarget || isPause || isWaitRestore)
        {
            return;
        }
        moveTime += Time.deltaTime;
        MakeMove(moveTime);
    }

    // Move type and cycle of the current level (rush levels also give the range).
    protected virtual void InitTargetMoveParam()
    {
        if (GameDataManager.gameMode == GameMode.train || GameDataManager.gameMode == GameMode.mission)
        {
            GameLevData lev = GameDataManager.GetGameLevData();
            movenType = lev.bridleMoveType;
            moveCycle = lev.bridleMoveCycle;
        }
        else if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            ClassicSoloData lev = ClassicDataManager.GetCurClassicData();
            movenType = lev.bridleMoveType;
            moveCycle = lev.bridleMoveCycle;
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            RushData lev = RushDataManager.GetCurRushData();
            movenType = lev.bridleMoveType;
            moveCycle = lev.bridleMoveCycle;
            if (lev.bridleMoveRange > 0)
            {
                moveRange = lev.bridleMoveRange;
            }
        }
        isSplineTarget = false;
        isStartRestoreBridle = false;
    }

    public void ResetMoveTime()
    {
        moveTime = 0;
        startPos = transform.localPosition;
    }

    private void MakeMove(float time)
    {
        if (!IsMoveTarget() || moveCycle <= 0)
        {
            return;
        }
        float angle = time / moveCycle * 2f * Mathf.PI;
        Vector3 offset = Vector3.zero;
        if (movenType == MoveType.VerticalLine)
        {
            offset.y = Mathf.Sin(angle) * moveRange;
        }
        else if (movenType == MoveType.circular)
        {
            offset.x = Mathf.Sin(angle) * moveRange;
            offset.y = (1 - Mathf.Cos(angle)) * moveRange;
        }
        else
        {
            offset.x = Mathf.Sin(angle) * moveRange;
        }
        transform.localPosition = startPos + offset;
    }

    public virtual void PauseMove()
    {
        isPause = true;
    }

    public virtual void ResumeMove()
    {
        isPause = false;
    }

    // Stops until MoveBrildeToRestore brings the target back onto its path.
    public virtual void PauseMoveWaitRestore()
    {
        isWaitRestore = true;
        moveTimeWhenStop = moveTime;
    }

    public virtual bool isPauseWaitRestore()
    {
        return isWaitRestore;
    }

    public virtual void RestoreMove()
    {
        isWaitRestore = false;
        isPause = false;
    }

    // Called every frame while waiting: blends from the stop point to where the target would be
    // GameConfig.rushBridleRestoreTime later, then moves on normally.
    public virtual void MoveBrildeToRestore()
    {
        if (!isStartRestoreBridle)
        {
            isStartRestoreBridle = true;
            bridelRestotreLastTime = 0;
            moveTimeWhenRestore = moveTimeWhenStop + GameConfig.rushBridleRestoreTime;
        }
        bridelRestotreLastTime += Time.deltaTime;
        if (bridelRestotreLastTime > GameConfig.rushBridleRestoreTime)
        {
            bridelRestotreLastTime = GameConfig.rushBridleRestoreTime;
            RestoreBrildeMove();
        }
        moveTime = Mathf.Lerp(moveTimeWhenStop, moveTimeWhenRestore, bridelRestotreLastTime / GameConfig.rushBridleRestoreTime);
        MakeMove(moveTime);
    }

    public void RestoreBrildeMove()
    {
        isStartRestoreBridle = false;
        RestoreMove();
    }
}
