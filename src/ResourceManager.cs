using UnityEngine;

/// <summary>
/// Loads prefabs from Resources and instantiates them.
/// </summary>
public static class ResourceManager
{
	public static GameObject CreateGameObjFullPath(string path)
	{
		GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("ResourceManager: no prefab at " + path);
			return null;
		}
		return Object.Instantiate(prefab);
	}

	// Target prefabs (StandBridle, LineMoveBridle ...)
	public static GameObject CreateGameObj(string prefabName)
	{
		return CreateGameObjFullPath("prefeb/game/bridle/" + prefabName);
	}

	public static GameObject CreateUiObj(string name)
	{
		return CreateGameObjFullPath("prefeb/UI/" + name);
	}

	public static GameObject CreateEquip(string fileName)
	{
		return CreateGameObjFullPath("prefeb/game/equip/" + fileName);
	}

	// The bow or arrow prefab itself, instantiated later by ShooterManager.
	public static GameObject LoadEquipPrep(string fileName)
	{
		return Resources.Load("prefeb/game/equip/" + fileName, typeof(GameObject)) as GameObject;
	}
}
