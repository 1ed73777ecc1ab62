/*
 * Holds the settings of one rush level as loaded from data, including fee, target distance and
 * movement, and which player shoots first.
 */
using UnityEngine;

public class RushData {
	public int id;
	public int reward;
	public int exp;
	public int bridleCount = 1;
	public int fee;
	public float degreeOfDifficulty = 1;
	public int scene = 1;
	public string mapPath;
	public int minOnline;
	public int maxOnline;

	/// <summary>
	/// Read by RushControl as the design distance behind the AI arrow impulse.
	/// </summary>
	public float distBridle;
	public float minWind;
	public float maxWind;
	public int threshold = -1;
	public int integration;

	//靶子移动属性
	public MoveType bridleMoveType;
	public float bridleMoveRange;
	public float bridleMoveCycle;
	public float diffcult;
	//出箭优先级
	//1 玩家 2 AI
	public int self;
    //粒子偏移量
    public Vector3 partiOffset;
 
    /// <summary>
    /// 统计id
    /// </summary>
    public string umengID;
}	
