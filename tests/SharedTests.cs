/*
 * Tests for shared components: the Timer, DialogButton, Utils, GameConstants, the game-over dialog
 * and SceneSwitcher. Timer tests run inside level-1 after a 2 s wait. The other tests use the
 * MainMenu scene or a bare GameObject, and they read transforms, prefs, the log and Time.timeScale
 * directly.
 */
using UnityEngine;
using Xunit;

public class SharedTests : GameTest
{
	/// <summary>
	/// Starts a timer with the given toggle delay after level-1 has run for 2 s, so elapsed time
	/// counts from that point.
	/// </summary>
	static Timer StartedTimer(float delay = 0)
	{
		Play("level-1", "wait 2");
		var t = Obj("Timer").GetComponent<Timer>();
		t.SetTimeDuration(delay);
		t.StartTimer();
		return t;
	}

	[Fact]
	public void TimerIncrementDecrementMoveTheStartAndResetPastTheEnds()
	{
		var t = StartedTimer();
		Run("wait 3.5");
		// After 3.5 s, moving the start by 1 leaves 2.5, which is read as the whole second 2.
		t.Increment(1);
		Assert.Equal(2, t.GetElapsedTime());
		t.Decrement(2);
		Assert.Equal(4, t.GetElapsedTime()); // 3.5 - 1 + 2
		// Moving the start past either end, +10 or -100, stops the timer instead of giving a
		// negative or oversized count.
		t.Increment(10);
		Assert.False(t.isStarted);
		t.StartTimer();
		t.Decrement(100);
		Assert.False(t.isStarted);
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer)]
	[InlineData(RuntimePlatform.Android)]
	public void DialogButtonClicksOnceIgnoresInputWhenInactiveAndDisabledDoesNotBounce(RuntimePlatform platform)
	{
		Application.platform = platform;
		Play("MainMenu", "click MoreButton");
		var b = Obj("MoreButton").GetComponent<DialogButton>();
		// An inactive button ignores the click, so only the first click logged a URL.
		b.SetActive(false);
		Run("click MoreButton");
		Assert.Single(Host.Log.FindAll(l => l.StartsWith("OpenURL")));
		b.SetActive(true);
		b.SetDisable(true);
		Run("wait 1", "click MoreButton");
		Assert.Equal(2, Host.Log.FindAll(l => l.StartsWith("OpenURL")).Count);
		// A disabled button still fires after the 1 s wait and stays at scale 1, with no bounce
		// animation.
		Assert.Equal(new Vector3(1, 1, 1), b.transform.localScale);
	}

	[Fact]
	public void UtilsMapsTheDesignScreenAndReadsReachability()
	{
		var t = new GameObject("T").transform;
		t.localScale = new Vector3(2, 3, 1);
		t.localPosition = new Vector3(90, 40, 0);
		Utils.makeMultiresObject(t);
		// Under this host's screen size, the multires helpers leave scale, position and
		// coordinates unchanged, to within 3 decimals.
		Assert.Equal(new Vector3(2, 3, 1), t.localScale);
		Assert.Equal(new Vector3(90, 40, 0), t.localPosition);
		Assert.Equal(new Vector3(90, 40, 1), Utils.getVector3(new Vector3(90, 40, 1)));
		Assert.All(new[] { Utils.getX(100), Utils.getY(100), Utils.percX(100), Utils.percY(100), Utils.getMultiObjPosX(100) }, v => Assert.Equal(100, v, 3));
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		bool carrier = Utils.isInternetConnected();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		bool wifi = Utils.isInternetConnected();
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.True(carrier && wifi && !Utils.isInternetConnected());
		// The object's x scale, 2, comes back as is, while y gives 3 × 1.5 × 1.5 = 6.75.
		Assert.Equal(2, Utils.getMultiObjectX(t), 3);
		Assert.Equal(6.75f, Utils.getMultiObjectY(t), 3); // y scales by 960 / 640 twice
	}

	[Fact]
	public void GameConstantsDisablesAdsTellsRestoreStateAndResets()
	{
		Play("MainMenu");
		GameConstants.DisableAds();
		// DisableAds writes the removeads pref, drops the banner and clears isAdsEnabled.
		Assert.Equal(1, PlayerPrefs.GetInt("removeads"));
		Assert.False(MoPubAds.bannerMade || MoPubAds.bannerShown || GameConstants.isAdsEnabled);
		Assert.True(Logged("banner hidden"));
		PlayerPrefs.SetInt("unlocked", 1);
		Assert.False(GameConstants.isRestoreButtonDisabled());
		PlayerPrefs.SetInt("unlockcars", 1);
		// With removeads already set by DisableAds, restore is disabled only once unlockcars joins
		// unlocked.
		Assert.True(GameConstants.isRestoreButtonDisabled());
		GameConstants.isGameOver = GameConstants.isMissionFailed = true;
		GameConstants.totalCash = 5;
		Time.timeScale = 0;
		// Reset clears the game-over flags and cash and sets timeScale back to 1.
		GameConstants.Reset();
		Assert.False(GameConstants.isGameOver || GameConstants.isMissionFailed);
		Assert.Equal(0, GameConstants.totalCash);
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(9, false)]
	public void GameOverDialogShowsTheOutcomeAndGrowsItsButtonsIn(int level, bool next)
	{
		Play("level-1");
		var d = Obj("GameOverDialog").GetComponent<GameOverDialog>();
		GameConstants.levelNo = level;
		d.ShowLevelSuccess();
		Assert.True(Shown("caption_levelcomplete") && !Shown("caption_failed"));
		// NextButton shows after level 0 but not after level 9.
		Assert.Equal(next, Shown("NextButton"));
		// The buttons start at scale 0 and have grown to full size by 1.5 s.
		Assert.Equal(new Vector3(0, 0, 1), Obj("MenuButton").transform.localScale);
		Run("wait 1.5");
		Assert.Equal(new Vector3(1, 1, 1), Obj("RestartButton").transform.localScale);
		d.ShowLevelFailed(0, null);
		Assert.True(Shown("caption_failed") && !Shown("caption_levelcomplete") && !Shown("NextButton"));
		Assert.Equal(0, Time.timeScale);
		// On failure time stops, and Restart takes the position NextButton had.
		Assert.Equal(Obj("NextButton").transform.position, Obj("RestartButton").transform.position);
	}

	[Fact]
	public void SceneSwitcherSwapsScreensAndShowsLoading()
	{
		Play("MainMenu");
		string from = "MainMenu";
		foreach (string to in new[] { "CarSelection", "LevelSelection", "ModeSelection", "MainMenu" })
		{
			// Each step hides the previous screen and shows the next, ending back on the main
			// menu.
			Run($"call SceneSwitcher Load{to}Scene {from}Screen");
			Assert.True(!Shown(from + "Screen") && Shown(to + "Screen"));
			from = to;
		}
		Run("call SceneSwitcher LoadGamePlayScene MainMenuScreen", "call SceneSwitcher ShowLoading true");
		// Loading gameplay hides all the menu screens and leaves only the loading background.
		Assert.False(Shown("MainMenuScreen") || Shown("CarSelectionScreen") || Shown("LevelSelectionScreen"));
		Assert.True(Shown("LoadingBackground"));
		Run("call SceneSwitcher ShowLoading false");
		Assert.False(Shown("LoadingBackground"));
	}

	[Fact]
	public void TimerCountsWholeSecondsLessPausedTimeAndTogglesOncePerDelay()
	{
		var t = StartedTimer(2);
		int toggles = 0;
		// 65 steps of 0.1 s give 6.5 s.
		for (int i = 0; i < 65; i++)
		{
			Run("wait 0.1");
			toggles += t.Toggle() ? 1 : 0;
		}
		Assert.Equal(3, toggles); // at 2, 4 and 6 of 6.5 s
		t.pause();
		Run("wait 3");
		// While paused no toggle happens and elapsed time stays at 6. After resuming, the 3 paused
		// seconds are left out, so 1 more second gives 7.
		Assert.False(t.Toggle());
		Assert.Equal(6, t.GetElapsedTime());
		t.resume();
		Run("wait 1");
		Assert.Equal(7, t.GetElapsedTime());
	}
}
