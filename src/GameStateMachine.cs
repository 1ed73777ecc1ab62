/*
 * Dispatches per-frame game logic by the controller's current ShootStatus. Start fills a table
 * that maps each status to a GameStateFunction, and StateUpdate, which MissionController.Update
 * calls, runs the entry for the current status against gameControl.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStateMachine : MonoBehaviour
{
	public GameControl gameControl;

	protected Dictionary<ShootStatus, GameStateFunction> stateFunctions;

	private void Start ()
	{
		InitStateFunctions ();
	}


	/// <summary>
	/// Virtual so a subclass can build a different table. Dictionary.Add throws on a repeated key,
	/// so each status may be added only once, and stateFunctions stays null until Start has run.
	/// </summary>
	protected virtual void InitStateFunctions ()
	{
		stateFunctions = new Dictionary<ShootStatus, GameStateFunction> ();
		stateFunctions.Add (ShootStatus.idle, new IdleFuc ());
		stateFunctions.Add (ShootStatus.showSence, new ShowSenceFunc ());
		stateFunctions.Add (ShootStatus.nextDrawPrepare, new DrawPrepareFunc ());
		stateFunctions.Add (ShootStatus.drawArrow, new DrawArrowFunc ());
		stateFunctions.Add (ShootStatus.aiming, new AimFunc ());
		stateFunctions.Add (ShootStatus.shootForecast, new ShootForecastFunc ());
		stateFunctions.Add (ShootStatus.shooting, new ShootingFunc ());
		stateFunctions.Add (ShootStatus.moveToBridleCenter, new MoveToCenterFunc ());
		stateFunctions.Add (ShootStatus.showResult, new ShowResultFunc ());
		stateFunctions.Add (ShootStatus.nextRound, new NextRoundFunc ());
		stateFunctions.Add (ShootStatus.waitContinue, new WaitForContinueFunc ());
		stateFunctions.Add (ShootStatus.finish, new FinishGameFunc ());
		stateFunctions.Add (ShootStatus.Sucess, new GameSuccessFunc ());
		stateFunctions.Add (ShootStatus.Fail, new GameFailedFunc ());
		stateFunctions.Add (ShootStatus.gameOver, new GameOverFunc ());
		stateFunctions.Add (ShootStatus.pause, new PauseGameFunc ());
	}

	protected virtual GameControl GetGameControl ()
	{
		return gameControl;
	}

	public void StateUpdate ()
	{
		// A status with no table entry only logs an error, so that frame advances no game logic.
		if (stateFunctions.ContainsKey (gameControl.getShootStatus ())) {
			stateFunctions [gameControl.getShootStatus ()].Execute (gameControl);
		} else {
			Debug.LogError ("not exit state:" + gameControl.getShootStatus ());
		}
	}
}
