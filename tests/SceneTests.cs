/*
 * Drives the Menu and Game scenes through Program's commands and checks what they print, the
 * objects' state and the saved prefs file. Run loads a scene or goes on in the one loaded, feeds
 * it the commands and returns everything written to the console meanwhile, so asserts read the
 * frames' output as text. The engine, time scale, audio volume, the scripts' static fields and
 * PlayerPrefs.txt are all shared, so each test starts by loading its scene, and Run resets the
 * time scale.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so the scenes, which share the engine's static state, never run at once.
public class SceneTests
{
	// A null scene goes on in the one loaded.
	static string Run(string scene, params string[] commands)
	{
		// Console output goes to a fresh writer on each Run, so a Run's return holds only its own
		// output; it is never set back to the real console.
		var output = new StringWriter();
		Console.SetOut(output);
		if (scene != null)
		{
			// timeScale is static and Load leaves it as it is, so a test that stopped time would
			// otherwise stall the next scene's timed steps.
			Time.timeScale = 1;
			Program.Load(scene);
		}
		foreach (var command in commands) Program.Command(command);
		return output.ToString();
	}

	static bool Audio(string name) => Program.Find(name).GetComponent<AudioSource>().enabled;

	[Fact]
	public void MenuShowsSavedTotalsAndPlayAnswersOnlyAfterTheSlideIn()
	{
		File.WriteAllText("PlayerPrefs.txt", "TotalMoney=250\nTotalXP=40\n");
		// wait 1 is 64 frames, and a tap then is expected to load nothing.
		Assert.DoesNotContain("LoadLevel", Run("Menu", "wait 1", "tap play", "wait 1"));
		var output = Run("Menu", "wait 2", "look totalcoins", "look skilltext", "look play", "tap play", "wait 0.2");
		Assert.Contains("totalcoins active True position (0.3, 0.93, 0) rotation (0, 0, 0, 1) text 250", output);
		Assert.Contains("text 40", output);
		Assert.Contains("rect (592, 260.9, 96, 60)", output);
		Assert.DoesNotContain("LoadLevel", output);
		// The load is expected only after a further 0.2 s, 13 frames, after the tap.
		Assert.EndsWith("LoadLevel TrainSelection\n", Run(null, "wait 0.2"));
	}

	[Fact]
	public void SettingsToggleSoundBothWaysAndHomeBringsTheMenuBack()
	{
		Assert.Contains("+1 buttons hidden", Run("Menu", "wait 2", "tap settingsbutton", "wait 1", "tap soundbutton"));
		Assert.Equal((0f, .521f), (AudioListener.volume, Program.Find("sounddummy").transform.position.x));
		Assert.Contains("sound=False", File.ReadAllText("PlayerPrefs.txt"));
		Newmenu.sound = true; // as a restart starts
		Run("Menu", "wait 2");
		Assert.Equal((0f, .521f), (AudioListener.volume, Program.Find("sounddummy").transform.position.x));
		Run(null, "tap settingsbutton", "wait 1");
		var output = Run(null, "tap soundbutton", "tap settings_moregames", "tap settings_home", "wait 1", "tap moregames");
		Assert.Equal((1f, .478f), (AudioListener.volume, Program.Find("sounddummy").transform.position.x));
		Assert.Contains("sound=True", File.ReadAllText("PlayerPrefs.txt"));
		Assert.Equal(2, output.Split("OpenURL market://search?q=pub:Example Studio").Length - 1);
	}

	[Fact]
	public void MenuButtonsShareBuyAndOpenTheStore()
	{
		var output = Run("Menu", "wait 2", "tap fb", "tap noads", "tap store", "wait 0.1");
		Assert.Contains("&name=Train+Sim+%26+Subway&caption=Train+Sim+%26+Subway&description=Drive+the+trains&redirect_uri=https%3A%2F%2Fwww.facebook.com%2F", output);
		Assert.Contains("Purchase of noads failed: not paid", output);
		Assert.Equal(1, JStore.store);
		Assert.DoesNotContain("LoadLevel", output);
		Assert.EndsWith("LoadLevel Store\n", Run(null, "wait 0.15"));
	}

	[Fact]
	public void TapsOnEmptyScreenOrAnotherPagesButtonDoNothing()
	{
		// The whole output must be the one runActions line: the taps on bg and on soundbutton,
		// before settings opens, print nothing.
		Assert.Equal("runActions MENU_page 1\n", Run("Menu", "wait 2", "tap bg", "tap soundbutton", "wait 1"));
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void CameraWaitsForDailyThenMovesToT3AndSwapsTheAudio()
	{
		Run("Menu", "wait 0.5");
		Assert.Equal("(0, 1, -10)", Program.Find("camera").transform.position.ToString());
		// 2.05 s runs Round(131.2) = 131 frames.
		Run(null, "hide daily", "wait 2.05");
		Assert.Equal("(0, 3, -5) (0, 0.383, 0, 0.924)", Program.Find("camera").transform.position + " " + Program.Find("camera").transform.rotation);
		Assert.Equal((false, true), (Audio("test"), Audio("camera")));
		Run(null, "wait 3");
		Assert.True(Audio("test"));
	}

	[Fact]
	public void SignInAndOutSwapTheButtonsAndTheOverlaysOpen()
	{
		var output = Run("Menu", "wait 2", "tap signin", "tap leaderboard", "tap achievements");
		Assert.Equal((false, true), (Program.Find("signin").activeSelf, Program.Find("signout").activeSelf));
		Assert.Contains("Leaderboards overlay opened\nAchievements overlay opened", output);
		Run(null, "tap signout");
		Assert.Equal((true, false), (Program.Find("signin").activeSelf, Program.Find("signout").activeSelf));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SignInOpensTheOverlaysWhereTheConfigsSaySo(bool show)
	{
		// Set before Load and put back to false afterwards, since these statics outlast the test.
		GameConfigs2015.ShowAchievementsOnSignIn = GameConfigs2015.ShowLeaderBoardsOnSignIn = show;
		var output = Run("Menu", "wait 2", "tap signin");
		Run(null, "tap signout");
		GameConfigs2015.ShowAchievementsOnSignIn = GameConfigs2015.ShowLeaderBoardsOnSignIn = false;
		Assert.Equal(show, output.Contains("Achievements overlay opened\nLeaderboards overlay opened"));
		Assert.Equal(show, output.Contains("overlay"));
	}

	[Fact]
	public void BackKeyOpensTheQuitPopupAndNoOrYesAnswersIt()
	{
		Run("Menu", "wait 2", "key Escape", "wait 1");
		Assert.Equal("(0.35, 0.5, 0)", Program.Find("yes").transform.position.ToString());
		Run(null, "tap no", "wait 1");
		Assert.Equal("(0.35, 10.5, 0) (0.5, 0.404, 0)", Program.Find("yes").transform.position + " " + Program.Find("play").transform.position);
		Assert.EndsWith("Quit\n", Run(null, "key Escape", "wait 1", "tap yes"));
	}

	[Fact]
	public void PauseResumesOrLeavesForMenuOrLoading()
	{
		Run("Game", "show pause");
		// Set after Load, so the tap on resume runs its frame with no time passing; resume is
		// expected to set it back to 1.
		Time.timeScale = 0;
		Run(null, "tap resume");
		Assert.Equal((false, 1f), (Program.Find("pause").activeSelf, Time.timeScale));
		Assert.Equal("LoadLevel Menu\nLoadLevel Loading\n", Run(null, "show pause", "tap home", "show pause", "tap retry"));
	}

	[Fact]
	public void TriggerSwapsTheTrainsAndASecondEntryKeepsTheSwap()
	{
		// Two entries in a row, with no frame between them, since enter runs none.
		Run("Game", "enter trigger", "enter trigger");
		Assert.Equal((false, true), (Program.Find("train1").activeSelf, Program.Find("train2").activeSelf));
	}
}
