using UnityEngine;
using Xunit;

/// <summary>
/// Drives the HUD script named Game through whole levels and checks what the player sees. Each test
/// sets prefs or GameConstants first, then plays a scene with timed inputs and calls to Game, and
/// asserts on shown objects, texts, prefs, time scale and the interstitials recorded as shown. The
/// level scene's name is one more than GameConstants.levelNo, so index 7 plays level-8 and is
/// labelled "Level 8".
/// </summary>
public class HudTests : GameTest
{
	const string EndAd = MoPubAds._interstitialOnGpEndId;

	[Fact]
	public void StartShowsLevelSavedCashClockAndObjective()
	{
		GameConstants.levelNo = 7;
		PlayerPrefs.SetInt("totalcash", 500);
		Play("level-8");
		Assert.Equal("Level 8", TextOf("LevelNo"));
		Assert.Equal(500, GameConstants.totalCash);
		// The clock starts at 301 seconds, written as minutes and unpadded seconds: 301 s reads
		// 5:1.
		Assert.Equal("5:1", TextOf("text_gametime"));
		Assert.False(Shown("ObjectiveDialog"));
		Assert.True(Shown("MissionStatDialog"));
		Assert.Equal("Fuel the Car", TextOf("MissionText"));
		// The mission dialog hides on its own within four seconds, and the objective callback has
		// run by then.
		Run("wait 4");
		Assert.False(Shown("MissionStatDialog"));
		Assert.True(Logged("on object dialouge complete"));
	}

	[Fact]
	public void ClockAtZeroShowsTimeUpThenTheFailedDialog()
	{
		GameConstants.levelNo = 7;
		// The 301 s clock has run out after 301 s of waiting, while the 50 added as cash should
		// still be reported on the failed dialog.
		Play("level-8", "call Game SetCash 50", "wait 301");
		Assert.True(Shown("timeupObject"));
		Assert.False(Shown("GameOverDialog"));
		Assert.Contains(EndAd, MoPubAds.shown);
		// The failed dialog follows the time-up object about three seconds later.
		Run("wait 3");
		Assert.True(Shown("caption_failed"));
		Assert.Equal("0:0", TextOf("time"));
		Assert.Equal("50", TextOf("cash"));
	}

