/*
 * Runs GameObjShake on a bare camera object, frame by frame through EngineHost. A 0.5 s shake
 * moves the camera off its rest at (0, 2, -5), then puts it back with shake at 0 once its time has
 * run. A 3 s shake, restarted as a 0.5 s shake after frame 21 (2.1 s in), still swings to both
 * sides on x and y and ends at rest.
 */
using UnityEngine;
using Xunit;

// The game scene's camera shake.
public class CameraShakeTests
{
	public CameraShakeTests() { EngineHost.Reset(); EngineHost.ThrowOnException = true; }

	[Fact]
	public void ShakeMovesTheCameraOnlyForItsTimeThenPutsItBack()
	{
		var cam = new GameObject("CameraController");
		cam.transform.localPosition = new Vector3(0, 2, -5);
		var shake = cam.AddComponent<GameObjShake>();
		shake.BeginShake(0.5f);
		EngineHost.RunFrame(0.1f);
		Assert.NotEqual(new Vector3(0, 2, -5), cam.transform.localPosition);
		// With the first 0.1 s frame, 0.6 s more runs past the 0.5 s shake.
		EngineHost.RunFor(0.6f, 0.1f);
		Assert.Equal(new Vector3(0, 2, -5), cam.transform.localPosition);
		Assert.Equal(0f, shake.shake);

		// It trembles on both sides of its rest, and a shake begun during another keeps that rest.
		var offsets = new System.Collections.Generic.List<Vector3>();
		shake.BeginShake(3f);
		for (int i = 0; i < 30; i++)
		{
			EngineHost.RunFrame(0.1f);
			offsets.Add(cam.transform.localPosition - new Vector3(0, 2, -5));
			if (i == 20)
				shake.BeginShake(0.5f);
		}
		Assert.Contains(offsets, o => o.x > 0);
		Assert.Contains(offsets, o => o.x < 0);
		Assert.Contains(offsets, o => o.y > 0);
		Assert.Contains(offsets, o => o.y < 0);
		Assert.Equal(new Vector3(0, 2, -5), cam.transform.localPosition);
	}
}
