/*
 * Holds game state as static fields shared by every scene and script, so it survives scene loads.
 * Reset clears the per-round flags and the cash, while levelNo and the other fields keep their
 * values until set. The two methods read and write ad and unlock prefs.
 */
using UnityEngine;

public static class GameConstants
{
    public static bool isGameOver;
    public static bool isGamePaused;
    public static bool isMissionFailed;
    public static bool isMissionCompleted;
    public static bool isCrashed;
    public static bool isShowingObjective;
    public static int totalCash;
    public static int rateUsCounter;
    public static bool isSirenActive;
    public static bool isLightActive;
    public static bool isFirstRun;

    public static int mm;
    public static int levelNo;
    public static int timesPlayed;
    public static int selectedCarIndex;
    public static int lastLevelIndex;
    public static bool purchasingWeapon;
    public static string packageNameForInApp = "cpds_";
    public static bool isAdsEnabled = true;

    public static int activeCar = 1;
    public static int transCheck = 1;
    public static int ss = 20;
    public static int totalLevels = 10;
    public static int adMobInterstiailCount = 2;
    public static bool liftOnCheck = false;
    public static bool firstObjCleared = false;
    public static bool secondObjCleared = false;
    public static bool thirdObjCleared = false;
    public static string thirdObjCar;
    public static GameMode CurrentGameMode = GameMode.CareerMode;

    /// <summary>
    /// True when remove-ads, unlocked and car unlock are all 1, or when unlock-everything is 1;
    /// unset keys read as 0.
    /// </summary>
    public static bool isRestoreButtonDisabled()
    {
        return ((PlayerPrefs.GetInt("removeads") == 1 && PlayerPrefs.GetInt("unlocked") == 1 && PlayerPrefs.GetInt("unlockcars", 0) == 1) || PlayerPrefs.GetInt("unlockeverything", 0) == 1);
    }

    public static void DisableAds()
    {
        PlayerPrefs.SetInt("removeads", 1);
        PlayerPrefs.Save();
        isAdsEnabled = false;
        MoPubAds.hideBanner();
        MoPubAds.destroyBanner();
    }

    /// <summary>
    /// Zeroes totalCash, so callers reload it from the totalcash pref afterwards; levelNo is left
    /// as is.
    /// </summary>
    public static void Reset()
    {
        isGameOver = false;
        isCrashed = false;
        isGamePaused = false;
        isMissionFailed = false;
        isMissionCompleted = false;
        totalCash = 0;
        Time.timeScale = 1;
    }
}
