using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene names and switching. Every game mode plays in the one game scene; the loading scene loads
/// the data and then the scene chosen by LoadingManager.
/// </summary>
public static class SceneOperator
{
	public const string loadingSceneName = "Loading";
	public const string gameSceneName = "GameScene";

	public static string GetGameSceneName()
	{
		return gameSceneName;
	}

	/// <summary>
	/// Callers spell the loading scene "loading" and "Loading"; both go to the same scene.
	/// </summary>
	public static void GotoScene(string sceneName)
	{
		if (string.Equals(sceneName, loadingSceneName, System.StringComparison.OrdinalIgnoreCase))
		{
			sceneName = loadingSceneName;
		}
		SceneManager.LoadScene(sceneName);
	}

	/// <summary>
	/// Goes from the match screen to the loading scene, which finds the data ready and loads the game
	/// scene.
	/// </summary>
	public static IEnumerator loadScene()
	{
		yield return null;
		GotoScene(loadingSceneName);
	}
}
