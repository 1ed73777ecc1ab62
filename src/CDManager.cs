using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clock-based timers: strength restore, the video-for-gold cool-down, equipment trials, push
/// intervals and the simulated online counts. Start times are saved in PlayerPrefs as UTC ticks so
/// they last across starts.
/// </summary>
public static class CDManager
{
	const string strenthTimeKey = "strenthRestoreTime";
	const string advGoldTimeKey = "advGoldCDTime";
	const string equipTryTimeKey = "equipTryTime";
	const string pushEquipTimeKey = "pushEquipTime";

	static bool isAdvGoldInCD = false;
	static DateTime lastOnlineRefresh = DateTime.MinValue;
	static Dictionary<GameMode, List<int>> onlineCounts = new Dictionary<GameMode, List<int>>();

	public static void InitCD()
	{
		isAdvGoldInCD = PlayerPrefs.GetString(advGoldTimeKey, string.Empty) != string.Empty;
		CheckCDForAdvGold();
		CheckStrenthRestore();
	}

	//------------ strength
	/// <summary>
	/// Below maxStrenthRestroeThreshold one point comes back every strengthRestroreTime seconds, up
	/// to the threshold.
	/// </summary>
	public static void CheckStrenthRestore()
	{
		int threshold = GameConfig.maxStrenthRestroeThreshold;
		if (GameDataManager.strenth >= threshold)
			return;
		DateTime now = DateTime.UtcNow;
		DateTime last = GetTime(strenthTimeKey, DateTime.MinValue);
		if (last == DateTime.MinValue)
		{
			SetTime(strenthTimeKey, now);
			return;
		}
		int count = (int)((now - last).TotalSeconds / GameConfig.strengthRestroreTime);
		if (count <= 0)
			return;
		GameDataManager.ChangeStrenth(Mathf.Min(count, threshold - GameDataManager.strenth));
		SetTime(strenthTimeKey, last.AddSeconds(count * GameConfig.strengthRestroreTime));
	}

	// Seconds until the next point comes back; 0 when nothing is restoring.
	public static float CalStrenthRestoreSurplusTime()
	{
		CheckStrenthRestore();
		if (GameDataManager.strenth >= GameConfig.maxStrenthRestroeThreshold)
			return 0f;
		DateTime now = DateTime.UtcNow;
		float passed = (float)(now - GetTime(strenthTimeKey, now)).TotalSeconds;
		return Mathf.Max(0f, GameConfig.strengthRestroreTime - passed);
	}

	public static bool CastOneStrenth()
	{
		CheckStrenthRestore();
		if (GameDataManager.strenth <= 0)
			return false;
		// Falling below the threshold starts the restore clock.
		if (GameDataManager.strenth >= GameConfig.maxStrenthRestroeThreshold)
			SetTime(strenthTimeKey, DateTime.UtcNow);
		GameDataManager.ChangeStrenth(-1);
		return true;
	}

	//------------ video for gold
	public static void SetAdvGoldCD()
	{
		isAdvGoldInCD = true;
		SetTime(advGoldTimeKey, DateTime.UtcNow);
	}

	public static bool IsAdvGoldInCD()
	{
		return isAdvGoldInCD;
	}

	// Ends the cool-down once advCdTimeForGold has passed.
	public static void CheckCDForAdvGold()
	{
		if (isAdvGoldInCD && CalSurplusTimeForAdvTime() <= 0f)
		{
			isAdvGoldInCD = false;
			PlayerPrefs.SetString(advGoldTimeKey, string.Empty);
			PlayerPrefs.Save();
		}
	}

	public static float CalSurplusTimeForAdvTime()
	{
		if (!isAdvGoldInCD)
			return 0f;
		DateTime now = DateTime.UtcNow;
		float passed = (float)(now - GetTime(advGoldTimeKey, now)).TotalSeconds;
		return Mathf.Max(0f, GameConfig.advCdTimeForGold - passed);
	}

	//------------ equipment trial
	public static void BeginTryEquip(EquipType type)
	{
		SetTime(equipTryTimeKey + (int)type, DateTime.UtcNow);
		EquipDataManager.ChangeRecommandStatus(type, EquipRecomStatus.inUse);
	}

