/*
 * On scene start, loads training data and then initializes mission data through their static
 * managers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InitGameData : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		InitData ();
	}

	void InitData()
	{
		GameDataManager.LoadTrainData();
		MissionDataManager.InitMissionData();
	}
 
}
