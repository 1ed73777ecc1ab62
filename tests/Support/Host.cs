using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the engine's part for the tests: a fresh engine and saved state, the first scene's loading run as the
// program runs it, and the objects a scene or prefab would hold (scenes and prefabs are engine assets).
public static class Host
{
	public const float Frame = 1 / 30f;

	// A fresh engine and an empty save, as on a new phone; the services answer as the stand-in does by default.
	public static void Reset()
	{
		EngineHost.Reset();
		EngineHost.ThrowOnException = true;
		Debug.unityLogger.logEnabled = false;
		Time.timeScale = 1;
		GameServices.videoAvailable = false;
		GameServices.billingPays = false;
		GameServices.productsJson = null;
		GameServices.signedInSelfJson = null;
		GameServices.opponentJson = null;
		while (UIBaseManager.GetTopUiName() != string.Empty)
			UIBaseManager.RemoveCurUI();
		UIBaseManager.isTopBan = UIBaseManager.isBottomBan = false;
		// a new process has no event pending, no table loaded and starts in the default mode
		foreach (GameEventType type in Enum.GetValues(typeof(GameEventType)))
			GameEventManager.OverEvent(type);
		GameDataManager.gameMode = GameMode.train;
		ClassicDataManager.isClassicDataLoaded = false;
		RushDataManager.isRushDataLoaded = false;
		GameDataManager.isGameInit = false;
		GameDataManager.isReloadOver = true;
		GameDataManager.isGameDataPrepare = false;
	}

	// The first scene: its LoadingManager object, as the engine loads it. passedCourse: the save says the tutorial
	// is done, so the menu scene comes next.
	public static GameObject MakeLoadingScene(bool passedCourse = true)
	{
		Reset();
		if (passedCourse)
			PlayerPrefs.SetInt("isPassCourse", 1);
		SceneManager.LoadScene(SceneOperator.loadingSceneName);
		return MakeLoadingObject();
	}

	// The loading scene's LoadingManager object, as the engine loads it with the scene.
	public static GameObject MakeLoadingObject()
	{
		GameObject root = Make("LoadingManager");
		root.SetActive(false);
		Build(root, "txtLoding:Text", "imgLoding2", "imgLoding3", "imgLoding4");
		Add<LoadingManager>(root);
		root.SetActive(true);
		return root;
	}

	// Starts the program: LoadingManager loads every table and activates the next scene.
	public static void Start(bool passedCourse = true)
	{
		MakeLoadingScene(passedCourse);
		RunUntil(() => SceneManager.GetActiveScene().name != SceneOperator.loadingSceneName, 20);
	}

	public static void Run(float seconds) => EngineHost.RunFor(seconds, Frame);

	public static void RunUntil(Func<bool> done, float maxSeconds)
	{
		for (float t = 0; !done(); t += Frame)
		{
			if (t > maxSeconds)
				throw new TimeoutException("not reached in " + maxSeconds + " s");
			EngineHost.RunFrame(Frame);
		}
	}

	// "a/b/c:Text,Button": the object at that path (made where missing), with those components added.
	public static GameObject Make(string spec, Transform parent = null)
	{
		string[] parts = spec.Split(':');
		Transform cur = parent;
		foreach (string name in parts[0].Split('/'))
		{
			Transform next = cur == null ? GameObject.Find(name)?.transform : cur.Find(name);
			if (next == null)
			{
				next = new GameObject(name).transform;
				if (cur != null)
					next.SetParent(cur, false);
			}
			cur = next;
		}
		if (parts.Length > 1)
			foreach (string type in parts[1].Split(','))
				if (cur.GetComponent(FindType(type)) == null)
					cur.gameObject.AddComponent(FindType(type));
		return cur.gameObject;
	}

	public static GameObject Build(GameObject root, params string[] specs)
	{
		foreach (string spec in specs)
			Make(spec, root.transform);
		return root;
	}

	// Adds a component, its public fields set as the editor would: each empty field takes the object of the same
	// name under the root (the component of the field's type on it, added where the object has none).
	public static T Add<T>(GameObject root) where T : Component
	{
		T component = root.AddComponent<T>();
		Wire(component, root);
		return component;
	}

	public static void Wire(Component component, GameObject root)
	{
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (!typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) || field.GetValue(component) as UnityEngine.Object != null)
				continue;
			Transform found = FindDeep(root.transform, field.Name);
			if (found == null)
				continue;
			if (field.FieldType == typeof(GameObject))
				field.SetValue(component, found.gameObject);
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
				field.SetValue(component, found.GetComponent(field.FieldType) ?? found.gameObject.AddComponent(field.FieldType));
		}
	}

	public static Transform FindDeep(Transform root, string name)
	{
		foreach (Transform child in root)
		{
			if (child.name == name)
				return child;
			Transform found = FindDeep(child, name);
			if (found != null)
				return found;
		}
		return null;
	}

	public static string TextOf(GameObject root, string path) => root.transform.Find(path).GetComponent<Text>().text;

	static Type FindType(string name)
	{
		foreach (Assembly assembly in new[] { typeof(GameObject).Assembly, typeof(Host).Assembly })
		{
			Type type = assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
			if (type != null)
				return type;
		}
		throw new ArgumentException("no component type " + name);
	}
}
