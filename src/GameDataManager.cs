using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's state: currencies, strength, exp and level, training progress, statistics and ids.
/// Init loads it from PlayerPrefs and every change is saved at once.
/// </summary>
public static class GameDataManager
{
	public static GameMode gameMode = GameMode.train;
	public static bool isGameInit = false;
	// Only the reload button (MenuUiManager.ClickBtnReload) clears this; a cleared flag makes the
	// next loading screen reset the saved data.
	public static bool isReloadOver = true;
	public static bool isGameDataPrepare = false;
	public static int isPassCourse = 0;

	// Screen size relative to GameConfig.designResolution
	public static Vector2 screenScale = Vector2.one;
	// The physics step at start-up; slow motion scales it and ShowResultProc restores it.
	public static float fixedDeltaTime = 0.02f;

	public static int gold;
	public static int diamond;
	public static int strenth;
	public static int ticket;
	public static int exp;
	public static int lev = 1;

	public static int userId;
	public static string showUserId = string.Empty;
	public static int otherId;
	public static string otherShowUserId = string.Empty;

	// Training levels are 1-based.
	public static int totalTrainLevel = 0;
	public static int curTrainLevel = 1;
	public static bool isNewTraining = false;
	public static bool isTrainNewPass = false;
	static int unlockTrainLev = 1;
	static List<GameLevData> trainLevDatas = new List<GameLevData>();

	public static int classicPlayCount;
	public static int classicWinCount;
	public static int classicWinGold;
	public static int rushPlayCount;
	public static int rushWinCount;
	public static int timeWinGold;
	public static int bestRushScore;
	public static int winSteakCount;
	static int maxWinSteak;

	// A new player starts with this much.
	const int initGold = 1000;
	const int initDiamond = 10;

	public static void Init()
	{
		screenScale = new Vector2(Screen.width / GameConfig.designResolution.x, Screen.height / GameConfig.designResolution.y);
		fixedDeltaTime = Time.fixedDeltaTime;

		gold = PlayerPrefs.GetInt("gold", initGold);
		diamond = PlayerPrefs.GetInt("diamond", initDiamond);
		strenth = PlayerPrefs.GetInt("strenth", GameConfig.maxStrenthRestroeThreshold);
		ticket = PlayerPrefs.GetInt("ticket", 0);
		exp = PlayerPrefs.GetInt("exp", GameConfig.isTestData ? GameConfig.testInitExp : 0);
		lev = CalLevByExp(exp);

		isPassCourse = PlayerPrefs.GetInt("isPassCourse", 0);
		unlockTrainLev = PlayerPrefs.GetInt("unlockTrainLev", 1);
		isNewTraining = PlayerPrefs.GetInt("isNewTraining", 0) == 1;

		classicPlayCount = GetStastic(GameStasticsType.classicRecord);
		classicWinCount = GetStastic(GameStasticsType.classicWin);
		classicWinGold = GetStastic(GameStasticsType.classicWinGold);
		rushPlayCount = GetStastic(GameStasticsType.rushRecord);
		rushWinCount = GetStastic(GameStasticsType.rushsWin);
		timeWinGold = GetStastic(GameStasticsType.timeWinGold);
		bestRushScore = GetStastic(GameStasticsType.rushBestScore);
		winSteakCount = GetStastic(GameStasticsType.winSteak);
		maxWinSteak = PlayerPrefs.GetInt("maxWinSteak", 0);

		// The id is drawn once and kept.
		userId = PlayerPrefs.GetInt("userId", 0);
		if (userId == 0)
		{
			userId = Random.Range(100000, 1000000);
			PlayerPrefs.SetInt("userId", userId);
			PlayerPrefs.Save();
		}
		showUserId = "player" + userId;
	}

	public static void LoadTrainData()
	{
		trainLevDatas = JsonUtil.parseMissionDatas("Conf/TrainLevData", "trainLevData");
		totalTrainLevel = trainLevDatas.Count;
	}

