/// <summary>
/// Achievements: nothing in the game reads them yet, so loading has nothing to fill.
/// </summary>
public static class AchievementDataManager
{
	public static void init()
	{
	}
}