	[Fact]
	public void PauseFreezesTimeAndResumeUndoesIt()
	{
		// Five seconds pass before pausing, so the clock has moved away from its start value
		// before it is read.
		Play("level-1", "wait 5", "click PauseButton");
		string clock = TextOf("text_gametime");
		Run("wait 5");
		Assert.True(Shown("PauseDialog"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("Controller"));
		// With time scale at 0 the clock text stays as it was, even after five more seconds of
		// waiting.
		Assert.Equal(clock, TextOf("text_gametime"));
		Run("click ResumeButton");
		Assert.False(Shown("PauseDialog"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("Controller"));
	}

	[Fact]
	public void PausedHomeShowsTheInterstitialAndLoadsMainMenu()
	{
		Play("level-1", "click PauseButton", "click HomeButton");
		Assert.Equal("MainMenu", Loaded);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains(EndAd, MoPubAds.shown);
	}

	[Fact]
	public void PausedRestartResetsInPlaceAndShowsControls()
	{
		PlayerPrefs.SetInt("totalcash", 500);
		// After 70 s the clock is well below its start, so the 5:1 checked after the restart shows
		// it was reset.
		Play("level-1", "wait 70", "click PauseButton", "click PauseRestartButton");
		Assert.Equal("level-1", Loaded);
		Assert.Equal("5:1", TextOf("text_gametime"));
		Assert.Equal(500, GameConstants.totalCash);
		Assert.True(Shown("ControlsDialog"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains(EndAd, MoPubAds.shown);
	}

	[Fact]
	public void SirenAndHeadlightButtonsToggle()
	{
		Play("level-1", "click SirenButton", "click headLightsButton");
		// The second AudioSource on the main camera is the siren sound; the siren object and this
		// source are switched together.
		AudioSource sound = Obj("Main Camera").GetComponents<AudioSource>()[1];
		Assert.False(Shown("Siren"));
		Assert.False(sound.enabled);
		Assert.False(Shown("HeadLight"));
		Run("click SirenButton", "click headLightsButton");
		Assert.True(Shown("Siren"));
		Assert.True(sound.enabled);
		Assert.True(Shown("HeadLight"));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(5, 5)]
	public void MissionCompleteSavesCashAndShowsTheResult(int unlocked, int unlockedAfter)
	{
		PlayerPrefs.SetInt("totalcash", 500);
		PlayerPrefs.SetInt("unlockedlevels", unlocked);
		// After 10 s the clock reads 4:51, that is 301 less 10 is 291 s, and 500 saved plus 50
		// earned gives 550.
		Play("level-1", "wait 10", "call Game SetCash 50", "call Game MissionComplete");
		Assert.Equal(550, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("unlockedlevels"));
		Assert.True(Shown("caption_levelcomplete"));
		Assert.Equal("4:51", TextOf("time"));
		Assert.Equal("50", TextOf("cash"));
		Assert.Equal("550", TextOf("total_cash"));
		Assert.False(Shown("Controller"));
		Assert.Contains(EndAd, MoPubAds.shown);
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(5, false)]
	[InlineData(2, true)]
	[InlineData(9, true)]
	public void ResultWaitsForThePoliceAnimationOnMostLevelsAndHidesNextOnTheLast(int level, bool animated)
	{
		GameConstants.levelNo = level;
		Play("level-" + (level + 1), "call Game MissionComplete");
		Assert.Equal(animated, Shown("PoliceAnimation"));
		Assert.Equal(!animated, Shown("GameOverDialog"));
		Run("wait 2");
		Assert.False(Shown("PoliceAnimation"));
		Assert.True(Shown("GameOverDialog"));
		Assert.Equal(level != 9, Shown("NextButton"));
	}

	[Theory]
	[InlineData("RateUsButton", -1)]
	[InlineData("RateLaterButton", 0)]
	public void RatePromptRateStopsItAndLaterResetsIt(string button, int rateus)
	{
		PlayerPrefs.SetInt("rateus", 1);
		// A stored 1 makes the result show the rate prompt, as the test below shows.
		Play("level-1", "call Game MissionComplete", "wait 1");
		Assert.True(Shown("RateUsDialog"));
		Run("click " + button);
		Assert.False(Shown("RateUsDialog"));
		Assert.Equal(rateus, PlayerPrefs.GetInt("rateus"));
		// Only the rate button opens the store page; rating stores -1, later stores 0.
		Assert.Equal(rateus == -1, Logged("OpenURL https://play.google.com/store/apps/details?id=PACKAGE_NAME"));
		Run("click MenuButton");
		Assert.Equal("MainMenu", Loaded);
	}

	[Fact]
	public void NextLoadsTheNextLevel()
	{
		GameConstants.levelNo = 5;
		Play("level-5", "call Game MissionComplete", "wait 1", "click NextButton");
		// Next raises the index from 5 to 6, so level-6 loads and its label reads Level 7, one
		// more than the index.
		Assert.Equal(6, GameConstants.levelNo);
		Assert.Equal("level-6", Loaded);
		Assert.Equal("Level 7", TextOf("LevelNo"));
		GameConstants.levelNo = 9;
		// From the last index, 9, the listener loads level-9 and not a tenth level scene.
		Run("call Game NextButtonClickListener");
		Assert.Equal("level-9", Loaded);
	}

	[Fact]
	public void ObjectiveDialogShowsTheTitleAndCrossResumes()
	{
		GameConstants.levelNo = 7;
		Play("level-8", "call Game ShowObjectiveDialog");
		Assert.True(Shown("ObjectiveDialog"));
		Assert.Equal("Fuel the Car", TextOf("ObjectiveText"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("Controller"));
		Run("click CrossButton");
		Assert.False(Shown("ObjectiveDialog"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("Controller"));
	}

	[Fact]
	public void DropPointReachedIsLogged()
	{
		Play("level-1", "enter DropPoint");
		Assert.True(Logged("Dropped At Location Name: DropPoint"));
	}

	[Fact]
	public void SetCashAddsToTheLevelCash()
	{
		Play("level-1", "call Game SetCash 50", "call Game SetCash 25");
		// SetCash adds to the level's cash and does not replace it: 50 then 25 shows 75.
		Assert.Equal("75", TextOf("text_gamecash"));
	}

	[Theory]
	[InlineData(11, "4:50", false)]
	[InlineData(200, "1:41", false)]
	[InlineData(300.5, "0:1", false)]
	[InlineData(301.5, "0:0", true)]
	public void ClockCountsDownAndEndsAt301Seconds(double seconds, string clock, bool over)
	{
		GameConstants.levelNo = 7;
		Play("level-8", "wait " + seconds);
		Assert.Equal(clock, TextOf("text_gametime"));
		Assert.Equal(over, GameConstants.isGameOver);
		Assert.Equal(over, Shown("timeupObject"));
	}

	[Theory]
	[InlineData(0, false, 1)]
	[InlineData(1, true, 0)]
	[InlineData(-1, false, -1)]
	public void ResultShowsRatePromptEverySecondTimeUntilRated(int before, bool shown, int after)
	{
		PlayerPrefs.SetInt("rateus", before);
		Play("level-1", "call Game MissionComplete");
		Assert.Equal(shown, Shown("RateUsDialog"));
		Assert.Equal(after, PlayerPrefs.GetInt("rateus"));
	}

	[Theory]
	[InlineData(1, 0, false)]
	[InlineData(2, 0, true)]
	[InlineData(2, 1, false)]
	public void GamePlayRateDialogEveryThirdWinUnlessRated(int played, int rateus, bool shown)
	{
		GameConstants.timesPlayed = played;
		PlayerPrefs.SetInt("rateus", rateus);
		Play("level-1", "call GamePlay MissionComplete");
		Assert.Equal(shown, Shown("RateDialog"));
		Assert.Equal((played + 1) % 3, GameConstants.timesPlayed);
	}
}
