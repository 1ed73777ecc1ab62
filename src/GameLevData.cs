using System.Collections.Generic;

/// <summary>
/// One training level or mission, loaded by JsonUtil.parseMissionDatas.
/// </summary>
public class GameLevData
{
	public int id;
	public float distBridle;
	public float bridleDistAdd;
	public int bridleCount;
	public int bridleDistLife;
	public MoveType bridleMoveType;
	public float bridleMoveCycle;
	public int scene;
	public int reward;
	// 1 gold, 2 diamond, 3 strength
	public int awardType;
	public bool isOverAdvance;
	public string umengID;
	public List<GameTargetData> gameTargetList;
}

public class GameTargetData
{
	public GameTargetType type;
	public int passData;
	public int condData;
	public bool isNecessary;
}