	/// <summary>
	/// Wipes every saved value, so the following Init and loads start as a new player; the next scene
	/// waits until they are prepared again.
	/// </summary>
	public static void ResetGameData()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		isGameDataPrepare = false;
	}

	/// <summary>
	/// The current mission in mission mode, otherwise the current training level.
	/// </summary>
	public static GameLevData GetGameLevData()
	{
		if (gameMode == GameMode.mission)
			return MissionDataManager.GetCurMissionLevData();
		return trainLevDatas[curTrainLevel - 1];
	}

	public static bool ChangeGold(int delta)
	{
		if (gold + delta < 0)
			return false;
		gold += delta;
		SaveInt("gold", gold);
		return true;
	}

	public static bool ChangeDiamond(int delta)
	{
		if (diamond + delta < 0)
			return false;
		diamond += delta;
		SaveInt("diamond", diamond);
		return true;
	}

	public static void ChangeStrenth(int delta)
	{
		strenth = Mathf.Clamp(strenth + delta, 0, GameConfig.maxStrenth);
		SaveInt("strenth", strenth);
	}

	public static void ChangeTicket(int delta)
	{
		ticket = Mathf.Max(ticket + delta, 0);
		SaveInt("ticket", ticket);
	}

	/// <summary>
	/// Adds exp and raises lev past every threshold reached. The first level-up and reaching a
	/// level that unlocks a pushed equipment are noticed as events.
	/// </summary>
	public static void ChangeExp(int delta)
	{
		exp = Mathf.Max(exp + delta, 0);
		SaveInt("exp", exp);
		int oldLev = lev;
		lev = CalLevByExp(exp);
		if (lev > oldLev)
		{
			if (oldLev == 1)
				GameEventManager.NoticeTriggerEvent(GameEventType.firstLevup, lev);
			if (EquipDataManager.GetEquipLevPushData(lev) != null)
				GameEventManager.NoticeTriggerEvent(GameEventType.levup, lev);
		}
	}

	/// <summary>
	/// Exp needed to go from level lev-1 to lev: baseExp for level 2, then increaseExp more per level.
	/// </summary>
	public static int GetLevNeedExp(int lev)
	{
		if (lev <= 1)
			return 0;
		return GameConfig.baseExp + GameConfig.increaseExp * (lev - 2);
	}

	// Exp gained within the current level.
	public static int GetCurLevGradeExp()
	{
		return exp - GetLevStartExp(lev);
	}

	// Progress towards the next level, 0..1.
	public static float CalPrecentGrade()
	{
		return (float)GetCurLevGradeExp() / GetLevNeedExp(lev + 1);
	}

	static int GetLevStartExp(int level)
	{
		int total = 0;
		for (int i = 2; i <= level; i++)
			total += GetLevNeedExp(i);
		return total;
	}

	static int CalLevByExp(int totalExp)
	{
		int level = 1;
		while (totalExp >= GetLevStartExp(level + 1))
			level++;
		return level;
	}

	// Highest playable training level: 1 at first, one more after each new level is passed.
	public static int GetUnlockTrainLev()
	{
		return unlockTrainLev;
	}

	public static void SetUnlockTrainLev(int lev)
	{
		unlockTrainLev = lev;
		SaveInt("unlockTrainLev", unlockTrainLev);
	}

	public static int GetTrainStar(int lev)
	{
		return PlayerPrefs.GetInt("trainStar" + lev, 0);
	}

	public static void SetTrainStar(int lev, int star)
	{
		SaveInt("trainStar" + lev, star);
	}

	// Keeps the best score of a training level.
	public static void SetTrainHisRcd(int lev, int score)
	{
		if (score > PlayerPrefs.GetInt("trainHisRcd" + lev, 0))
			SaveInt("trainHisRcd" + lev, score);
	}

	public static void SetNewTrainingFlag(bool flag)
	{
		isNewTraining = flag;
		SaveInt("isNewTraining", flag ? 1 : 0);
	}

	public static void FinishClassicGuid()
	{
		SaveInt("isClassicGuidFinish", 1);
	}

	public static void SetPassCourse()
	{
		isPassCourse = 1;
		SaveInt("isPassCourse", 1);
	}

	/// <summary>
	/// Stores one counter; winSteak also keeps the longest streak.
	/// </summary>
	public static void SetStaticData(GameStasticsType type, int value)
	{
		switch (type)
		{
		case GameStasticsType.classicRecord:
			classicPlayCount = value;
			break;
		case GameStasticsType.classicWin:
			classicWinCount = value;
			break;
		case GameStasticsType.classicWinGold:
			classicWinGold = value;
			break;
		case GameStasticsType.rushRecord:
			rushPlayCount = value;
			break;
		case GameStasticsType.rushsWin:
			rushWinCount = value;
			break;
		case GameStasticsType.timeWinGold:
			timeWinGold = value;
			break;
		case GameStasticsType.rushBestScore:
			bestRushScore = value;
			break;
		case GameStasticsType.winSteak:
			winSteakCount = value;
			if (value > maxWinSteak)
			{
				maxWinSteak = value;
				PlayerPrefs.SetInt("maxWinSteak", maxWinSteak);
			}
			break;
		}
		SaveInt("stastic" + (int)type, value);
	}

	public static string GetStasticString(GameStasticsType type)
	{
		switch (type)
		{
		case GameStasticsType.winTotalGold:
			return (classicWinGold + timeWinGold).ToString();
		case GameStasticsType.gamesWin:
			return (classicWinCount + rushWinCount).ToString();
		case GameStasticsType.winSteak:
			return maxWinSteak.ToString();
		case GameStasticsType.winPercent:
			int plays = classicPlayCount + rushPlayCount;
			if (plays == 0)
				return "0%";
			return Mathf.RoundToInt((classicWinCount + rushWinCount) * 100f / plays) + "%";
		case GameStasticsType.trainRecord:
			return (unlockTrainLev - 1) + "/" + totalTrainLevel;
		case GameStasticsType.missionRecord:
			int missionCount = MissionDataManager.GetMissionCount();
			return (missionCount - MissionDataManager.GetUncompleteMissionCount()) + "/" + missionCount;
		default:
			// the counters as SetStaticData saved them
			return GetStastic(type).ToString();
		}
	}

	/// <summary>
	/// Picks the opponent shown in a match: another random id.
	/// </summary>
	public static void GeneralOtherId()
	{
		do
		{
			otherId = Random.Range(100000, 1000000);
		} while (otherId == userId);
		otherShowUserId = "player" + otherId;
	}

	static int GetStastic(GameStasticsType type)
	{
		return PlayerPrefs.GetInt("stastic" + (int)type, 0);
	}

	static void SaveInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
