/// <summary>
/// Aim view modes compared with GameConfig.aimViewMode (an int).
/// </summary>
public static class ViewMode
{
    public const int jointView = 1;
}
