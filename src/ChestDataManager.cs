using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// The reward chests shown in the training select screen, from Conf/ChestData.
/// </summary>
public static class ChestDataManager
{
	static List<ChestData> chestDatas = new List<ChestData>();

	public static void init()
	{
		chestDatas = new List<ChestData>();
		foreach (JSONNode n in JsonUtil.LoadJson("Conf/ChestData")["chestData"].AsArray)
		{
			ChestData data = new ChestData();
			data.id = n["id"].AsInt;
			data.awtype = JsonUtil.ParseAwardTypes(n["awtype"]);
			data.award = JsonUtil.ParseIntList(n["award"]);
			chestDatas.Add(data);
		}
	}

	/// <summary>
	/// The chest with this id, or null if the table has none.
	/// </summary>
	public static ChestData GetChest(int chestId)
	{
		return chestDatas.Find(c => c.id == chestId);
	}
}
