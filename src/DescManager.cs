using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Description texts. A desc is either a key of Conf/DescData or a template itself; "{0}" and "{1}"
/// are replaced by the two numbers given.
/// </summary>
public static class DescManager
{
	static Dictionary<string, string> descDatas = new Dictionary<string, string>();

	public static void Init()
	{
		descDatas.Clear();
		foreach (JSONNode n in JsonUtil.LoadJson("Conf/DescData")["descData"].AsArray)
			descDatas[n["key"].Value] = n["desc"].Value;
	}

	public static string ParseDescString(string desc, int data1, int data2 = 0)
	{
		string template;
		if (!descDatas.TryGetValue(desc, out template))
			template = desc;
		return template.Replace("{0}", data1.ToString()).Replace("{1}", data2.ToString());
	}
}
