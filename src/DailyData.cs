/*
 * One daily task loaded from Conf/DailyData; progress reaching passdata completes it.
 */
using System.Collections.Generic;

public class DailyData
{
	public TaskType task;
	public string desc;
	public int passdata;
	public int conddata;
	public List<AwardType> awtype;
	public List<int> award;
}
