/*
 * Keeps the rush mode's state in static fields: the level list, the current level, both scores,
 * elapsed time, the result and the win and loss streaks. RushControl calls InitRushData at match
 * start, RecordScore after each hit and GetCurRushData for level settings. The level list is
 * filled once by LoadRushData, and PlayerPrefs stores the last level played and the streak counts.
 * CalAiOneShootResult picks the AI's ring from rushAiMatchDatas by first choosing between normal
 * and poor play.
 */
using UnityEngine;
using System.Collections.Generic;

public class RushDataManager {
    public static bool isRushDataLoaded = false;
    /// <summary>
    /// Indexed from 1 by level: level n is at index n - 1.
    /// </summary>
    private static List<RushData> rushDatas = new List<RushData>();
    public static int curLevel = 1;
	public static int arrowCount = 0;
	public static int selfScore = 0;
	public static int otherScore = 0;
	public static GameResult gameResult = GameResult.fail;
	public static float rushLastTime = 0.0f;
	public static int lastGameLev = 1;

	/// <summary>
	/// 1-based index into rushAiMatchDatas, used by the AI methods below.
	/// </summary>
	private static int  curAiLev;

	private static List<GameAiMatch> rushAiMatchDatas = new List<GameAiMatch> ();
	public static int continuityRushWin = 0;
	public static int continuityRushLose = 0;
	/// <summary>
	/// Below 2 gives 0, above 7 gives 500, and otherwise 50 per count beyond the first: a count of
	/// 3 gives 100.
	/// </summary>
	private static int GetContunuityAward(int count)
	{
		if(count < 2)
		{
			return 0;
		}
		if(count > 7)
		{
			return 500;
		}
		return ((count - 1) * 50);
	}

    /// <summary>
    /// Loads the local data.
    /// </summary>
	public static void LoadLocalData()
	{
		lastGameLev = PlayerPrefs.GetInt ("LastRushGameLev",1);
	}



	/// <summary>
	/// A win adds to the win streak and clears the loss streak, and a loss does the reverse; both
	/// counts are written to PlayerPrefs.
	/// </summary>
	public static void AddContinuityRushCount(bool isWin)
	{
		if (isWin) {
			++continuityRushWin;
			continuityRushLose = 0;
		} else {
			++continuityRushLose;
			continuityRushWin = 0;
		}
        PlayerPrefs.SetInt("continuityRushWin", continuityRushWin);
        PlayerPrefs.SetInt("continuityRushLose", continuityRushLose);
	}




    /// <summary>
    /// Overwrites the result, both IDs and display names, and the scores with fixed values: win
    /// gives 50 to 45, fail 45 to 50, anything else 50 to 50.
    /// </summary>
    public static void TestRoundData(GameResult result)
	{
		gameResult = result;

		GameDataManager.userId = 123;
		GameDataManager.showUserId = "palyer123";

		GameDataManager.otherId = 456;
		GameDataManager.otherShowUserId = "player456";

		if (result == GameResult.win) {
			selfScore = 50;
			otherScore = 45;
		} else if (result == GameResult.fail) {
			selfScore = 45;
			otherScore = 50;
		}else{
			selfScore = 50;
			otherScore = 50;
		}

	}

	/// <summary>
	/// Clears the scores, elapsed time and result at match start; the loaded level data is left
	/// unchanged.
	/// </summary>
	public static void InitRushData() 
	{
		gameResult = GameResult.fail;
		selfScore = 0;
		otherScore = 0;
		rushLastTime = 0.0f;
	}

	/// <summary>
	/// Runs the parse only once; later calls do nothing until isRushDataLoaded is cleared.
	/// </summary>
	public static void LoadRushData()
	{
		if (isRushDataLoaded == false)
		{
			rushDatas = JsonUtil.parseRushSoloDatas() ;
            RushDentargMatch.GetInstance().InitData();
			isRushDataLoaded = true;		
		}
	}

	public static int GetRushDataCount()
	{
		return rushDatas.Count;
	}

	/// <summary>
	/// Returns null when nothing is loaded; callers in RushControl use the result without a null
	/// check.
	/// </summary>
	public static RushData GetCurRushData()
	{
		if (rushDatas.Count <= 0)
		{
			return null;
		}
		return rushDatas [curLevel - 1];
	}
    /// <summary>
    /// id is 1-based; an id above the loaded count returns null.
    /// </summary>
    public static RushData GetRushData(int id)
    {
        if (rushDatas.Count <= 0 || id > rushDatas.Count)
        {
            return null;
        }
        return rushDatas[id - 1];
    }


