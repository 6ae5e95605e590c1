/// <summary>
/// State of the level being played. LevelManager.Start sets it back for each level.
/// </summary>
public static class Constants {
	public static int LoadCounter;
	public static bool starttime;
	public static bool LevelOver;
	public static bool gameOver;
}
