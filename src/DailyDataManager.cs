using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The day's tasks (Conf/DailyData). Games feed each task's progress; a task whose progress reaches
/// its passdata is completed and can be received once. The completeDaily task counts the other tasks
/// received and is received last. Progress and status are kept in PlayerPrefs for the day and start
/// again on a new day.
/// </summary>
public static class DailyDataManager
{
	static List<DailyData> dailyDatas = new List<DailyData>();
	static List<int> progress = new List<int>();
	static List<int> status = new List<int>();
	// table indices of the tasks other than completeDaily, in the order shown
	static List<int> showOrder = new List<int>();
	static string dailyDate;

	/// <summary>
	/// Number of tasks, completeDaily included.
	/// </summary>
	public static int dailyCount = 0;
	/// <summary>
	/// Number of tasks completed or received, completeDaily included.
	/// </summary>
	public static int dailyCompleteCount = 0;

	static string Today()
	{
		return DateTime.Now.ToString("yyyy-MM-dd");
	}

	public static void Init()
	{
		dailyDatas = new List<DailyData>();
		foreach (JSONNode n in JsonUtil.LoadJson("Conf/DailyData")["dailyData"].AsArray)
		{
			DailyData data = new DailyData();
			data.task = (TaskType)n["task"].AsInt;
			data.desc = n["desc"].Value;
			data.passdata = n["passdata"].AsInt;
			data.conddata = n["conddata"].AsInt;
			data.awtype = JsonUtil.ParseAwardTypes(n["awtype"]);
			data.award = JsonUtil.ParseIntList(n["award"]);
			dailyDatas.Add(data);
		}
		dailyCount = dailyDatas.Count;
		dailyDate = PlayerPrefs.GetString("dailyDate", string.Empty);
		progress = PlayerPrefsX.GetIntList("dailyProgress");
		status = PlayerPrefsX.GetIntList("dailyStatus");
		if (dailyDate != Today() || progress.Count != dailyCount || status.Count != dailyCount)
		{
			ResetDaily();
		}
		ResetDailyShowOrder();
	}

	static void ResetDaily()
	{
		dailyDate = Today();
		progress = new List<int>();
		status = new List<int>();
		for (int i = 0; i < dailyCount; i++)
		{
			progress.Add(0);
			status.Add((int)TaskStatus.notComplete);
		}
		Save();
	}

	static void Save()
	{
		dailyCompleteCount = 0;
		for (int i = 0; i < dailyCount; i++)
		{
			if (status[i] != (int)TaskStatus.notComplete)
				dailyCompleteCount++;
		}
		PlayerPrefs.SetString("dailyDate", dailyDate);
		PlayerPrefsX.SetIntList("dailyProgress", progress);
		PlayerPrefsX.SetIntList("dailyStatus", status);
		PlayerPrefs.Save();
	}

	static int IndexOfType(TaskType type)
	{
		return dailyDatas.FindIndex(d => d.task == type);
	}

	static void AddProgress(int i, int count)
	{
		if (status[i] != (int)TaskStatus.notComplete)
			return;
		progress[i] = Mathf.Min(progress[i] + count, dailyDatas[i].passdata);
		if (progress[i] >= dailyDatas[i].passdata)
			status[i] = (int)TaskStatus.completed;
	}

	/// <summary>
	/// Orders the tasks for showing: those ready to receive first, then those not complete, the
	/// received ones last. Also starts the new day's tasks if the date changed.
	/// </summary>
	public static void ResetDailyShowOrder()
	{
		if (dailyDate != Today())
		{
			ResetDaily();
		}
		showOrder = new List<int>();
		TaskStatus[] order = { TaskStatus.completed, TaskStatus.notComplete, TaskStatus.received };
		foreach (TaskStatus s in order)
		{
			for (int i = 0; i < dailyCount; i++)
			{
				if (dailyDatas[i].task != TaskType.completeDaily && status[i] == (int)s)
					showOrder.Add(i);
			}
		}
	}

	public static void AddCompPercetCount(TaskType type, int count)
	{
		if (dailyDate != Today())
		{
			ResetDaily();
		}
		int i = IndexOfType(type);
		if (i < 0 || type == TaskType.completeDaily)
			return;
		AddProgress(i, count);
		Save();
	}

	public static int GetCompPercetCount(TaskType type)
	{
		int i = IndexOfType(type);
		return i < 0 ? 0 : progress[i];
	}

	public static bool CheckCompleteTask(TaskType type)
	{
		int i = IndexOfType(type);
		return i >= 0 && status[i] != (int)TaskStatus.notComplete;
	}

	public static DailyData GetDailyDataShow(int index)
	{
		return dailyDatas[showOrder[index]];
	}

	public static TaskStatus GetShowTaskStatus(int index)
	{
		return (TaskStatus)status[showOrder[index]];
	}

	public static DailyData GetDailyDataWithType(TaskType type)
	{
		int i = IndexOfType(type);
		return i < 0 ? null : dailyDatas[i];
	}

	/// <summary>
	/// Receives the shown task at index if it is completed; a task not complete or already received
	/// is left as it is. Each task received moves completeDaily on.
	/// </summary>
	public static void ReceiveTask(int index)
	{
		int i = showOrder[index];
		if (status[i] != (int)TaskStatus.completed)
			return;
		status[i] = (int)TaskStatus.received;
		int total = IndexOfType(TaskType.completeDaily);
		if (total >= 0)
			AddProgress(total, 1);
		Save();
	}

	/// <summary>
	/// Receives completeDaily once all the other tasks are received.
	/// </summary>
	public static void SetAllReceive()
	{
		int i = IndexOfType(TaskType.completeDaily);
		if (i < 0 || status[i] != (int)TaskStatus.completed)
			return;
		status[i] = (int)TaskStatus.received;
		Save();
	}

	public static int GetReceiveCount()
	{
		return status.FindAll(s => s == (int)TaskStatus.received).Count;
	}

	public static int GetCanReceiveCount()
	{
		return status.FindAll(s => s == (int)TaskStatus.completed).Count;
	}
}
