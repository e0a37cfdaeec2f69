/*
 * Runs the main menu scene. On enable it shows two canvas overlays and, unless the remove-ads
 * preference is set, starts a banner and preloads two interstitials. Start hooks up click events,
 * starts looping scale animations and, on Android only, creates a native exit dialog. Purchase
 * callbacks turn product ids into PlayerPrefs unlock flags, and mission buttons check per-level
 * PlayerPrefs keys before they can be selected. Escape opens an exit dialog, which nopressed
 * closes and yespressed answers by quitting.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{

    private DialogButton button_likeit;
    private DialogButton button_notnow;

    private DialogButton removeAdsButton;
    private DialogButton restoreButton;
    private AndroidJavaClass exitClass;
    private AndroidJavaObject exitClassObject;
    public GameObject exitdialog;
    
    private GameObject lockedMissionDialog;
	
    private GameObject selectedMission;
   
    private TextMesh text_cash;
    private TextMesh text_rank;

    /// <summary>
    /// index is the level number used to build the mission unlock key and the selected level name;
    /// both start at 1.
    /// </summary>
    private int index = 1, missionIndex = 1;
    private GameObject ButtonSoundObject;

    private GameObject PlayButton;

    private SceneSwitcher sceneSwitcher;
    private GameObject Logo;
    public GameObject removeAdss, restore;
    public PurchaseHandler p;
    

    private void OnApplicationQuit()
    {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
    }

    private void Awake ()
    {
       
        GameConstants.isAdsEnabled = true;
        // Only an exact stored value of 1 turns ads off; a missing key defaults to 0 and leaves
        // ads on.
        if (PlayerPrefs.GetInt("removeads", 0) == 1) GameConstants.isAdsEnabled = false;
    }

    private void OnEnable()
    {
        print("On Enable MainMenu");
        // GetInt without a default returns 0 for a missing key, so ad content is shown until the
        // remove-ads preference is written as 1.
        if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs)==0)
        GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(true);

        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
        {
            // The banner starts first and both interstitials are preloaded, so Update can later
            // show the start interstitial with no load delay.
            MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.BottomLeft);
            MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
            MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        }
    }
    void OnDisable()
    {
    }
    void Start()
    {
        // Every object here is found by name, so a renamed scene object makes the lookup return
        // null and the next call throws.
        sceneSwitcher = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
        restore.SetActive(true);
        PlayButton = GameObject.Find("PlayButton");
        PlayButton.GetComponent<DialogButton>().TouchDown_Click_Event += playButton_OnClickListener;
        GameObject.Find("MoreButton").GetComponent<DialogButton>().TouchDown_Click_Event += moreButton_OnClickListener;
        GameObject.Find("FeedbackButton").GetComponent<DialogButton>().TouchDown_Click_Event += feedbackButton_OnClickListener;

        ButtonSoundObject = GameObject.Find("ButtonSoundObject");
        
        Logo = GameObject.Find("Logo");
        // Because of ignoretimescale the logo keeps bouncing even while Time.timeScale is 0, and
        // pingPong keeps it scaling back and forth.
        iTween.ScaleTo(Logo, iTween.Hash("x", 0.35f, "y", 0.35f, "z", 0.35f, "time", 3.0f, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutBounce, "looptype", iTween.LoopType.pingPong));

        // Stopping any running tweens on the button first keeps a second ScaleTo from stacking on
        // an older one.
        iTween.Stop(PlayButton);
        iTween.ScaleTo(PlayButton, iTween.Hash("name", "play", "x", 0.35f, "y", 0.35f, "z", 0.35f, "time", 1.0f, "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutBack, "looptype", iTween.LoopType.pingPong));

        Debug.Log("*******   Ads Enabled " + GameConstants.isAdsEnabled);

        PlayerPrefs.Save();

        if (Application.platform == RuntimePlatform.Android)
        {

            // AndroidJavaClass needs the Java runtime, so this native call is made only when the
            // platform check passes.
            exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
            exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
            exitClassObject.Call("CreateExitDialog");

        }
    }
    public void RemoveAdsButton_OnClick(GameObject sender)
    {
        // lastLevelIndex is reset to 0 before the Store scene loads.
        GameConstants.lastLevelIndex = 0;
        Application.LoadLevel("Store");
        GameObject.Find("ButtonSoundObject").GetComponent<AudioSource>().Play();
    }

    public void RestoreButton_OnClick(GameObject sender)
    {
        p.Restore();
    }
	


    public void StoreSuccessfullPurchaseEventListener(string productId)
    {
        string packagename = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            packagename = GameConstants.packageNameForInApp;
        }
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		
            packagename = GameConstants.packageNameForInApp;
		}
        Debug.Log("**** MainMenu:  PurchaseSuccessfullEventListener:-" + productId + "-");

        // Product ids are the package name plus a suffix; for example, package p buying
        // p.unlockeverything matches this branch and the next three as well, so that one purchase
        // applies every unlock.
        if (productId == packagename + ".removeads" || productId == packagename + ".unlockeverything")
        {
            GameConstants.DisableAds();

            if (GameObject.Find("RemoveAdsButton") != null)
            {
                GameObject.Find("RemoveAdsButton").SetActive(false);
            }
        }

        if (productId == packagename + ".unlockall" || productId == packagename + ".unlockeverything")
        {

            PlayerPrefs.SetInt("unlockedlevels", GameConstants.totalLevels);
            PlayerPrefs.SetInt("unlocked", 1);
            PlayerPrefs.Save();
        }
        if (productId == packagename + ".unlockcars" || productId == packagename + ".unlockeverything")
        {
            // This writes car0 through car3, four keys in all, each set to 1.
            for (int i = 0; i < 4; i++)
            {
                PlayerPrefs.SetInt("car" + i, 1);
            }
            PlayerPrefs.SetInt("unlockcars", 1);
            PlayerPrefs.Save();
        }
        if (productId == packagename + ".unlockeverything")
        {

            PlayerPrefs.SetInt("unlockeverything", 1);
            PlayerPrefs.Save();
        }

        // The restore button is hidden only on iPhone and only when GameConstants reports restore
        // as disabled; the Unity null check skips a missing or destroyed object.
        if (GameConstants.isRestoreButtonDisabled())
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                if (restore)
                    restore.SetActive(false);


    }

    private void missionSelectionButton_OnClickListener(GameObject sender)
    {
        PlayButtonSound();
        int buttonIndex = sender.GetComponent<DialogButton>().Tagging;
        // The key joins the level and the button's Tagging value; with index 1 and Tagging 3 it
        // reads l1m3, and only a stored 1 counts as unlocked.
        if (PlayerPrefs.GetInt("l" + index + "m" + buttonIndex) == 1)
        {
            GameConstants.levelNo = index;
            // The previous selection goes back to normal before the sender is marked, so only one
            // mission shows as selected.
            selectedMission.GetComponent<DialogButton>().Normal();
            sender.GetComponent<DialogButton>().Selected();
            selectedMission = sender;

        }
        else
        {
            sender.GetComponent<DialogButton>().Normal();
            lockedMissionDialog.SetActive(true);
            // While the locked dialog is open, every object tagged Button is made inactive;
            // lockedMissionOkButton_OnClickListener turns them back on.
            GameObject[] Buttons = GameObject.FindGameObjectsWithTag("Button");
            for (int i = 0, count = Buttons.Length; i < count; i++)
            {
                Buttons[i].gameObject.GetComponent<DialogButton>().SetActive(false);
            }
        }
    }

    public void lockedMissionOkButton_OnClickListener(GameObject sender)
    {
        PlayButtonSound();
        GameObject[] Buttons = GameObject.FindGameObjectsWithTag("Button");
        int count = Buttons.Length;
        // The dialog is hidden before the tagged buttons are re-enabled.
        lockedMissionDialog.SetActive(false);
        for (int i = 0; i < count; i++)
        {
            Buttons[i].gameObject.GetComponent<DialogButton>().SetActive(true);
        }
    }

    public void RateusButton_OnClickListener(GameObject sender)
    {
        AGameUtils.rateUsLink();
        GameObject.Find("ButtonSoundObject").GetComponent<AudioSource>().Play();
    }
    void Update()
    {
        // This runs every frame, so the remove-ads button disappears as soon as the preference
        // turns 1, even in the middle of a session.
        if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs)==1)
        {
            if(removeAdss.activeSelf==true)
            removeAdss.SetActive(false);
        }
        // On Android the back button arrives as KeyCode.Escape, so pressing back opens the exit
        // dialog.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
            {
                // The interstitial is shown and both canvas overlays are hidden so they do not sit
                // over the exit dialog.
                MoPubAds.showAd(MoPubAds._interstitialOnStartId);
                GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(false);
                GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(false);
            }
            exitdialog.SetActive(true);
            exitBG.SetActive(true);
        }
    }


    private void playButton_OnClickListener(GameObject obj)
    {
        // Both canvas overlays are hidden before the scene change, the same way the exit path
        // hides them.
        GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(false);
        sceneSwitcher.LoadCarSelectionScene( sceneSwitcher.GetMainMenuScene());

        PlayButtonSound();
    }

    private void GameStartButton_OnClickListener(GameObject sender)
    {
        PlayButtonSound();
        // With index 1 this stores Level1, and it is saved before WeaponSelectionScene loads.
        PlayerPrefs.SetString("selectedLevel", "Level" + index);
        PlayerPrefs.Save();
        Application.LoadLevel("WeaponSelectionScene");
    }



    private void storeButton_OnClickListener(GameObject sender)
    {
        sceneSwitcher.LoadCarSelectionScene( sceneSwitcher.GetMainMenuScene());

        PlayButtonSound();
    }

    private void moreButton_OnClickListener(GameObject obj)
    {
        print("More Apps");
        PlayButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en");
    }

    private void feedbackButton_OnClickListener(GameObject obj)
    {
        print("Feedback");
        AGameUtils.SendFeedbackMail();
        GameObject.Find("ButtonSoundObject").GetComponent<AudioSource>().Play();
    }

    private void PlayButtonSound()
    {
        GameObject.Find("ButtonSoundObject").GetComponent<AudioSource>().Play();
    }

    public GameObject exitBG;
    /// <summary>
    /// Undoes what the Escape handler did: it hides the dialog and its background and brings the
    /// overlays back when ads are on.
    /// </summary>
    public void nopressed()
    {
        exitdialog.SetActive(false);
        exitBG.SetActive(false);
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
        GameObject.Find("Canvas").transform.GetChild(0 ).gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(true);
        GameObject.Find("ButtonSoundObject").GetComponent<AudioSource>().Play();
    }
    public void yespressed()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
        GameObject.Find("ButtonSoundObject").GetComponent<AudioSource>().Play();
    }

}
