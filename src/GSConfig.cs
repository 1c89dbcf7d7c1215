using Prime31;

/// <summary>
/// Opens the Play Games overlays.
/// </summary>
public class GSConfig {
	public static void ShowAchievements () {
		PlayGameServices.showAchievements ();
	}
	public static void ShowLeaderBoard () {
		PlayGameServices.showLeaderboards ();
	}
}
