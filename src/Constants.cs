/// <summary>
/// Mission state shared by the gameplay scripts. LevelSpawner resets the counters when a level starts.
/// </summary>
public static class Constants
{
    public static bool levelComplete;
    public static bool alarmPlayed;
    public static int enemiesKilled;
    public static int totalEnemies;
    /// <summary>
    /// The level whose mission started last. Levels count from 1.
    /// </summary>
    public static int selectedLevel = 1;
}
