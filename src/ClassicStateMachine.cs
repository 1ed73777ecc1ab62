/*
 * Builds the classic duel's lookup table from each ShootStatus to the GameStateFunction object
 * that handles it, one new handler object per state. InitStateFunctions is the only member; it
 * creates the objects each time it runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The classic duel's states: the player's and the computer's turns, set judging and overtime.
/// States that wait for an Invoke (otherIdle, aimTimeOut, judgeWhoWin) or for the UI
/// (overTimePrepaer) do nothing each frame.
/// </summary>
public class ClassicStateMachine : GameStateMachine
{
	protected override void InitStateFunctions()
	{
		// A fresh dictionary replaces any table built before; Add throws if a status is entered
		// twice, and a status left out, such as coursePause, has no handler here.
		stateFunctions = new Dictionary<ShootStatus, GameStateFunction>();
		stateFunctions.Add(ShootStatus.showSence, new ShowSenceFunc());
		stateFunctions.Add(ShootStatus.selfTurn, new GotoPlayerTurnFunc());
		// The opponent's turn reuses the player's turn handler, so both turn changes run the same
		// code.
		stateFunctions.Add(ShootStatus.otherTurn, new GotoPlayerTurnFunc());
		stateFunctions.Add(ShootStatus.idle, new IdleFuc());
		stateFunctions.Add(ShootStatus.nextDrawPrepare, new DrawPrepareFunc());
		stateFunctions.Add(ShootStatus.drawArrow, new DrawArrowFunc());
		stateFunctions.Add(ShootStatus.aiming, new AimFunc());
		stateFunctions.Add(ShootStatus.shootForecast, new ShootForecastFunc());
		stateFunctions.Add(ShootStatus.shooting, new ShootingFunc());
		stateFunctions.Add(ShootStatus.showResult, new ShowResultFunc());
		stateFunctions.Add(ShootStatus.moveToBridleCenter, new MoveToCenterFunc());
		stateFunctions.Add(ShootStatus.otherIdle, new DoNothingFunc());
		stateFunctions.Add(ShootStatus.otherDrawArrow, new OtherDrawArrowFunc());
		stateFunctions.Add(ShootStatus.otherAim, new OtherAimingFunc());
		stateFunctions.Add(ShootStatus.otherShooting, new OtherShootingFunc());
		stateFunctions.Add(ShootStatus.otherShowResult, new OtherShowResultFunc());
		stateFunctions.Add(ShootStatus.otherMoveToBridleCenter, new OtherMoveToCenterFunc());
		stateFunctions.Add(ShootStatus.aimTimeOut, new DoNothingFunc());
		stateFunctions.Add(ShootStatus.nextArrow, new NextArrowFunc());
		stateFunctions.Add(ShootStatus.judgeWhoWin, new JudeWhoWinFunc());
		stateFunctions.Add(ShootStatus.nextRound, new NextRoundFunc());
		stateFunctions.Add(ShootStatus.overTimePrepaer, new DoNothingFunc());
		stateFunctions.Add(ShootStatus.finish, new FinishGameFunc());
		stateFunctions.Add(ShootStatus.pause, new PauseGameFunc());
		// After finish and the back path from the pause panel, gameOver stops all per-frame work.
		stateFunctions.Add(ShootStatus.gameOver, new DoNothingFunc());
	}
}
