/*
 * State function that hands the frame to the controller's JudeWhoWin.
 */
using UnityEngine;

public class JudeWhoWinFunc : GameStateFunction
{
	public override void Execute (GameControl gamecontrol)
	{
		gamecontrol.JudeWhoWin ();
	}
}
