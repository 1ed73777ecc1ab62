using UnityEngine;
using Xunit;

// The game scene's camera shake (J9).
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
		EngineHost.RunFor(0.6f, 0.1f);
		Assert.Equal(new Vector3(0, 2, -5), cam.transform.localPosition);
		Assert.Equal(0f, shake.shake);
	}
}
