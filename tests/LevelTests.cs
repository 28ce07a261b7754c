/*
 * xUnit facts that play levels 1 to 4 through typed commands and check the timer, pausing,
 * restarting, leaving for the menu, winning on kills, running out of time, losing health bars,
 * scoring, the intro message and the Timer component. Each fact opens level selection with given
 * saved prefs and options, picks a level and presses Ok, then checks texts, positions, prefs and
 * printed lines after timed waits measured in 0.02-second frames.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : Session {
	/// <summary>
	/// Three kills meet level 1's target, which EnoughKillsWinTheLevel sets at 3, and the wait
	/// gives the game one frame to notice.
	/// </summary>
	static readonly string[] Win = { "kill", "kill", "kill", "wait 0.02" };

	void Play(int level, string savedPrefs = "levels=4", params string[] args) {
		OpenLevelSelection(savedPrefs, args);
		// The one-frame wait is the frame in which the requested level scene is built.
		Run("click Level" + level, "click Ok", "wait 0.02");
	}
	static string Sprite() { return Find("GameOverDialogue").GetComponent<SpriteRenderer>().sprite.name; }

	[Fact]
	public void TheTimerCountsUpToTheLevelsTime() {
		int[] times = { 100, 150, 200, 250 };
		for (int level = 1; level <= 4; level++) {
			Play(level);
			Run("wait 3");
			// Levels 1 to 4 are scenes 3 to 6, as the start registers them.
			Assert.Equal(level + 2, Application.loadedLevel);
			Assert.Equal("2 / " + times[level - 1] + " Seconds", Text("TimerDisplay"));
		}
	}

	[Fact]
	public void PauseHoldsTheTimerAndResumeGoesOnWithoutThePause() {
		Play(1, "levels=1", "--android");
		Run("wait 1.5");
		// Read only to drain the output, so the next Printed holds just what the pause prints.
		Printed();
		Run("click Pause", "wait 5");
		// The ad call prints only on Android, hence "--android" above.
		Assert.Contains("AdMob.showInterstitial", Printed());
		Assert.NotNull(Find("PauseDialogue"));
		Assert.Equal("1 / 100 Seconds", Text("TimerDisplay"));
		Run("click Resume", "wait 1");
		Assert.Null(Find("PauseDialogue"));
		Assert.Equal("2 / 100 Seconds", Text("TimerDisplay"));
		Run(Win);
		// Once the level is won, pausing no longer opens the dialog.
		Run("click Pause");
		Assert.Null(Find("PauseDialogue"));
	}

	[Fact]
	public void RestartReloadsTheLevelFromZero() {
		// Both ways of restarting are checked: from the pause dialog and from the game-over
		// buttons.
		foreach (string[] restart in new[] { new[] { "click Pause", "click PauseRestart" }, Win.Append("click Restart").ToArray() }) {
			Play(1);
			Run("kill", "wait 2");
			Run(restart);
			Run("wait 0.04");
			Assert.Equal(3, Application.loadedLevel);
			// The kill made before the restart no longer counts.
			Assert.Equal(0, PlayerPrefs.GetInt("TotalKills"));
			Assert.Null(Find("GameOverDialogue"));
			Assert.Equal("0 / 100 Seconds", Text("TimerDisplay"));
		}
	}

	[Fact]
	public void MainMenuLeavesTheLevelAndFlagsTheAd() {
		foreach (string[] leave in new[] { new[] { "click Pause", "click PauseMainMenu" }, Win.Append("click MainMenu").ToArray() }) {
			Play(1);
			Run(leave);
			Run("wait 0.02");
			Assert.Equal(0, Application.loadedLevel);
			// The value 2 is what the main menu's ad check looks for.
			Assert.Equal(2, PlayerPrefs.GetInt("ad_flag"));
		}
	}

	[Fact]
	public void EnoughKillsWinTheLevel() {
		int[] targets = { 3, 4, 5, 5 };
		for (int level = 1; level <= 4; level++) {
			Play(level, "levels=" + level, "--android");
			Run("wait 2.5");
			// One kill short of the target leaves the level running; the last kill then ends it.
			for (int k = 1; k < targets[level - 1]; k++) Run("kill");
			Run("wait 0.02");
			Assert.Null(Find("GameOverDialogue"));
			Printed();
			Run("kill", "wait 0.1");
			Assert.NotNull(Find("GameOverDialogue"));
			Assert.Equal("2", Text("TimeShow"));
			Assert.Equal(targets[level - 1].ToString(), Text("ScoreShow"));
			// Winning unlocks the next level by raising "levels" to one past the level played.
			Assert.Equal(level + 1, PlayerPrefs.GetInt("levels"));
			Assert.Single(Regex.Matches(Printed(), "CBExternal.showInterstitial"));
			Assert.NotNull(Find("MainMenu"));
			Assert.Equal(level < 4, Find("Next") != null);
			// With no Next on level 4, Restart moves from -150 into Next's slot at 150.
			Assert.Equal(level < 4 ? -150f : 150f, Find("Restart").transform.localPosition.x);
		}
		Play(1, "levels=3");
		Run(Win);
		// Winning an earlier level does not lower "levels" from 3.
		Assert.Equal(3, PlayerPrefs.GetInt("levels"));
		Run("click Next", "wait 0.02");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void TimeUpEndsTheLevel() {
		Play(1);
		// 100.1 seconds is 5005 frames, past level 1's 100 seconds.
		Run("kill", "wait 100.1");
		Assert.Equal("Timesup", Sprite());
		Assert.Equal("100", Text("TimeShow"));
		Assert.Equal("1", Text("ScoreShow"));
		Assert.Equal(150f, Find("Restart").transform.localPosition.x);
		Assert.NotNull(Find("MainMenu"));
		string count = Text("TimerDisplay");
		Run("wait 1");
		// The count stays frozen after time is up.
		Assert.Equal(count, Text("TimerDisplay"));
	}

	[Fact]
	public void ElevenHurtsEndTheLevel() {
		Play(1);
		// Each hurt removes the highest bar left, from Bar10 down; the eleventh, on Bar0, ends the
		// level.
		for (int bar = 10; bar >= 1; bar--) {
			Run("hurt");
			Assert.Null(Find("Bar" + bar));
		}
		Assert.NotNull(Find("Bar0"));
		Assert.Null(Find("GameOverDialogue"));
		Run("hurt");
		Assert.Null(Find("Bar0"));
		Assert.Equal("Gameover", Sprite());
	}

	[Fact]
	public void HitsAndHeadshotsScore() {
		// The newline makes the saved prefs three lines, so all three values load.
		Play(1, "levels=1\nScoreCalculate=50\nCurrentScore=70");
		Run("hit", "headshot");
		Assert.Equal("400", Text("Score"));
		Assert.Equal(400, PlayerPrefs.GetInt("CurrentScore"));
		Assert.Equal(450, PlayerPrefs.GetInt("ScoreCalculate"));
		GameObject popUp = Find("HeadShot");
		Run("wait 0.68");
		// After 0.68 s the headshot pop-up is still shown, partway up.
		Assert.InRange(popUp.transform.localPosition.y, 19f, 19.25f);
		Assert.True(popUp.activeSelf);
		Run("wait 0.02");
		Assert.False(popUp.activeSelf);
		// One frame later it is hidden at its end height.
		Assert.Equal(19.25125f, popUp.transform.localPosition.y, 4);
		Run("click Pause", "hit", "headshot", "click Resume");
		Run(Win);
		// After the win, hits and headshots change neither the shown score nor the pref.
		Run("hit", "headshot");
		Assert.Equal("400", Text("Score"));
		Assert.Equal(450, PlayerPrefs.GetInt("ScoreCalculate"));
	}

	[Fact]
	public void TheMessageTypesItselfOutAndIntroHides() {
		Play(1);
		GameObject message = Find("Message");
		Run("wait 0.1");
		Assert.Equal("R", Text("Message"));
		Run("wait 0.1");
		Assert.Equal("Re", Text("Message"));
		// About two seconds into the level, Intro is still active for one more frame.
		Run("wait 1.78");
		Assert.NotNull(Find("Intro"));
		Run("wait 0.02");
		Assert.Null(Find("Intro"));
		Run("wait 0.8");
		Assert.Equal("Rescue the Area from Zombies", Text("Message"));
		Run("wait 0.1");
		Assert.False(message.activeSelf);
	}

	[Fact]
	public void TheTimerMovesAndHoldsItsCount() {
		Play(1);
		Run("wait 10");
		Timer timer = Find("timerForgame").GetComponent<Timer>();
		// 10 seconds are waited, yet the timer is expected to read 9.
		Assert.Equal(9, timer.GetElapsedTime());
		timer.Increment(5);
		// Increment takes time off the count (9 - 5 = 4) and Decrement adds it (4 + 3 = 7).
		Assert.Equal(4, timer.GetElapsedTime());
		timer.Decrement(3);
		Assert.Equal(7, timer.GetElapsedTime());
		timer.Increment(8);
		// 7 - 8 stops at 0 rather than going negative.
		Assert.Equal(0, timer.GetElapsedTime());
		Run("wait 2");
		timer.Decrement(20);
		Assert.Equal(0, timer.GetElapsedTime());
		Run("wait 3");
		timer.pause();
		float held = timer.GetElapsedSeconds();
		Run("wait 1");
		Assert.Equal(2, timer.GetElapsedTime());
		// After pause the elapsed seconds stay the same across a further second.
		Assert.Equal(held, timer.GetElapsedSeconds());
	}
}
