using UnityEngine;

/// <summary>
/// State of a timed challenge: rounds shot against one target each, arrows carried between rounds
/// (5 to start, +1 for a 9 or 10, +2 for a perfect), the player's rings, reward and best record.
/// </summary>
public static class ChallengeDataManager
{
	const int roundCount = 6;
	// Most arrows a round allows.
	const int roundMaxArrows = 10;

	public static int curIndex;
	public static int curRings;
	public static int surplusArrowCount;
	public static int rank;
	public static int fullArrowCounts;
	public static int fullRings;
	static int bestRings;

	public static void InitChallengeData()
	{
		curIndex = 0;
		curRings = 0;
		surplusArrowCount = GameConfig.challengeArrowCount;
		rank = GameConfig.defaultRank;
		fullArrowCounts = roundCount * roundMaxArrows;
		fullRings = fullArrowCounts * 10;
		bestRings = PlayerPrefs.GetInt("challengeBestRings", 0);
	}

	public static int GetRoundDataCount()
	{
		return roundCount;
	}

	/// <summary>
	/// Gold for the highest challenge level whose ring total the player reached, 0 below level 1.
	/// </summary>
	public static int BalanceReward()
	{
		int reward = 0;
		for (int i = 0; i < GameConfig.challegeLevValue.Length; i++)
		{
			if (curRings >= GameConfig.challegeLevValue[i])
			{
				reward = GameConfig.challegeLevReward[i];
			}
		}
		return reward;
	}

	public static void CheckBreakRecord()
	{
		if (curRings > bestRings)
		{
			bestRings = curRings;
			PlayerPrefs.SetInt("challengeBestRings", bestRings);
			PlayerPrefs.Save();
		}
	}
}
