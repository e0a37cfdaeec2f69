/*
 * Tests for the main menu, car selection, level selection and store scenes. Each test sets prefs,
 * GameConstants or the platform, starts a scene with Play plus input strings and sends more input
 * with Run. It then checks which objects are shown, what was logged, which scene is loaded, the
 * ads state and the prefs. The ads and billing stubs are read directly: Billing.Bought decides
 * whether a purchase or restore succeeds.
 */
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Id of the interstitial that the back-key dialog shows; tests compare the list of shown ads
	/// against exactly this one entry.
	/// </summary>
	const string StartAd = MoPubAds._interstitialOnStartId;

	private static string Prefs()
	{
		// Flattens all prefs into "key=value" pairs joined by spaces, so no prefs gives "".
		// Expected strings list pairs in the order PlayerPrefs.All yields them.
		return string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value));
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 0)]
	[InlineData(2, 0)]
	[InlineData(3, 0)]
	[InlineData(0, 1)]
	public void OpeningShowsTheScreenOfLastLevelIndexAndAsksForAds(int index, int removeAds)
	{
		PlayerPrefs.SetInt("removeads", removeAds);
		GameConstants.lastLevelIndex = index;
		Play("MainMenu");
		string[] screens = { "MainMenuScreen", "CarSelectionScreen", "LevelSelectionScreen" };
		for (int i = 0; i < 3; i++)
			Assert.Equal(i == index, Shown(screens[i]));
		// Whatever screen the menu opened on, opening resets lastLevelIndex to 0.
		Assert.Equal(0, GameConstants.lastLevelIndex);
		// Ads are expected only when opening on the main menu without removeads: row (0, 0) makes
		// a banner and loads 2 ads, while rows like (2, 0) or (0, 1) make none.
		bool ads = index == 0 && removeAds == 0;
		Assert.Equal(ads, MoPubAds.bannerMade);
		Assert.Equal(ads ? 2 : 0, MoPubAds.loaded.Count);
		if (index == 0)
			Assert.Equal(ads, Shown("RemoveAdsButton"));
	}

	[Fact]
	public void PlayOpensTheCarScreen()
	{
		Play("MainMenu", "click PlayButton");
		Assert.True(Shown("CarSelectionScreen"));
		Assert.False(Shown("MainMenuScreen"));
		Assert.False(Shown("RemoveAdsButton"));
		Assert.False(Shown("RestoreButton"));
	}

	[Theory]
	[InlineData("click MoreButton", "OpenURL https://play.google.com/store/apps/dev?id=DEVELOPER_ID")]
	[InlineData("click FeedbackButton", "OpenURL mailto:FEEDBACK_EMAIL")]
	[InlineData("call MainMenuScreen RateusButton_OnClickListener", "OpenURL https://play.google.com/store/apps/details?id=PACKAGE_NAME")]
	public void MenuLinksOpenTheirUrl(string input, string url)
	{
		Play("MainMenu", input);
		Assert.True(Logged(url));
	}

	[Fact]
	public void BackKeyOpensTheExitDialog()
	{
		Play("MainMenu", "key Escape");
		Assert.True(Shown("ExitDialog") && Shown("ExitBG"));
		// Opening the exit dialog shows the start interstitial exactly once.
		Assert.Equal(new[] { StartAd }, MoPubAds.shown);
		// The purchase buttons are hidden while the exit dialog is up, and "nopressed" brings them
		// back.
		Assert.False(Shown("RemoveAdsButton") || Shown("RestoreButton"));
		Run("call MainMenuScreen nopressed");
		Assert.False(Shown("ExitDialog") || Shown("ExitBG"));
		Assert.True(Shown("RemoveAdsButton"));
		Run("call MainMenuScreen yespressed");
		Assert.True(Logged("Quit"));
	}

	[Fact]
	public void RemoveAdsOpensTheStoreAndBackReturns()
	{
		Play("MainMenu", "call MainMenuScreen RemoveAdsButton_OnClick");
		Assert.Equal("Store", Loaded);
		Assert.Equal(0, GameConstants.lastLevelIndex);
		Run("click BackButton");
		Assert.Equal("MainMenu", Loaded);
		Assert.True(Shown("MainMenuScreen"));
	}

	[Fact]
	public void RestoreAppliesOnlyBoughtProducts()
	{
		Play("MainMenu", "call MainMenuScreen RestoreButton_OnClick");
		Assert.True(Logged("PurchaseHandler: restored 0"));
		// With nothing in Billing.Bought, restore applies nothing and writes no prefs.
		Assert.Equal("", Prefs());
		Billing.Bought.Add(".unlockcars");
		Run("call MainMenuScreen RestoreButton_OnClick");
		Assert.Equal(1, PlayerPrefs.GetInt("unlockcars"));
	}

	[Theory]
	[InlineData(".removeads", "removeads=1")]
	[InlineData(".unlockall", "unlocked=1 unlockedlevels=10")]
	[InlineData(".unlockcars", "car0=1 car1=1 car2=1 car3=1 unlockcars=1")]
	[InlineData(".unlockeverything", "car0=1 car1=1 car2=1 car3=1 removeads=1 unlockcars=1 unlocked=1 unlockedlevels=10 unlockeverything=1")]
	[InlineData(".unknown", "")]
	public void MenuPurchaseListenerAppliesTheProduct(string id, string prefs)
	{
		Play("MainMenu", "call MainMenuScreen StoreSuccessfullPurchaseEventListener " + id);
		Assert.Equal(prefs, Prefs());
		// Only the two products whose prefs include removeads (.removeads and .unlockeverything)
		// expect the banner and the remove-ads button to go away.
		bool ads = !prefs.Contains("removeads");
		Assert.Equal(ads, MoPubAds.bannerMade);
		Assert.Equal(ads, Shown("RemoveAdsButton"));
	}

	[Fact]
	public void NextAndPrevShowEachCarWithItsPriceAndLock()
	{
		// Index 1 opens on the car screen, so the first Next moves from Car0 to Car1.
		GameConstants.lastLevelIndex = 1;
		Play("MainMenu", "click NextButton");
		Assert.True(Shown("Car1") && Shown("CarSpecs1") && Shown("PrevButton"));
		Assert.False(Shown("Car0") || Shown("CarSpecs0") || Shown("SelectButton"));
		Assert.True(Shown("LockSprite") && Shown("CarBuyButton"));
		// Car1 is locked at price 1000. The next car costs 3000 and is the last one, so NextButton
		// hides. The owned Car0 shows price "0".
		Assert.Equal("1000", TextOf("text_price"));
		Run("click NextButton");
		Assert.False(Shown("NextButton"));
		Assert.Equal("3000", TextOf("text_price"));
		Run("click PrevButton", "click PrevButton");
		Assert.True(Shown("Car0") && Shown("SelectButton") && Shown("NextButton"));
		Assert.False(Shown("PrevButton") || Shown("LockSprite") || Shown("CarBuyButton"));
		Assert.Equal("0", TextOf("text_price"));
	}

	[Fact]
	public void BuyPaysForTheCarOrOpensTheLockedDialog()
	{
		// 1500 cash buys Car1 at 1000, leaving 500 in both the pref and the label.
		PlayerPrefs.SetInt("totalcash", 1500);
		GameConstants.lastLevelIndex = 1;
		Play("MainMenu", "click NextButton", "click CarBuyButton");
		Assert.Equal(1, PlayerPrefs.GetInt("car1"));
		Assert.Equal(500, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal("500", TextOf("text_totalcash"));
		Assert.Equal("0", TextOf("text_price"));
		Assert.False(Shown("LockSprite") || Shown("CarBuyButton"));
		// Car2 costs 3000, more than the 500 left, so the locked dialog opens and no cash is
		// taken. BackButton is ignored while the dialog is up, and works again after OK.
		Run("click NextButton", "click CarBuyButton", "click BackButton");
		Assert.True(Shown("LockedDialog") && Shown("CarSelectionScreen"));
		Assert.Equal(500, PlayerPrefs.GetInt("totalcash"));
		Run("click LockedDialogOkButton", "click BackButton");
		Assert.False(Shown("LockedDialog"));
		Assert.True(Shown("MainMenuScreen"));
	}

	[Fact]
	public void SelectTakesAnOwnedCarToTheLevelScreen()
	{
		PlayerPrefs.SetInt("car1", 1);
		// SelectButton is hidden on a locked car, so the mistake is reached through its listener.
		Play("MainMenu", "click PlayButton", "click NextButton", "click NextButton", "call CarSelectionScreen SelectCarButton_ClickListener");
		Assert.True(Shown("LockedDialog"));
		// The locked dialog adds no ad; only the start interstitial is listed.
		Assert.Equal(new[] { StartAd }, MoPubAds.shown);
		Run("click LockedDialogOkButton", "click PrevButton", "click SelectButton");
		Assert.Equal(1, GameConstants.selectedCarIndex);
		// activeCar comes out one above selectedCarIndex here, 2 for 1.
		Assert.Equal(2, GameConstants.activeCar);
		Assert.True(Shown("LevelSelectionScreen"));
		Assert.False(Shown("CarSelectionScreen"));
	}

	[Fact]
	public void CarScreenBackAndUnlockAllButtons()
	{
		GameConstants.lastLevelIndex = 1;
		Play("MainMenu", "click NextButton", "click BackButton");
		Assert.True(Shown("MainMenuScreen"));
		Assert.False(Shown("CarSelectionScreen"));
		Run("click PlayButton");
		// Re-entering the car screen starts again at Car0 even though Car1 was shown before
		// leaving.
		Assert.True(Shown("Car0") && Shown("CarSpecs0") && Shown("SelectButton"));
		Assert.False(Shown("CarSpecs1"));
		Assert.Equal("0", TextOf("text_price"));
		Run("click UnlockAllButton");
		Assert.Equal("Store", Loaded);
		// Going to the store keeps lastLevelIndex at 1, so returning from the store reopens the
		// car screen.
		Assert.Equal(1, GameConstants.lastLevelIndex);
	}

	[Theory]
	[InlineData(".unlockcars", 0)]
	[InlineData(".unlockeverything", 1)]
	public void CarPurchaseOwnsEveryCar(string id, int everything)
	{
		GameConstants.lastLevelIndex = 1;
		Play("MainMenu", "click NextButton", "call CarSelectionScreen StoreSuccessfullPurchaseEventListener " + id);
		Assert.Equal("0", TextOf("text_price"));
		Assert.False(Shown("UnlockAllButton") || Shown("LockSprite") || Shown("CarBuyButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("car2"));
		// Both products own every car, but only .unlockeverything writes its own flag.
		Assert.Equal(everything, PlayerPrefs.GetInt("unlockeverything"));
		Run("click NextButton");
		Assert.Equal("0", TextOf("text_price"));
	}

	[Fact]
	public void TappingAnOpenLevelSelectsItAndALockedOneWarns()
	{
		GameConstants.lastLevelIndex = 2;
		Play("MainMenu", "click Level1");
		// The tapped open level gets the Hover marker as a child, and levelNo is one above the
		// level index.
		Assert.Equal("Level1", Obj("Hover").transform.parent.name);
		Assert.Equal("Level 1", TextOf("LevelText"));
		Assert.Equal(2, GameConstants.levelNo);
		Run("click Level2");
		Assert.True(Shown("LockedDialog"));
		// With the default prefs only Level0 and Level1 are open, so Level2 warns and levelNo
		// keeps its value.
		Assert.Equal(2, GameConstants.levelNo);
		Run("click LockedDialogOkButton");
		Assert.False(Shown("LockedDialog"));
	}

	[Theory]
	[InlineData(-200, -350)]
	[InlineData(-2000, -900)]
	[InlineData(250, -100)] // the release falls on the open Level0
	public void DraggingMovesTheStripClampedWithoutSelecting(int dx, float x)
	{
		GameConstants.lastLevelIndex = 2;
		Play("MainMenu", "drag LevelStrip " + dx);
		Assert.Equal(x, Obj("LevelStrip").transform.position.x);
		// A drag never selects a level, even when it is released over an open one.
		Assert.Equal(0, GameConstants.levelNo);
	}

	[Fact]
	public void FlyOpensControlsAndLevelScreenButtonsLeave()
	{
		GameConstants.lastLevelIndex = 2;
		Play("MainMenu", "click FlyButton", "click Level1");
		Assert.True(Shown("ControlsDialog"));
		// With the controls dialog up, tapping a level does not select it.
		Assert.Equal(0, GameConstants.levelNo);
		Run("click LevelBackButton");
		Assert.True(Shown("CarSelectionScreen"));
		Assert.False(Shown("LevelSelectionScreen"));
		foreach (string button in new[] { "UnlockAllButton", "UnlockNowButton" })
		{
			GameConstants.lastLevelIndex = 2;
			Play("MainMenu", "click " + button);
			Assert.Equal("Store", Loaded);
			// Both unlock buttons load the store and keep lastLevelIndex 2, so returning reopens
			// the level screen.
			Assert.Equal(2, GameConstants.lastLevelIndex);
		}
	}

	[Theory]
	[InlineData(".unlockall")]
	[InlineData(".unlockeverything")]
	public void LevelPurchaseOpensEveryLevel(string id)
	{
		GameConstants.lastLevelIndex = 2;
		Play("MainMenu", "click Level2", "call LevelStrip StoreSuccessfullPurchaseEventListener " + id);
		Assert.False(Shown("LockedDialog") || Shown("UnlockAllButton") || Shown("UnlockNowButton"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("LockSprite"));
		Assert.Equal(10, PlayerPrefs.GetInt("unlockedlevels"));
		Run("click Level5");
		// After the purchase Level5 is open, and levelNo is the index plus one, 6.
		Assert.Equal(6, GameConstants.levelNo);
	}

	[Fact]
	public void ControlButtonSavesControlsAndLoadsTheLevel()
	{
		PlayerPrefs.SetInt("unlockedlevels", 10);
		GameConstants.lastLevelIndex = 2;
		Play("MainMenu", "click Level3", "click FlyButton", "click TiltButton");
		Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
		// Level3 sets levelNo to 4. Tilt saves control mode 1 and loads the scene one below
		// levelNo, "level-3".
		Assert.Equal("level-3", Loaded);
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer, 1, "click UnlockAllButton", "BuyCarsButton", ".unlockcars", "car0=1 car1=1 car2=1 unlockcars=1")]
	[InlineData(RuntimePlatform.LinuxPlayer, 2, "click UnlockAllButton", "BuyLevelsButton", ".unlockall", "unlocked=1 unlockedlevels=10")]
	[InlineData(RuntimePlatform.Android, 0, "call MainMenuScreen RemoveAdsButton_OnClick", "BuyAllButton", "cpds_.unlockeverything", "car0=1 car1=1 car2=1 car3=1 removeads=1 unlockcars=1 unlocked=1 unlockedlevels=10 unlockeverything=1")]
	[InlineData(RuntimePlatform.IPhonePlayer, 0, "call MainMenuScreen RemoveAdsButton_OnClick", "BuyAdsButton", "cpds_.removeads", "removeads=1")]
	public void StoreButtonsBuyTheirProductAndTheMenuTakesIt(RuntimePlatform platform, int screen, string open, string button, string id, string prefs)
	{
		// Mobile platforms use the prefixed product ids and the Linux player uses the bare ones.
		Application.platform = platform;
		GameConstants.lastLevelIndex = screen;
		Play("MainMenu");
		string unpaid = Prefs();
		Run(open, "click " + button, "click BackButton");
		// With nothing bought the store logs a failed purchase and the prefs stay as they were
		// after opening.
		Assert.True(Logged("PurchaseHandler: " + id + " bought False"));
		Assert.Equal(unpaid, Prefs());
		Billing.Bought.Add(id);
		Run(open, "click " + button, "click BackButton");
		Assert.True(Logged("PurchaseHandler: " + id + " bought True"));
		// Once the id is in Billing.Bought, the same clicks apply the product, and coming back
		// hides the store buttons and every lock.
		Assert.Equal(prefs, Prefs());
		Assert.False(Shown("UnlockAllButton") || Shown("RemoveAdsButton") || Shown("LockSprite"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("LockSprite"));
	}

	[Fact]
	public void StoreBackReopensTheScreenOfLastLevelIndex()
	{
		GameConstants.lastLevelIndex = 2;
		Play("Store", "click BackButton");
		Assert.Equal("MainMenu", Loaded);
		// With lastLevelIndex 2, the back button in the store lands on the level screen.
		Assert.True(Shown("LevelSelectionScreen"));
		Assert.False(Shown("MainMenuScreen"));
	}

	[Theory]
	[InlineData(null, 9)]
	[InlineData(0, 10)]
	[InlineData(3, 7)]
	[InlineData(10, 0)]
	public void LevelsAboveUnlockedLevelsGetALock(int? unlocked, int locks)
	{
		if (unlocked != null)
			PlayerPrefs.SetInt("unlockedlevels", unlocked.Value);
		GameConstants.lastLevelIndex = 2;
		Play("MainMenu");
		// The lock count is 10 minus unlockedlevels, and a missing pref counts as 1 unlocked
		// level: null gives 9 locks, 3 gives 7.
		Assert.Equal(locks, GameObject.FindGameObjectsWithTag("LockSprite").Length);
		// Reads the level at index 10 minus the lock count, for example Level1 when there are 9
		// locks, and expects it to have no children.
		Assert.Equal(0, Obj("Level" + (10 - locks)).transform.childCount);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, "cpds_.unlockall", 1)]
	[InlineData(RuntimePlatform.IPhonePlayer, "cpds_.unlockall", 1)]
	[InlineData(RuntimePlatform.LinuxPlayer, ".unlockall", 1)]
	[InlineData(RuntimePlatform.Android, ".unlockall", 0)]
	[InlineData(RuntimePlatform.LinuxPlayer, "cpds_.unlockall", 0)]
	public void ListenersTakeOnlyTheirPlatformsProductIds(RuntimePlatform platform, string id, int unlocked)
	{
		Application.platform = platform;
		Billing.Bought.Add(id);
		Play("MainMenu", "call MainMenuScreen RestoreButton_OnClick");
		// A restored id counts only when its prefix matches the platform, so a bare id on Android
		// and a prefixed id on Linux unlock nothing.
		Assert.Equal(unlocked, PlayerPrefs.GetInt("unlocked"));
	}

	[Theory]
	[InlineData(0, "level-1")]
	[InlineData(1, "level-1")]
	[InlineData(2, "level-1")]
	[InlineData(5, "level-4")]
	[InlineData(11, "level-10")]
	public void ControlsDialogLoadsTheLevelBeforeLevelNo(int levelNo, string scene)
	{
		GameConstants.lastLevelIndex = 2;
		Play("MainMenu", "click FlyButton");
		// levelNo is set after the dialog opens, so the level screen's own selection is
		// overridden.
		GameConstants.levelNo = levelNo;
		Run("click SteeringButton");
		// Steering saves mode 0, and the default of -1 shows the pref was really written. The
		// scene is levelNo minus one with a floor of level-1: 5 gives level-4 and 0 through 2 give
		// level-1.
		Assert.Equal(0, PlayerPrefs.GetInt("Controls", -1));
		Assert.Equal(scene, Loaded);
	}
}
