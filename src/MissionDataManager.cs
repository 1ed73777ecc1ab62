/*
 * Holds the mission list, a completion bitmap saved as "mapsetMission", the ascending list of
 * unfinished mission ids built from it, and a pool of up to five current missions saved as
 * "MissionPool". InitMissionData must run first, and in its own order: the bitmap is sized to the
 * mission count, the unfinished list is built from the bitmap, and only then is the pool read or,
 * if empty, generated from that list. Finishing a mission sets its bit and drops it from the
 * unfinished list; the pool is changed separately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionDataManager
{
	static List<GameLevData> missionDatas = new List<GameLevData> ();
	public static bool isMissionDataLoaded = false;
	public static int curIndex = 0;

	static List<int> uncompeleteMissions = new List<int> ();
	static List<int> curMissions = new List<int> ();
	static int[] mapsetMission;
	public static int skipMissionCount = 0;

	public static void InitMissionData ()
	{
		missionDatas = JsonUtil.parseMissionDatas ("Conf/MissionsData", "missionData");
		BitMapManager.LoadLoacalBitmap (missionDatas.Count, out mapsetMission, "mapsetMission");
		ResetUncompeleteMissions ();
		ReadLocalMissionsPool ();
		skipMissionCount = PlayerPrefs.GetInt ("skipMissionCount", 0);
	}

	public static void LoadLoacalMapsetMission ()
	{
		int i32 = 32;
		// One int holds 32 flags, so 40 missions need 40/32+1 = 2 ints. Stored values are ORed in
		// so that saved flags survive.
		int count = missionDatas.Count / i32 + 1;
		mapsetMission = new int[count];
		//init the mapsetMission.
		for (int i = 0; i < count; i++) {
			mapsetMission [i] = 0;
		}
		//get the int array[] from local.
		int[] localMapsetMission = PlayerPrefsX.GetIntArray ("mapsetMission");
		//or
		for (int j = 0; j < localMapsetMission.Length; j++) {
			mapsetMission [j] = mapsetMission [j] | localMapsetMission [j];
		}
		PlayerPrefsX.SetIntArray ("mapsetMission", mapsetMission);
	}

	public static int[] GetBitMaps ()
	{
		return mapsetMission;
	}

	public static void SaveLoacalMapsetMission ()
	{
		PlayerPrefsX.SetIntArray ("mapsetMission", mapsetMission);
	}


	public static bool GetBitmapMission (int id)
	{
		int i32 = 32;
		// Id 37 lands in int 1 at bit 5, tested with mask 32.
		int index = id / i32;
		//检查任务在数组中哪个位置
		int digit = id % i32;
		//检查任务在某个数据中哪个数
		int flag = 0;
		flag = 1 << digit;
		return Convert.ToBoolean (mapsetMission [index] & flag);
	}

	public static void SetBitmapMission (int id, bool isFinish)
	{
		int i32 = 32;
		int index = id / i32;
		//检查任务在数组中哪个位置
		int digit = id % i32;
		//检查任务在某个数据中哪个数
		int flag = 0;
		flag = 1 << digit;
		//给这个数得某一位设置标识位
		if (isFinish) {
			mapsetMission [index] = mapsetMission [index] | flag;

		} else {
			// Clearing ANDs with the inverted mask so the other bits stay unchanged; every change
			// is written back to PlayerPrefs.
			mapsetMission [index] = mapsetMission [index] & (~flag);

		}
		PlayerPrefsX.SetIntArray ("mapsetMission", mapsetMission);

	}

	public static int GetMissionCount ()
	{
		return missionDatas.Count;
	}

	public static GameLevData GetMissionData (int id)
	{
		if (missionDatas.Count == 0 || id >= missionDatas.Count)
			return null;
		return missionDatas [id];
	}

	public static int GetUncompleteMissionCount ()
	{
		return uncompeleteMissions.Count;
	}

	public static void ResetUncompeleteMissions ()
	{
		uncompeleteMissions.Clear ();
		for (int i = 0; i < missionDatas.Count; i++) {
			bool isFinish = BitMapManager.GetBitmap (mapsetMission, i);
			if (!isFinish)
				uncompeleteMissions.Add (i);
		}
	}

	public static void CheckMissionFinish (int id)
	{
		// The id is dropped only once its bit is set.
		bool isFinish = BitMapManager.GetBitmap (mapsetMission, id);
		if (isFinish) {
			int index = uncompeleteMissions.IndexOf (id);
			if (index != -1)
				uncompeleteMissions.RemoveAt (index);
		}
	}

	public static void FinishOneMission (int id)
	{
		BitMapManager.SetBitmap (mapsetMission, id, true, "mapsetMission");
		int index = uncompeleteMissions.IndexOf (id);
		if (index != -1)
			uncompeleteMissions.RemoveAt (index);
	}

	public static bool CanReflushMission ()
	{
		// A refresh is refused when fewer than prepMissionCount missions are done or five or fewer
		// remain. With 100 missions and prepMissionCount 10, 95 unfinished refuses, 50 allows and
		// 5 refuses.
		if (uncompeleteMissions.Count > missionDatas.Count - GameConfig.prepMissionCount)
			return false;
		if (uncompeleteMissions.Count <= 5)
			return false;
		return true;
	}

	/// <summary>
	/// Generates the bitch mission.
	/// </summary>
	/// <returns>The bitch mission.</returns>
	/// fill in the mission pool .return the bitch misssions conunts.
	public static int GenerateBitchMission ()
	{
		curMissions.Clear ();
		int missionCount = 5;
		// Five or fewer unfinished ids all go into the pool and their count is returned; every
		// other branch returns 5.
		if (uncompeleteMissions.Count <= missionCount) {
			for (int i = 0; i < uncompeleteMissions.Count; i++) {
				curMissions.Add (uncompeleteMissions [i]);
			}
			PlayerPrefsX.SetIntList ("MissionPool", curMissions);
			return uncompeleteMissions.Count;
		} else {
			// Early on, the pool is the five lowest unfinished ids, since the unfinished list
			// stays in ascending order.
			if (uncompeleteMissions.Count > missionDatas.Count - GameConfig.prepMissionCount) {
				for (int i = 0; i < missionCount; i++) {
					curMissions.Add (uncompeleteMissions [i]);
				}
			} else if (uncompeleteMissions.Count > missionDatas.Count - GameConfig.prepMissionCount * 2) {
				int leftOutCount = 50;
				for (int i = 0; i < missionCount; i++) {
					int randIndex = -1;
					int curID = -1;
					do {
						// Draws only from the first Count - 50 unfinished ids, leaving out the 50
						// highest; the loop retries until it finds an id not already in the pool.
						randIndex = UnityEngine.Random.Range (0, uncompeleteMissions.Count - leftOutCount);
						curID = uncompeleteMissions [randIndex];
					} while (curMissions.IndexOf (curID) >= 0);
					curMissions.Add (curID);
				}
			} else {
				for (int i = 0; i < missionCount; i++) {
					int randIndex = -1;
					int curID = -1;
					do {
						randIndex = UnityEngine.Random.Range (0, uncompeleteMissions.Count);
						curID = uncompeleteMissions [randIndex];
					} while (curMissions.IndexOf (curID) >= 0);
					curMissions.Add (curID);
				}
			}
		}    
		PlayerPrefsX.SetIntList ("MissionPool", curMissions);
		return missionCount;
	}

	public static void RemoveMissionAfterAward (int index)
	{
		// Takes a position in the pool, not a mission id.
		curMissions.RemoveAt (index);
		PlayerPrefsX.SetIntList ("MissionPool", curMissions);
	}

	public static List<int> GetCurMissionsPool ()
	{
		return curMissions;
	}

	static void ReadLocalMissionsPool ()
	{
		curMissions = PlayerPrefsX.GetIntList ("MissionPool");
		if (curMissions.Count == 0)
			GenerateBitchMission ();
	}

	static void ReadLocalMissionsAwards ()
	{
		if (curMissions.Count == 0)
			GenerateBitchMission ();
	}

	public static int GetCurMissionDataId ()
	{
		// curIndex is a position in the pool, so the pool must be filled before this is read.
		return curMissions [curIndex];
	}

	public static GameLevData GetCurMissionData (int index)
	{
		return missionDatas [curMissions [index]];
	}

	public static GameLevData GetCurMissionLevData ()
	{
		return missionDatas [GetCurMissionDataId ()];
	}

	/// <summary>
	/// Skips a mission.
	/// </summary>
	public static void SkipAMission ()
	{
		skipMissionCount++;
		PlayerPrefs.SetInt ("skipMissionCount", skipMissionCount);
		PlayerPrefs.Save ();
	}
}
