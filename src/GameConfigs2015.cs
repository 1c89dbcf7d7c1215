/// <summary>
/// Whether the Play Games overlays open on their own once the player has signed in.
/// </summary>
public class GameConfigs2015 {
	public static bool ShowAchievementsOnSignIn = false;
	public static bool ShowLeaderBoardsOnSignIn = false;
}
