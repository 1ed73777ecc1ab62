/*
 * Each public parse method loads one JSON table through LoadJson, walks the array stored under its
 * key and copies every element's fields into a new data object, returning the objects in table
 * order. Nested arrays become fresh lists filled by inner loops, and the helpers ParseIntList,
 * ParseAwardTypes and ParseVector3 turn shared field shapes into lists and vectors. Integers that
 * stand for enums are cast directly, and integer flags become booleans by comparing with 1. No
 * state is kept between calls, so every call parses the table again and returns new objects.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Reads the config tables (JSON TextAssets under Resources/Conf) into the data classes.
/// </summary>
public static class JsonUtil
{
	/// <summary>
	/// Loads the TextAsset at a path relative to a Resources folder, given without extension, and
	/// parses its whole text into a SimpleJSON node tree; when no asset is found it logs an error
	/// and returns null instead of throwing.
	/// </summary>
	public static JSONNode LoadJson(string resourcesPath)
	{
		TextAsset asset = Resources.Load(resourcesPath, typeof(TextAsset)) as TextAsset;
		if (asset == null)
		{
			Debug.LogError("JsonUtil: no table at " + resourcesPath);
			return null;
		}
		return JSON.Parse(asset.text);
	}

	/// <summary>
	/// Unlike the other parsers, the caller picks both the table path and the key of its array, so
	/// one routine serves any table with this mission layout.
	/// </summary>
	public static List<GameLevData> parseMissionDatas(string path, string key)
	{
		List<GameLevData> list = new List<GameLevData>();
		foreach (JSONNode n in LoadJson(path)[key].AsArray)
		{
			GameLevData data = new GameLevData();
			data.id = n["id"].AsInt;
			data.distBridle = n["distBridle"].AsFloat;
			data.bridleDistAdd = n["bridleDistAdd"].AsFloat;
			data.bridleCount = n["bridleCount"].AsInt;
			data.bridleDistLife = n["bridleDistLife"].AsInt;
			// The cast takes the stored integer as the MoveType value as is; C# accepts integers
			// that name no member of the enum.
			data.bridleMoveType = (MoveType)n["bridleMoveType"].AsInt;
			data.bridleMoveCycle = n["bridleMoveCycle"].AsFloat;
			data.scene = n["scene"].AsInt;
			data.reward = n["reward"].AsInt;
			data.awardType = n["awardType"].AsInt;
			// Only a stored 1 counts as true; 0, 2 or any other number gives false.
			data.isOverAdvance = n["isOverAdvance"].AsInt == 1;
			data.umengID = n["umengID"].Value;
			// A new list is made for each mission, so an empty gameTargetList array leaves that
			// mission with an empty list of its own.
			data.gameTargetList = new List<GameTargetData>();
			foreach (JSONNode t in n["gameTargetList"].AsArray)
			{
				GameTargetData target = new GameTargetData();
				target.type = (GameTargetType)t["type"].AsInt;
				target.passData = t["passData"].AsInt;
				target.condData = t["condData"].AsInt;
				target.isNecessary = t["isNecessary"].AsInt == 1;
				data.gameTargetList.Add(target);
			}
			list.Add(data);
		}
		return list;
	}

	public static List<RushData> parseRushSoloDatas()
	{
		List<RushData> list = new List<RushData>();
		foreach (JSONNode n in LoadJson("Conf/RushData")["rushData"].AsArray)
		{
			RushData data = new RushData();
			data.id = n["id"].AsInt;
			data.reward = n["reward"].AsInt;
			data.exp = n["exp"].AsInt;
			data.bridleCount = n["bridleCount"].AsInt;
			data.fee = n["fee"].AsInt;
			data.degreeOfDifficulty = n["degreeOfDifficulty"].AsFloat;
			data.scene = n["scene"].AsInt;
			data.mapPath = n["mapPath"].Value;
			data.minOnline = n["minOnline"].AsInt;
			data.maxOnline = n["maxOnline"].AsInt;
			data.distBridle = n["distBridle"].AsFloat;
			data.minWind = n["minWind"].AsFloat;
			data.maxWind = n["maxWind"].AsFloat;
			data.threshold = n["threshold"].AsInt;
			data.integration = n["integration"].AsInt;
			data.bridleMoveType = (MoveType)n["bridleMoveType"].AsInt;
			data.bridleMoveRange = n["bridleMoveRange"].AsFloat;
			data.bridleMoveCycle = n["bridleMoveCycle"].AsFloat;
			data.diffcult = n["diffcult"].AsFloat;
			data.self = n["self"].AsInt;
			// partiOffset is stored as an object with x, y and z fields and is read by
			// ParseVector3.
			data.partiOffset = ParseVector3(n["partiOffset"]);
			data.umengID = n["umengID"].Value;
			list.Add(data);
		}
		return list;
	}

	public static List<PropTypeData> parsePropTypeDatas()
	{
		List<PropTypeData> list = new List<PropTypeData>();
		foreach (JSONNode n in LoadJson("Conf/PropTypeData")["propTypeData"].AsArray)
		{
			PropTypeData data = new PropTypeData();
			data.name = n["name"].Value;
			data.levelDataList = new List<PropLevelData>();
			foreach (JSONNode l in n["levelDataList"].AsArray)
			{
				PropLevelData level = new PropLevelData();
				level.effectData = l["effectData"].AsFloat;
				level.effectData2 = l["effectData2"].AsFloat;
				data.levelDataList.Add(level);
			}
			list.Add(data);
		}
		return list;
	}

	public static EquipConfData parseEquipDatas()
	{
		JSONNode root = LoadJson("Conf/EquipData");
		EquipConfData conf = new EquipConfData();
		// This table's root is an object rather than an array: the starting equipment ids sit
		// beside the equipment list, and both are returned together in one EquipConfData.
		conf.newPlayerEquipId = ParseIntList(root["newPlayerEquipId"]);
		conf.equipDataList = new List<EquipData>();
		foreach (JSONNode n in root["equipDataList"].AsArray)
		{
			EquipData data = new EquipData();
			data.id = n["id"].AsInt;
			data.type = (EquipType)n["type"].AsInt;
			data.name = n["name"].Value;
			data.fileName = new List<string>();
			// fileName is an array of strings, kept in table order.
			foreach (JSONNode f in n["fileName"].AsArray)
				data.fileName.Add(f.Value);
			data.itemPath = n["itemPath"].Value;
			data.arrowOffset = ParseVector3(n["arrowOffset"]);
			data.armOffset = ParseVector3(n["armOffset"]);
			data.shopScale = n["shopScale"].AsFloat;
			data.currency = (CurrencyType)n["currency"].AsInt;
			data.price = n["price"].AsInt;
			data.unlock = n["unlock"].AsInt;
			data.levpush = n["levpush"].AsInt;
			data.isThreshold = n["isThreshold"].AsInt;
			data.umengID = n["umengID"].Value;
			data.levelDataList = new List<EquipPropLevel>();
			foreach (JSONNode l in n["levelDataList"].AsArray)
			{
				EquipPropLevel level = new EquipPropLevel();
				level.propType = l["propType"].AsInt;
				level.level = l["level"].AsInt;
				data.levelDataList.Add(level);
			}
			conf.equipDataList.Add(data);
		}
		return conf;
	}

	public static List<RechargeData> ParseRechargeDatas()
	{
		List<RechargeData> list = new List<RechargeData>();
		foreach (JSONNode n in LoadJson("Conf/RechargeData")["rechargeData"].AsArray)
		{
			RechargeData data = new RechargeData();
			data.id = n["id"].AsInt;
			data.type = (CurrencyType)n["type"].AsInt;
			// The real-money amount rmb is read as a number, while productid and price below are
			// kept as text.
			data.rmb = n["rmb"].AsFloat;
			data.coins = n["coins"].AsInt;
			data.orgcount = n["orgcount"].AsInt;
			data.desc = n["desc"].Value;
			data.bonus = n["bonus"].AsInt;
			data.coinPath = n["coinPath"].Value;
			data.productid = n["productid"].Value;
			data.price = n["price"].Value;
			data.giftId = n["giftId"].AsInt;
			list.Add(data);
		}
		return list;
	}

	public static List<StrengthData> ParseStrengthDatas()
	{
		List<StrengthData> list = new List<StrengthData>();
		foreach (JSONNode n in LoadJson("Conf/StrengthData")["strengthData"].AsArray)
		{
			StrengthData data = new StrengthData();
			data.id = n["id"].AsInt;
			data.price = n["price"].AsFloat;
			data.count = n["count"].AsInt;
			data.orgcount = n["orgcount"].AsInt;
			data.desc = n["desc"].Value;
			data.bonus = n["bonus"].AsInt;
			data.coinPath = n["coinPath"].Value;
			list.Add(data);
		}
		return list;
	}

	public static List<GiftData> ParseGiftDatas()
	{
		List<GiftData> list = new List<GiftData>();
		foreach (JSONNode n in LoadJson("Conf/GiftData")["giftData"].AsArray)
		{
			GiftData data = new GiftData();
			data.id = n["id"].AsInt;
			data.type = (GiftType)n["type"].AsInt;
			data.desc = n["desc"].Value;
			data.levDatas = new List<GiftLevData>();
			foreach (JSONNode l in n["levDatas"].AsArray)
			{
				GiftLevData lev = new GiftLevData();
				lev.min = l["min"].AsInt;
				lev.max = l["max"].AsInt;
				// awtype and award are read as two separate arrays, each in table order; entry i
				// of one lines up with entry i of the other only as far as the table writes them
				// that way.
				lev.awtype = ParseAwardTypes(l["awtype"]);
				lev.award = ParseIntList(l["award"]);
				data.levDatas.Add(lev);
			}
			list.Add(data);
		}
		return list;
	}

	public static List<RechargeGiftData> ParseRechargeGiftDatas()
	{
		List<RechargeGiftData> list = new List<RechargeGiftData>();
		foreach (JSONNode n in LoadJson("Conf/RechargeGiftData")["rechargeGiftData"].AsArray)
		{
			RechargeGiftData data = new RechargeGiftData();
			data.id = n["id"].AsInt;
			data.type = (GiftType)n["type"].AsInt;
			data.desc = n["desc"].Value;
			data.imgPath = n["imgPath"].Value;
			data.awardDatas = new List<RechargeAwardData>();
			foreach (JSONNode a in n["awardDatas"].AsArray)
			{
				RechargeAwardData award = new RechargeAwardData();
				award.awtype = ParseAwardTypes(a["awtype"]);
				award.award = ParseIntList(a["award"]);
				// awardId is a third integer array, read the same way as award.
				award.awardId = ParseIntList(a["awardId"]);
				data.awardDatas.Add(award);
			}
			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// Walks the node as an array and appends each element's integer value in order, e.g. [3,5,7]
	/// gives 3, 5, 7.
	/// </summary>
	public static List<int> ParseIntList(JSONNode node)
	{
		List<int> list = new List<int>();
		foreach (JSONNode n in node.AsArray)
			list.Add(n.AsInt);
		return list;
	}

	/// <summary>
	/// Same walk as ParseIntList, but each integer is cast to AwardType as is.
	/// </summary>
	public static List<AwardType> ParseAwardTypes(JSONNode node)
	{
		List<AwardType> list = new List<AwardType>();
		foreach (JSONNode n in node.AsArray)
			list.Add((AwardType)n.AsInt);
		return list;
	}

	// Vectors are written as {"x":..,"y":..,"z":..}
	public static Vector3 ParseVector3(JSONNode node)
	{
		// For {"x":0.5,"y":1,"z":-2} this gives (0.5, 1, -2).
		return new Vector3(node["x"].AsFloat, node["y"].AsFloat, node["z"].AsFloat);
	}
}
