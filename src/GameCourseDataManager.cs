using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// One lesson of the tutorial: its teaching steps in order, each with the prompt shown for it.
/// </summary>
public class CourseData
{
	public CourseIndex index;
	public List<CourseSteps> steps = new List<CourseSteps>();
	public List<string> prompts = new List<string>();
}

/// <summary>
/// The tutorial's lessons (shooting, wind, moving target), from Conf/CourseData.
/// </summary>
public static class GameCourseDataManager
{
	public static List<CourseData> courseDatas = new List<CourseData>();

	public static void InitGameCourseData()
	{
		courseDatas = new List<CourseData>();
		foreach (JSONNode n in JsonUtil.LoadJson("Conf/CourseData")["courseData"].AsArray)
		{
			CourseData data = new CourseData();
			data.index = (CourseIndex)n["index"].AsInt;
			data.steps = JsonUtil.ParseIntList(n["steps"]).ConvertAll(s => (CourseSteps)s);
			foreach (JSONNode p in n["prompts"].AsArray)
				data.prompts.Add(p.Value);
			courseDatas.Add(data);
		}
	}

	public static CourseData GetCourseData(CourseIndex index)
	{
		return courseDatas.Find(c => c.index == index);
	}

	/// <summary>
	/// The prompt of a teaching step, or an empty string for a step that has none (the waiting steps).
	/// </summary>
	public static string GetStepPrompt(CourseSteps step)
	{
		foreach (CourseData data in courseDatas)
		{
			int i = data.steps.IndexOf(step);
			if (i >= 0 && i < data.prompts.Count)
				return data.prompts[i];
		}
		return string.Empty;
	}
}
