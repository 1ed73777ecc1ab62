// Does the engine's part of starting the game: opens the loading scene with its LoadingManager object,
// then runs frames until LoadingManager has activated the next scene. Pass -v to see the debug log.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	static int Main(string[] args)
	{
		Debug.unityLogger.logEnabled = Array.IndexOf(args, "-v") >= 0;
		SceneManager.LoadScene(SceneOperator.loadingSceneName);

		GameObject root = new GameObject("LoadingManager");
		LoadingManager loading = root.AddComponent<LoadingManager>();
		loading.txtLoding = new GameObject("txtLoding");
		loading.txtLoding.AddComponent<Text>();
		loading.imgLoding2 = new GameObject("imgLoding2");
		loading.imgLoding3 = new GameObject("imgLoding3");
		loading.imgLoding4 = new GameObject("imgLoding4");
		loading.txtLoding.transform.SetParent(root.transform, false);
		loading.imgLoding2.transform.SetParent(root.transform, false);
		loading.imgLoding3.transform.SetParent(root.transform, false);
		loading.imgLoding4.transform.SetParent(root.transform, false);
		Text txtLoding = loading.txtLoding.GetComponent<Text>();

		string startScene = SceneManager.GetActiveScene().name;
		string shown = null;
		// at most 20 s of game time at 30 frames a second
		for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().name == startScene; frame++)
		{
			EngineHost.RunFrame(1 / 30f);
			if (txtLoding != null && txtLoding.text != shown)
			{
				shown = txtLoding.text;
				Console.WriteLine("loading " + shown);
			}
		}
		string scene = SceneManager.GetActiveScene().name;
		if (scene == startScene)
		{
			Console.WriteLine("still in scene " + scene + " after 20 s" + (EngineHost.LastException != null ? ": " + EngineHost.LastException.Message : ""));
			return 1;
		}
		if (scene == SceneOperator.GetGameSceneName())
			Console.WriteLine("scene " + scene + ", game mode " + GameDataManager.gameMode);
		else
			Console.WriteLine("scene " + scene + ", canvas " + UIBaseManager.GetTopUiName());
		return 0;
	}
}
