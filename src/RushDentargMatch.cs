using UnityEngine;

/// <summary>
/// The rush match's AI opponent: the classic AI's record keeping with the rush levels and
/// Conf/RushAiData, whose rows also give the time between the AI's shots.
/// </summary>
public class RushDentargMatch : ClassicDentargMatch
{
	static RushDentargMatch instance;

	public static new RushDentargMatch GetInstance()
	{
		if (instance == null)
		{
			instance = new RushDentargMatch();
		}
		return instance;
	}

	RushDentargMatch() : base("Conf/RushAiData", "rushAi_")
	{
	}

	protected override int GetGameLev()
	{
		return RushDataManager.curLevel;
	}

	/// <summary>
	/// Seconds until the AI's next shot, within its row's interval.
	/// </summary>
	public float CalAiShootInterval()
	{
		GameAiMatch match = aiMatchDatas[curGameLev - 1].matchData[curAiLev - 1];
		return Random.Range(match.minShootInterval, match.maxShootInterval);
	}

	/// <summary>
	/// A rush match is a race: the player's evaluation is the total over all arrows.
	/// </summary>
	protected override int GetMatchEvaluate()
	{
		int sum = 0;
		foreach (int e in evaluateRecord)
		{
			sum += e;
		}
		return sum;
	}
}