    public static void RecordScore(bool isSelf,int score)
	{
		if (isSelf) {
			selfScore += score;
		} else {
			otherScore += score;
		}

	}


	public static int GetScore(bool isSlef)
	{
		if (isSlef)
		{
			return selfScore;
		}
		else
		{
			return otherScore;
		}
	}

	
    public static GameResult CalRushResult()
	{
		if (selfScore > otherScore)
		{
			return GameResult.win;
		}
		else if (selfScore < otherScore)
		{
			return GameResult.fail;
		}
		else
		{
			return GameResult.draw;
		}
	}


	public static List<RushData> GetRushDatas()
	{
		return rushDatas;
	}

	/// <summary>
	/// Returns an integer ring score, from normal play or poor play.
	/// </summary>
	public static int CalAiOneShootResult()
	{
		if (IsNormPlay ()) {
			return CalNormPalyResult ();
		} else {
			return CalFaultPalyResult ();
		}
	}

	private static bool IsNormPlay()
	{
		GameAiMatch matchData = rushAiMatchDatas [curAiLev - 1];
		// A normPlayProb of 0.05 gives 5, which is raised to the 9 floor; Random.Range(0, 100)
		// gives 0 to 99, so normal play then comes up 9 times in 100.
		int normProb = (int)(matchData.normPlayProb * 100);
		//正常发挥的概率至少为百分之9
		if (normProb < 9) {
			normProb = 9;
		}
		int rando = Random.Range (0, 100);
		if (rando < normProb) {
			return true;
		} else {
			return false;
		}
	}

	private static int CalNormPalyResult()
	{
		RushData curRushData = GetCurRushData ();
		GameAiMatch matchData = rushAiMatchDatas [curAiLev - 1];
		//至少是正常的比赛
		float diffcult = curRushData.diffcult;
		if (diffcult < 1.0f) {
			diffcult = 1.0f;
		}

		int minScore = (int)(matchData.minScore);
		int maxScore = (int)(matchData.maxScore);

		float weightMin = 3.0f;
		float weightMax = 1.0f;
		// Harder levels lower both bounds unless resistance offsets it: minScore 8, maxScore 10,
		// resistance 0.5 and difficulty 3 give a minimum of 8 - 3 = 5 and a maximum of 10 - 1 = 9.
		minScore -= Mathf.FloorToInt((1 - matchData.diffcultResistance) * weightMin * (diffcult - 1));
		minScore = minScore >1 ? minScore :1;
		maxScore = maxScore - Mathf.FloorToInt((1 - matchData.diffcultResistance) * weightMax * (diffcult - 1));
		maxScore = maxScore >= minScore ? maxScore : minScore;

		// The integer Random.Range excludes its upper bound, so the + 1 makes maxScore reachable.
		return Random.Range(minScore, maxScore + 1);
	}

	private static int CalFaultPalyResult()
	{
		GameAiMatch matchData = rushAiMatchDatas [curAiLev - 1];
		int minScore = (int)(matchData.minScore);
		if (minScore < 1) 
		{
			minScore = 1;
		}
		// Poor play scores from 1 up to minScore, inclusive; a minScore of 5 gives 1 to 5.
		return Random.Range (1, minScore + 1 );
		
	}

	/// <summary>
	/// The float Random.Range includes both ends of the interval.
	/// </summary>
	public static float CalAiShootInterval()
	{
		float minInterval = rushAiMatchDatas [curAiLev - 1].minShootInterval;
		float maxInverval = rushAiMatchDatas [curAiLev - 1].maxShootInterval;
		return Random.Range (minInterval, maxInverval );
	}

    /// <summary>
    /// Sets the player to shoot first in the current level's data, which fixes the shooter slots
    /// used by RushControl.
    /// </summary>
    public static void GeneneralPlayOrder()
    {
        RushDataManager.GetCurRushData().self = 1;
    }

	/// <summary>
	/// Saves the current level at once, so it is restored by LoadLocalData.
	/// </summary>
	public static void SetLastGameLev()
	{
		lastGameLev = curLevel;
		PlayerPrefs.SetInt ("LastRushGameLev", curLevel);
		PlayerPrefs.Save ();
	}
		
}
