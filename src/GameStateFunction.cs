/*
 * Defines one small handler class per game state; each one runs its state's step by calling
 * exactly one GameControl method. The handlers hold no data of their own, and everything they act
 * on comes through the GameControl passed to Execute. The state logic itself lives in GameControl,
 * and these classes only choose which of its methods a state triggers. Adding a state means adding
 * a subclass here and the matching GameControl method.
 */
using UnityEngine;
using DG.Tweening;


/// <summary>
/// Execute on the base class does nothing, so a state mapped to a plain GameStateFunction is a
/// no-op each time it runs.
/// </summary>
public class GameStateFunction
{
    //--------------------------公共过程---------------
    public virtual void Execute(GameControl gamecontrol)
    {

    }
}
public class IdleFuc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.IdleProc();
    }
}

public class ShowSenceFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.ShowPlayerTurn();
    }
}


public class DrawPrepareFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.DrawPrepare();
    }
}

public class DrawArrowFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.DrawArrow();
    }
}


/// <summary>
/// Routes to aimBeforeShoot, the only target here named in lower camel case.
/// </summary>
public class AimFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.aimBeforeShoot();
    }
}


public class ShootForecastFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.ShootForecast();
    }
}


public class ShootingFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.ShootingProc();
    }
}


public class ShowResultFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.ShowResultProc();
    }
}


public class MoveToCenterFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.MoveToBridleCenter();
    }
}


public class WaitForContinueFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.WaitForContinue();
    }
}

/// <summary>
/// Unlike its neighbours, this class has no Func suffix; it calls GameControl.WaitForOver.
/// </summary>
public class WaitForOver : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.WaitForOver();
    }
}


public class NextRoundFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.GotoNextRound();
    }
}

public class FinishGameFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.FinishGame();
    }
}



public class GameSuccessFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.GameSuccessProc();
    }
}

/// <summary>
/// It still forwards to GameControl.DoNothing, so whatever that method does runs each time.
/// </summary>
public class DoNothingFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.DoNothing();
    }
}




public class GameFailedFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.GameFailedProc();
    }
}



public class GameOverFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.GameOverProc();
    }
}



/// <summary>
/// Each Other class calls its own Other-prefixed GameControl method, alongside its player-side
/// counterpart above.
/// </summary>
public class OtherShootingFunc:GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherShootingProc();
    }
}


/// <summary>
/// Calls GotoPlayerTurn, which differs from ShowSenceFunc's ShowPlayerTurn.
/// </summary>
public class GotoPlayerTurnFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.GotoPlayerTurn();
    }
}




public class OtherDrawArrowFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherDrawArrow();
    }
}

public class OtherAimingFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherAiming();
    }
}

public class OtherIdleFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherIdle();
    }
}


public class OtherShowResultFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherShowResult();
    }
}

public class OtherMoveToCenterFunc : GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.OtherMoveToBridleCenter();
    }
}

/// <summary>
/// 以新箭开始
/// </summary>
public class NextArrowFunc:GameStateFunction
{
    public override void Execute(GameControl gamecontrol)
    {
        gamecontrol.NextArrowPrapre();
    }
}
