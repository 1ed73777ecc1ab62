/*
 * One reward chest: its id plus award types and amounts, filled from Conf/ChestData.
 */
using System.Collections.Generic;

public class ChestData
{
	public int id;
	/// <summary>
	/// Index-matched with award; ChestPreview reads one entry here for each award amount.
	/// </summary>
	public List<AwardType> awtype;
	public List<int> award;
}
