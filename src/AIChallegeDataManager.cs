/// <summary>
/// State of the timed challenge against simulated AI players. The challenge needs no data
/// prepared beyond the shared load, so its AI counts as ready; isGameOver is set when the AI
/// players have finished.
/// </summary>
public static class AIChallegeDataManager
{
	public static bool isChallengeAIReady = true;
	public static bool isGameOver = false;
}
