using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The classic match's AI opponent. Its AI levels per game level come from Conf/ClassicAiData; the
/// player's record per game level (best and recent average evaluation, plays, wins, streak, last AI
/// level) is kept in PlayerPrefs and picks the AI level of the next match (GameDentargBase.ResetAiMatch).
/// </summary>
public class ClassicDentargMatch : GameDentargBase
{
	static ClassicDentargMatch instance;
	string tablePath;
	string saveKey;

	public static ClassicDentargMatch GetInstance()
	{
		if (instance == null)
		{
			instance = new ClassicDentargMatch("Conf/ClassicAiData", "classicAi_");
		}
		return instance;
	}

	protected ClassicDentargMatch(string tablePath, string saveKey)
	{
		this.tablePath = tablePath;
		this.saveKey = saveKey;
		evaluateRecord = new List<int>();
	}

	public override void InitData()
	{
		aiMatchDatas = new List<DentargAiData>();
		foreach (JSONNode n in JsonUtil.LoadJson(tablePath)["aiData"].AsArray)
		{
			DentargAiData data = new DentargAiData();
			data.id = n["id"].AsInt;
			data.matchData = new List<GameAiMatch>();
			foreach (JSONNode m in n["matchData"].AsArray)
			{
				GameAiMatch match = new GameAiMatch();
				match.id = m["id"].AsInt;
				match.minScore = m["minScore"].AsFloat;
				match.maxScore = m["maxScore"].AsFloat;
				match.minEvaluate = m["minEvaluate"].AsInt;
				match.reWinRate = m["reWinRate"].AsFloat;
				if (m.HasKey("minShootInterval"))
				{
					match.minShootInterval = m["minShootInterval"].AsFloat;
					match.maxShootInterval = m["maxShootInterval"].AsFloat;
				}
				data.matchData.Add(match);
			}
			aiMatchDatas.Add(data);
		}
		bestEvaluate = LoadRecord("bestEvaluate");
		avgEvaluate = LoadRecord("avgEvaluate");
		avgEvaluateCount = LoadRecord("avgEvaluateCount");
		lastLev = LoadRecord("lastLev");
		playCount = LoadRecord("playCount");
		winCount = LoadRecord("winCount");
		winStreak = LoadRecord("winStreak");
		winRate = new List<float>();
		for (int i = 0; i < aiMatchDatas.Count; i++)
		{
			winRate.Add(playCount[i] > 0 ? (float)winCount[i] / playCount[i] : 0f);
		}
	}

	List<int> LoadRecord(string name)
	{
		List<int> list = PlayerPrefsX.GetIntList(saveKey + name);
		while (list.Count < aiMatchDatas.Count)
		{
			list.Add(0);
		}
		return list;
	}

	void SaveRecord(string name, List<int> list)
	{
		PlayerPrefsX.SetIntList(saveKey + name, list);
	}

	protected virtual int GetGameLev()
	{
		return ClassicDataManager.curLevel;
	}

	/// <summary>
	/// Before a match: clears the match's evaluations and picks the AI level for the level played.
	/// </summary>
	public override void ResetAiData()
	{
		curGameLev = GetGameLev();
		evaluateRecord.Clear();
		arrowCount = 0;
		ResetAiMatch();
	}

	public void AddArrowCount()
	{
		arrowCount++;
	}

	/// <summary>
	/// Records one arrow of the player; a classic match has no player movement.
	/// </summary>
	public void RecordEvaluate(float score, float wind, float dist)
	{
		RecordEvaluate(score, wind, dist, 0);
	}

	/// <summary>
	/// The player's evaluation of the match: the mean per arrow shot (a timed-out arrow counts 0),
	/// times 10.
	/// </summary>
	protected virtual int GetMatchEvaluate()
	{
		if (arrowCount <= 0)
		{
			return 0;
		}
		int sum = 0;
		foreach (int e in evaluateRecord)
		{
			sum += e;
		}
		return sum * 10 / arrowCount;
	}

	/// <summary>
	/// After a match: records the evaluation (best, and the average over the last
	/// GameConfig.avgEvaluateTotal matches), the play, the win and the streak.
	/// </summary>
	public override void BalanceEvaluate(bool result)
	{
		int lev = curGameLev - 1;
		int evaluate = GetMatchEvaluate();
		if (evaluate > bestEvaluate[lev])
		{
			bestEvaluate[lev] = evaluate;
		}
		int count = Mathf.Min(avgEvaluateCount[lev], GameConfig.avgEvaluateTotal - 1);
		avgEvaluate[lev] = (avgEvaluate[lev] * count + evaluate) / (count + 1);
		avgEvaluateCount[lev] = count + 1;
		playCount[lev]++;
		if (result)
		{
			winCount[lev]++;
			winStreak[lev] = Mathf.Max(winStreak[lev], 0) + 1;
		}
		else
		{
			winStreak[lev] = Mathf.Min(winStreak[lev], 0) - 1;
		}
		winRate[lev] = (float)winCount[lev] / playCount[lev];
		SaveRecord("bestEvaluate", bestEvaluate);
		SaveRecord("avgEvaluate", avgEvaluate);
		SaveRecord("avgEvaluateCount", avgEvaluateCount);
		SaveRecord("playCount", playCount);
		SaveRecord("winCount", winCount);
		SaveRecord("winStreak", winStreak);
		PlayerPrefs.Save();
	}

	protected override void UpdateLastAiLev(int newLev, int id)
	{
		lastLev[id - 1] = newLev;
		SaveLastLevs();
	}

	protected override void SaveLastLevs()
	{
		SaveRecord("lastLev", lastLev);
		PlayerPrefs.Save();
	}
}
