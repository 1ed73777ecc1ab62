using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Classic 1v1 levels (Conf/ClassicSoloData) and the state of the match being played: sets 1 to 3 of
/// three arrows each, then overtime (set 4) of one arrow each, repeated while drawn, where the arrow
/// closest to the centre wins.
/// </summary>
public static class ClassicDataManager
{
	public static bool isClassicDataLoaded = false;
	static List<ClassicSoloData> classicSoloDatas = new List<ClassicSoloData>();
	/// <summary>
	/// Level played, 1-based.
	/// </summary>
	public static int curLevel = 1;
	public static int lastGameLev = 1;
	/// <summary>
	/// Shooter whose turn it is (0 or 1). ClassicControl switches it before each turn, so a match
	/// starts at 1 and shooter 0 shoots first.
	/// </summary>
	public static int curPlayerIndex = 1;
	/// <summary>
	/// Set being played, 1-based; 4 is overtime.
	/// </summary>
	public static int gameRound = 1;
	/// <summary>
	/// Arrows each shooter has left in the set.
	/// </summary>
	public static int arrowCount = 0;
	public static GameResult gameResult = GameResult.fail;

	const int roundArrowCount = 3;
	const int overTimeArrowCount = 1;
	const int overTimeRound = 4;
	// distance of a shooter with no arrow on the target in this set
	const float noHitDist = 999f;
	static int selfScore;
	static int otherScore;
	static float selfDist;
	static float otherDist;

	public static void LoadLocalData()
	{
		lastGameLev = PlayerPrefs.GetInt("LastClassicGameLev", 1);
	}

	/// <summary>
	/// Parses the levels once per run, with the AI opponent's tables.
	/// </summary>
	public static void InitClassicData()
	{
		if (isClassicDataLoaded)
		{
			return;
		}
		classicSoloDatas = new List<ClassicSoloData>();
		foreach (JSONNode n in JsonUtil.LoadJson("Conf/ClassicSoloData")["classicData"].AsArray)
		{
			ClassicSoloData data = new ClassicSoloData();
			data.fee = n["fee"].AsInt;
			data.scene = n["scene"].AsInt;
			data.mapPath = n["mapPath"].Value;
			data.minOnline = n["minOnline"].AsInt;
			data.maxOnline = n["maxOnline"].AsInt;
			data.threshold = n["threshold"].AsInt;
			data.bridleMoveType = (MoveType)n["bridleMoveType"].AsInt;
			data.bridleMoveCycle = n["bridleMoveCycle"].AsFloat;
			data.self = n["self"].AsInt;
			data.partiOffset = JsonUtil.ParseVector3(n["partiOffset"]);
			data.umengID = n["umengID"].Value;
			data.roundDatas = new List<ClassicRoundData>();
			foreach (JSONNode r in n["roundDatas"].AsArray)
			{
				ClassicRoundData round = new ClassicRoundData();
				round.distBridle = r["distBridle"].AsFloat;
				data.roundDatas.Add(round);
			}
			classicSoloDatas.Add(data);
		}
		ClassicDentargMatch.GetInstance().InitData();
		isClassicDataLoaded = true;
	}

	public static List<ClassicSoloData> GetClassicSoloDatas()
	{
		return classicSoloDatas;
	}

	/// <summary>
	/// Level by 1-based index.
	/// </summary>
	public static ClassicSoloData GetClassicData(int index)
	{
		return classicSoloDatas[index - 1];
	}

	public static ClassicSoloData GetCurClassicData()
	{
		return classicSoloDatas[curLevel - 1];
	}

	public static void SetLastGameLev()
	{
		lastGameLev = curLevel;
		PlayerPrefs.SetInt("LastClassicGameLev", curLevel);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Draws who shoots first in the coming match: self 1 puts the player on shooter 0, who shoots
	/// first; self 2 lets the AI start.
	/// </summary>
	public static void GeneneralPlayOrder()
	{
		GetCurClassicData().self = Random.Range(1, 3);
	}

	public static void InitRoundData()
	{
		gameRound = 1;
		curPlayerIndex = 1;
		gameResult = GameResult.fail;
		ResetRoundScore();
	}

	/// <summary>
	/// Starts the next set; a drawn overtime is played again.
	/// </summary>
	public static void ResetRoundData()
	{
		if (gameRound < overTimeRound)
		{
			gameRound++;
		}
		ResetRoundScore();
	}

	static void ResetRoundScore()
	{
		arrowCount = gameRound < overTimeRound ? roundArrowCount : overTimeArrowCount;
		selfScore = 0;
		otherScore = 0;
		selfDist = noHitDist;
		otherDist = noHitDist;
	}

	public static ClassicRoundData GetCurRoundClassicData()
	{
		return GetCurClassicData().roundDatas[gameRound - 1];
	}

	public static void RecordScore(bool isSelf, int score)
	{
		if (isSelf)
			selfScore += score;
		else
			otherScore += score;
	}

	public static int GetScore(bool isSelf)
	{
		return isSelf ? selfScore : otherScore;
	}

	/// <summary>
	/// Keeps the shooter's arrow closest to the centre in this set.
	/// </summary>
	public static void SetExtalDist(bool isSelf, float dist)
	{
		if (isSelf)
			selfDist = Mathf.Min(selfDist, dist);
		else
			otherDist = Mathf.Min(otherDist, dist);
	}

	public static float GetExtalDist(bool isSelf)
	{
		return isSelf ? selfDist : otherDist;
	}

	/// <summary>
	/// The player's result in this set: by score in sets 1 to 3, by the closer arrow in overtime.
	/// </summary>
	public static GameResult CalRoundResult()
	{
		if (gameRound < overTimeRound)
		{
			if (selfScore > otherScore)
				return GameResult.win;
			if (selfScore < otherScore)
				return GameResult.fail;
			return GameResult.draw;
		}
		if (selfDist < otherDist)
			return GameResult.win;
		if (selfDist > otherDist)
			return GameResult.fail;
		return GameResult.draw;
	}
}
