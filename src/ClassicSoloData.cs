using System.Collections.Generic;
using UnityEngine;

public class ClassicRoundData
{
	public float distBridle;
}

public class ClassicSoloData
{
	public int fee;
	public int scene;
	public string mapPath;
	// range of the simulated online players shown for this level (CDManager)
	public int minOnline;
	public int maxOnline;
	public int threshold;
	public MoveType bridleMoveType;
	public float bridleMoveCycle;
	// 1 player shoots first, 2 AI
	public int self;
	public Vector3 partiOffset;
	public string umengID;
	public List<ClassicRoundData> roundDatas;
}
