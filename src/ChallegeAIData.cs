/// <summary>
/// Holds one AI's running challenge state, updated each shot by SimulateOneShoot.
/// </summary>
public class ChallegeAIData
{
    public int round;
    public int surplusArrowCount;
    public int curRoundArrows;
    public int totalArrows;
    public int totalRings;
    public int curArrowRing;
    public bool isCurArrowPerf;
    public bool isFinish;
}
