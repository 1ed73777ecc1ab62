// Stand-in for the analytics service's tracking helper: the service is not here, so each tracked
// event is written to the log.
using UnityEngine;

public static class UmengTrack
{
	public enum TRACK_ID
	{
		Level,
		gameScore,
		Bonus,
		BonusItem,
		BuyItem,
		Iap,
		Missions,
		MissionsRound,
		UseProp,
		tryEquip,
	}

	public enum LevelParam
	{
		Start = 1,
		Win = 2,
		Lose = 3,
	}

	public enum sourceType
	{
		offers = 1,
	}

	public static class MONEY_TYPE
	{
		public const string diamond = "diamond";
	}

	public static void Track(TRACK_ID id, int param, string s1, string s2 = "", float value1 = 0, float value2 = 0)
	{
		Debug.Log("track " + id + " " + param + " " + s1 + " " + s2 + " " + value1 + " " + value2);
	}
}
