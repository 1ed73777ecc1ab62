/*
 * Drives the loading screen. It starts an asynchronous load of the next scene right away but holds
 * activation until GameDataManager.isGameDataPrepare is true. On first launch or after a reset,
 * LoadingData initializes the SDK and every data manager across several frames and raises that
 * flag at the end. Otherwise Start raises it at once. Meanwhile Update spins three images and
 * shows a percentage that stops at 80% until CheckLoadFinish reports ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour
{
	public GameObject txtLoding;
	public GameObject imgLoding2;
	public GameObject imgLoding3;
	public GameObject imgLoding4;
	private AsyncOperation async;
	float startTime = 0;
	public float loadingTime = 1;
	void Awake()
	{
		SetScreenResolution();
	}

	void Start()
	{
		string gameSenceName = string.Empty;
		bool needPushUI = false;
		// Full initialization runs when the game was never initialized or a reload is pending. A
		// player who has not passed the course (isPassCourse is 0) goes to the course scene.
		// Others go to the main menu, which is loaded through the UI stack.
		if (!GameDataManager.isGameInit || !GameDataManager.isReloadOver)
		{
			StartCoroutine(LoadingData());
			if (GameDataManager.isPassCourse == 0)
			{
				GameDataManager.gameMode = GameMode.course;
				gameSenceName = SceneOperator.GetGameSceneName();
				
			}
			else
			{
				gameSenceName = "cvsMainMenu";
				needPushUI = true;
			}
		}
		else
		{
			// Data is already in memory, so scene activation can proceed immediately.
			GameDataManager.isGameDataPrepare = true;
			gameSenceName = SceneOperator.GetGameSceneName();
		}
		StartCoroutine(GoToSenceSync(gameSenceName, needPushUI));
		startTime = Time.time;
	}

	IEnumerator LoadingData()
	{
		if (!GameDataManager.isReloadOver)
		{
			GameDataManager.ResetGameData();
		}
		// ToBinary gives a 64-bit value, and the cast keeps its low 32 bits as the seed.
		Random.seed = (int)System.DateTime.Now.ToUniversalTime().ToBinary();
		InitSDK();
		GameDataManager.Init();
		CDManager.InitCD();
		MusicManager.InitSoundInfo();
		DescManager.Init();
		ChestDataManager.init();
		DailyDataManager.Init();
		AchievementDataManager.init();
		// Each yield return null moves the following work to the next frame, so the loading screen
		// keeps animating between steps.
		yield return null;
		SpriteFrameManager.PreLoadSpriteFrames();
		yield return null;
		GiftDataManager.LoadGiftData();
		SignInDataManager.LoadSignData();
		SignInDataManager.CheckSignRefresh();
		yield return null;
		GameDataManager.LoadTrainData();
		yield return null;
		MissionDataManager.InitMissionData();
		yield return null;
		RushDataManager.LoadLocalData();
		ClassicDataManager.LoadLocalData();
		yield return null;
		
		ClassicDataManager.InitClassicData();
		RushDataManager.LoadRushData();
		yield return null;
		EquipDataManager.LoadEquipConf();
		yield return null;
		
		GameCourseDataManager.InitGameCourseData();
		yield return null;
		RechargeDataManager.InitRechargeDataList(this);
		yield return null;
		// Waits for the recharge product list to leave the loading state before the ready flags
		// are raised.
		while (RechargeDataManager.loadPriductsStatus == LoadProductsStatus.loading)
		{
			yield return null;
		}
		GameSDKManager.s_instance.HideBanner();
		// Setting isGameDataPrepare here is what lets GoToSenceSync activate the waiting scene.
		GameDataManager.isGameInit = true;
		GameDataManager.isReloadOver = true;
		GameDataManager.isGameDataPrepare = true;
		Debug.Log("isGameInit end");
	}

	void InitSDK()
	{
		// The SDK is used only on Android with isTestInAndrior off.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (!GameConfig.isTestInAndrior)
			{
				GameConfig.isUseSDK = true;
			}
			else
			{
				GameConfig.isUseSDK = false;
			}
		}
		else
		{
			GameConfig.isUseSDK = false;
		}
		GameObject sdkObj = new GameObject("GameStaticController");
		sdkObj.AddComponent<GameSDKManager>();
		// The controller object is kept across scene loads, since this loading scene is left as
		// soon as data is ready.
		GameObject.DontDestroyOnLoad(sdkObj);
		
		if (GameConfig.isUseSDK)	
		{
			GameSDKManager.s_instance.ShowSplashInterstitial();
		}
	}

	bool CheckLoadFinish()
	{
		bool isDataPrepare = false;
		bool isLoadFinish = false;
		if (GameDataManager.isGameDataPrepare)
		{
			isDataPrepare = true;
		}
		else
		{
			isDataPrepare = false;
		}
		if (isDataPrepare)
		{
			// In challenge mode the percentage also waits for the AI opponent data.
			if (GameDataManager.gameMode == GameMode.challenge)
			{
				if (AIChallegeDataManager.isChallengeAIReady)
				{
					isLoadFinish = true;
				}
			}
			else
			{
				isLoadFinish = true;
			}
		}
		return isLoadFinish;
	}

	void Update()
	{
		float time = Time.time - startTime;
		imgLoding2.transform.RotateAround(this.transform.position, Vector3.forward * -1, 360f * Time.deltaTime);
		imgLoding3.transform.RotateAround(this.transform.position, Vector3.forward * 1, 360f * Time.deltaTime);
		imgLoding4.transform.RotateAround(this.transform.position, Vector3.forward * -1, 360f * Time.deltaTime);
		// Example with loadingTime 1: after 0.5 seconds the text reads 50%. Past 0.8 seconds it
		// holds at 80% until CheckLoadFinish is true, then jumps to 100%.
		float proces = time/loadingTime;
		if (proces>0.8f)
		{
			if (CheckLoadFinish())
			{
				proces =1;
			}
			else
			{
				proces = 0.8f;
			}
		}
		txtLoding.GetComponent<Text>().text = (int)(proces*100) + "%";
	}

	protected  IEnumerator GoToSenceSync(string senceNmae, bool isUi = false)
	{
		if (isUi)
		{
			async = UIBaseManager.PushCvsAndLoadSenceAsync(senceNmae,false);
		}
		else
		{
			async = SceneManager.LoadSceneAsync(senceNmae);
		}


		// Holding activation lets the scene load in the background without switching before data
		// is ready.
		async.allowSceneActivation = false;

		while (true)
		{
			// Once data is prepared, activation is allowed and the coroutine waits on the
			// operation itself.
			if (!async.isDone && GameDataManager.isGameDataPrepare)
			{
				async.allowSceneActivation = true;
				yield return async;
			}
			else
			{
				yield return null;
			}
		}
	}

	void SetScreenResolution_old()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			Screen.SetResolution(640,1136,false);
		}
		else
		{
			Vector2 visibleScreen = new Vector2(Screen.width / GameConfig.designResolution.x,Screen.height / GameConfig.designResolution.y);
			
			if (visibleScreen.x > 1.0f || visibleScreen.y > 1.0f)
			{
				Screen.SetResolution(640,1136,false);
			}
		}
	}

	void SetScreenResolution()
	{
		// Outside Android the window is set to a fixed 512 by 909, not full screen.
		if (Application.platform != RuntimePlatform.Android)
		{
			Screen.SetResolution(512,909,false);
		}
	}


	void SetScreenResolution1()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			Screen.SetResolution(640,1136,false);
		}
		else
		{
			float curScreenWidth = Screen.currentResolution.width;
			float curScreenHeight = Screen.currentResolution.height;
			float designScreenWidth = GameConfig.designResolution.x;
			float designScreenHeight = GameConfig.designResolution.y;
			float screenScaleX = curScreenWidth / designScreenWidth;
			float screenScaleY = curScreenHeight / designScreenHeight;
			float screenWhenW_H = curScreenWidth / curScreenHeight;
			float resolutionW = 0;
			float resolutionH = 0;
			if (curScreenWidth < designScreenWidth || curScreenHeight < designScreenHeight)
			{
				resolutionW = curScreenWidth;
				resolutionH = curScreenHeight;
			}
			else
			{
				if (screenScaleX < screenScaleY)
				{
					resolutionW = designScreenWidth;
					resolutionH = resolutionW / screenWhenW_H;
				}
				else
				{
					resolutionH = designScreenHeight;
					resolutionW = resolutionH * screenWhenW_H;
				}
			}
			Screen.SetResolution((int)resolutionW,(int)resolutionH,true);
		}
	}
	
	void AdjustScreenResolution()
	{
		{
			float defWidth = 480;
			float realWidth = Screen.currentResolution.width;
			float realHeight = Screen.currentResolution.height;
			float screenWhenW_H = realWidth / realHeight;
			float height = defWidth / screenWhenW_H;
			Screen.SetResolution((int)defWidth,(int)height,true);
		}
	}
}
