/*
 * xUnit facts for the main menu and the level selection scene. Each starts the game with given
 * saved prefs and options, then clicks, presses keys or waits and checks the loaded scene, the
 * lines printed by the ad, Android and URL calls, the prefs and the transforms of the scene's
 * objects.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : Session {
	[Fact]
	public void PlayOpensLevelSelection() {
		Start();
		Run("click Play", "wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void FeedbackSendsTheMail() {
		Start("", "--android");
		Run("click Feedback");
		// The expected line follows AndroidJavaObject.Call's format: class name, method, then the
		// arguments joined by ", ".
		Assert.Contains("AndroidJavaObject com.oas.emailcompose.EmailActivity.sendEmail(" + string.Join(", ", AdNetworkID_Android.EMAIL_SUBJECT,
			AdNetworkID_Android.PACKAGE_NAME, AdNetworkID_Android.EMAIL_VERSION, AdNetworkID_Android.EMAIL_ID) + ")", Printed());
	}

	[Fact]
	public void MoreAppsOpensTheLink() {
		Start();
		Run("click MoreApps");
		Assert.Contains("Application.OpenURL " + AdNetworkID_Android.MORE_APPS_URL, Printed());
	}

	[Fact]
	public void OnAndroidTheStartLoadsAdsAndEscapeShowsTheExitDialog() {
		// Starting from 0 shows that the menu's start sets timeScale back to 1.
		Time.timeScale = 0;
		Start("", "--android");
		Assert.Equal(1, Time.timeScale);
		string printed = Printed();
		Assert.Contains("AdMob.requestInterstitial", printed);
		Assert.Contains("CBExternal.cacheInterstitial Default", printed);
		Assert.Contains("FlurryAgent.onStartSession " + AdNetworkID_Android.FLURRY_ID, printed);
		Assert.Contains("AndroidJavaObject com.unity.exitdialog.MainActivity.CreateExitDialog()", printed);
		Run("key escape");
		// Escape on Android prints exactly these two lines, the ad first.
		Assert.Equal("AdMob.showInterstitial\nAndroidJavaObject com.unity.exitdialog.MainActivity.ShowExitDialog()\n", Printed());
		Start();
		Run("key escape");
		// Without "--android" escape opens no exit dialog.
		Assert.DoesNotContain("ExitDialog", Printed());
	}

	[Fact]
	public void TheMenuShowsTheInterstitialOnlyAfterALevel() {
		Start("ad_flag=2", "--android");
		Assert.Contains("AdMob.showInterstitial", Printed());
		// The flag is cleared after the ad, so it shows once; a value of 1 shows nothing.
		Assert.Equal(0, PlayerPrefs.GetInt("ad_flag"));
		Start("ad_flag=1", "--android");
		Assert.DoesNotContain("AdMob.showInterstitial", Printed());
	}

	[Fact]
	public void BackgroundFitsTheScreenAndTurns() {
		Start("", "--screen", "1280x720");
		Transform background = Find("Background").transform;
		// 1.067 equals the 1280x720 aspect over the 800x480 one (1.778 / 1.667), and 32 equals the
		// Background's x of 30 times it.
		Assert.Equal(1.067f, background.localScale.x, 3);
		Assert.Equal(32f, background.localPosition.x, 3);
		Run("wait 1");
		// After one second, 50 frames, the background has turned 5.1 degrees.
		Assert.Equal(5.1f, background.eulerAngles.z, 3);
	}

	[Fact]
	public void PlayPulses() {
		Start();
		Run("wait 0.5");
		// Play's scale is expected to reach 1.6 at half a second and be back at 1 at one second.
		Assert.Equal(1.6f, Find("Play").transform.localScale.x, 3);
		Run("wait 0.5");
		Assert.Equal(1f, Find("Play").transform.localScale.x, 3);
	}

	[Fact]
	public void QuittingEndsTheSessionAndWritesThePrefs() {
		// Main reads these two lines and then hits the end of input, so its loop stops and Quit
		// runs OnApplicationQuit and writes the prefs file.
		Console.SetIn(new StringReader("click Play\nwait 0.02\n"));
		Start();
		Program.Main(new[] { "--prefs", prefs });
		Assert.Contains("FlurryAgent.logEvent End Of Session", Printed());
		// Opening level selection stored levels=1 even though no prefs were saved.
		Assert.Contains("levels=1", File.ReadAllText(prefs));
	}
}

public class LevelSelectionTests : Session {
	[Fact]
	public void LocksShowForTheLevelsStillLocked() {
		OpenLevelSelection();
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));
		// With "levels" at 1, only levels 2 to 4 show locks.
		Assert.Equal(new[] { "Lock2", "Lock3", "Lock4" }, Shown("Lock"));
		OpenLevelSelection("levels=3");
		Assert.Equal(new[] { "Lock4" }, Shown("Lock"));
	}

	[Fact]
	public void AnUnlockedLevelShowsItsKillTargetAndTurnsTheView() {
		OpenLevelSelection("levels=2");
		Transform view = Find("LevelSelection").transform;
		Run("click Level3", "wait 0.5");
		// Level 3 is locked when "levels" is 2, so clicking it changes no text, pref or rotation.
		Assert.Equal("", Text("Kills"));
		Assert.Equal(0, PlayerPrefs.GetInt("level"));
		Assert.Equal(0f, view.eulerAngles.y);
		Run("click Level2", "wait 0.3");
		// Level 2's kill target of 4 is stored in "level" and shown.
		Assert.Equal(4, PlayerPrefs.GetInt("level"));
		Assert.Equal("4", Text("Kills"));
		// At 0.3 s of a half-second turn the view is 60 percent of the way, as a linear ease
		// gives.
		Assert.Equal(93.58148f * 0.6f, view.eulerAngles.y, 2);
		Run("wait 0.2");
		Assert.Equal(93.58148f, view.eulerAngles.y, 3);
	}

	[Fact]
	public void BackOpensLevelSelectionAfterHalfASecond() {
		OpenLevelSelection();
		GameObject view = Find("LevelSelection");
		Run("click Back", "wait 0.5");
		// At 0.5 s the old scene is still loaded; one frame later a new view object has replaced
		// it.
		Assert.Same(view, Find("LevelSelection"));
		Run("wait 0.02");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(view, Find("LevelSelection"));
	}

	[Fact]
	public void OnAndroidTheLeadBoltAlertLoads() {
		OpenLevelSelection("", "--android");
		Assert.Contains("LeadBoltWrapper.LoadAlert", Printed());
	}

	[Fact]
	public void OkShowsLoadingAndOpensThePickedLevel() {
		OpenLevelSelection("levels=4");
		Run("click Loading");
		// Loading starts inactive, so clicking it only prints that it is not on screen.
		Assert.Contains("Loading is not on screen", Printed());
		Run("click Ok");
		Assert.NotNull(Find("Loading"));
		Run("wait 0.02");
		Assert.Equal(3, Application.loadedLevel);
		OpenLevelSelection("levels=4");
		Run("click Level4", "click Ok", "wait 0.02");
		// Level 4 opens scene 6.
		Assert.Equal(6, Application.loadedLevel);
	}
}
