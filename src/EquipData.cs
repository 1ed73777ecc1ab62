/*
 * Plain data holders for equipment configuration. EquipConfData pairs the equipment list with the
 * ids given to new players. Each EquipData carries its shop, price and unlock fields plus
 * EquipPropLevel entries, each pairing a property type with a level. PropTypeData holds effect
 * values per level, and LevPushData ties a player level to an equipment id.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipPropLevel
{
	public int propType;
	public int level;
}

public class EquipData
{
	public int id;
	public EquipType type;
	public string name;
	public List<string> fileName;
	public string itemPath;
	public Vector3 arrowOffset;
	public Vector3 armOffset;
	public float shopScale;
	public CurrencyType currency;
	public int price;
	public int unlock;
	public int levpush;
	public int isThreshold;
	public string umengID;
	public List<EquipPropLevel> levelDataList;
}

public class EquipConfData
{
	public List<int> newPlayerEquipId;
	public List<EquipData> equipDataList;
}

public class PropLevelData
{
	public float effectData;
	public float effectData2;
}

public class PropTypeData
{
	public string name;
	public List<PropLevelData> levelDataList;
}

public class LevPushData
{
	public int lev;
	public int equipId;
}
