/// <summary>
/// Shared time of day and day counter, changed by the time command and sent together.
/// </summary>
public static class Epoch
{
    #region Fields

    public static float Day;
    public static int DayCount;

    #endregion
}