	// A trial of this type is running (its timer must be shown and watched).
	public static bool IsNeedRefreshEquipTryTime(EquipType type)
	{
		return EquipDataManager.GetRecommandStatus(type) == EquipRecomStatus.inUse;
	}

	public static bool IsEquipTryExpire(EquipType type)
	{
		return CalEquipTrySurplusTime(type) <= 0f;
	}

	public static float CalEquipTrySurplusTime(EquipType type)
	{
		DateTime now = DateTime.UtcNow;
		float passed = (float)(now - GetTime(equipTryTimeKey + (int)type, DateTime.MinValue)).TotalSeconds;
		return Mathf.Max(0f, GameConfig.equipTryTime - passed);
	}

	// A trial can be offered: there is a recommended item of this type not yet tried today.
	public static bool IsNeedPushTryEquip(EquipType type)
	{
		return EquipDataManager.GetRecommendEquip(type) != null
			&& EquipDataManager.GetRecommandStatus(type) == EquipRecomStatus.noUse;
	}

	// At most one push per pushBorderInterval.
	public static bool CanPushEquip()
	{
		DateTime now = DateTime.UtcNow;
		return (now - GetTime(pushEquipTimeKey, DateTime.MinValue)).TotalSeconds >= GameConfig.pushBorderInterval;
	}

	public static void RefreshPushEquipType()
	{
		SetTime(pushEquipTimeKey, DateTime.UtcNow);
	}

	//------------ online counts
	/// <summary>
	/// Draws new online counts for every classic and rush level once refreshOnlineTime has passed;
	/// true when it did.
	/// </summary>
	public static bool CheckRefreshOnlineCount()
	{
		DateTime now = DateTime.UtcNow;
		if ((now - lastOnlineRefresh).TotalSeconds < GameConfig.refreshOnlineTime)
			return false;
		lastOnlineRefresh = now;
		List<int> classic = new List<int>();
		foreach (ClassicSoloData data in ClassicDataManager.GetClassicSoloDatas())
			classic.Add(UnityEngine.Random.Range(data.minOnline, data.maxOnline + 1));
		onlineCounts[GameMode.classicsolo] = classic;
		List<int> rush = new List<int>();
		foreach (RushData data in RushDataManager.GetRushDatas())
			rush.Add(UnityEngine.Random.Range(data.minOnline, data.maxOnline + 1));
		onlineCounts[GameMode.rush] = rush;
		return true;
	}

	public static int GetOnlineCount(GameMode mode, int index)
	{
		List<int> counts;
		if (!onlineCounts.TryGetValue(mode, out counts) || index >= counts.Count)
			return 0;
		return counts[index];
	}

	public static int GetTotalOnlineCount(GameMode mode)
	{
		List<int> counts;
		if (!onlineCounts.TryGetValue(mode, out counts))
			return 0;
		int total = 0;
		foreach (int count in counts)
			total += count;
		return total;
	}

	//------------ helpers
	// True when the saved date (DateTime.Now.ToString()) is not today.
	public static bool IsDayRefresh(string date)
	{
		DateTime saved;
		if (!DateTime.TryParse(date, out saved))
			return true;
		return saved.Date != DateTime.Now.Date;
	}

	// Seconds as "mm:ss", or "hh:mm:ss" from one hour on.
	public static string TransToDataTime(float seconds)
	{
		int total = Mathf.CeilToInt(seconds);
		int hours = total / 3600;
		int minutes = total % 3600 / 60;
		int secs = total % 60;
		if (hours > 0)
			return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, secs);
		return string.Format("{0:00}:{1:00}", minutes, secs);
	}

	static DateTime GetTime(string key, DateTime defaultTime)
	{
		long ticks;
		if (long.TryParse(PlayerPrefs.GetString(key, string.Empty), out ticks))
			return new DateTime(ticks, DateTimeKind.Utc);
		return defaultTime;
	}

	static void SetTime(string key, DateTime time)
	{
		PlayerPrefs.SetString(key, time.Ticks.ToString());
		PlayerPrefs.Save();
	}
}
