/*
 * State function for pause; each frame it runs the controller's DoNothing.
 */
using UnityEngine;

public class PauseGameFunc : GameStateFunction
{
	public override void Execute (GameControl gamecontrol)
	{
		gamecontrol.DoNothing ();
	}
}
