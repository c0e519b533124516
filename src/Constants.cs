/// <summary>
/// The state the scenes share.
/// </summary>
public static class Constants {
	// The PlayerPrefs key of the highest unlocked level.
	public const string Player_Last_Unlock = "Player_Last_Unlock";
	public static int LevelNumber;
	// The countdown of the level, in seconds.
	public static float Timing;
	public static bool pausecontroller;
	public static bool heyzep;
	public static bool levelComplete;
	public static bool isGameOver;
	public static bool PoliceAnimation;
	public static bool JoyStickMovement;
}
