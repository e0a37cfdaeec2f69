/*
 * Runs one level's play session in the scene. Start looks up HUD text, dialogs and buttons by
 * scene name, subscribes the click handlers and two static events, and starts a countdown shown as
 * 5:1. Update ticks the clock while the round is live and ends the round when it reaches zero.
 * MissionComplete, showGameOver and MissionFailed move cash into saved prefs and show the result
 * dialog. The pause, resume, restart, next and home handlers switch time scale, controls and map
 * camera together, and GameConstants holds the round state shared with other scripts.
 */
using System.Collections;
using UnityEngine;

public class Game : MonoBehaviour
{
    /// <summary>
    /// ss and mm form the countdown: the shown seconds are ss minus the timer's elapsed seconds,
    /// and CalculateTime adds 60 to ss each time it takes one from mm.
    /// </summary>
    private int ss;
    private int mm;
    public GameObject RaceButton;
    public GameObject BrakeButton;
    public GameObject MapCamera;
    private TextMesh text_gametime;
    private TextMesh text_gamecash;
    private TextMesh LevelNo;
    /// <summary>
    /// Cash earned in this round. It is added to GameConstants.totalCash and saved only on a win,
    /// and it is cleared on a loss or a restart.
    /// </summary>
    private int currentCash;
    /// <summary>
    /// The last whole-second count read from gameTimer, counting up from the start of the round.
    /// </summary>
    private int seconds;
    public Transform sc1;
    public Transform sc2;
    public Transform sc3;
    public Transform sc4;
    private Timer gameTimer;

    private Camera mapHudCamera;
    private PauseDialog pauseDialog;
    private GameOverDialog gameoverDialog;
    private DialogButton pauseButton;
    private DialogButton sirenButton;
    private GameObject siren;
    private DialogButton headLightsButton;
    private GameObject headLights;

    private GameObject Controllers;

    private GameObject[] paths;
    private ObjectiveDialog objectivesDialog;
    private RateUsDialog rateUsDialog;
    private MissionStatDialog missionDialog;

    public GameObject policeAnimation;

    public bool pause = false;
    public GameObject mainCamera;
    private AudioSource sirenSource;

    private void Start()
    {
        // With the remove-ads pref at 0, the banner is hidden during play; MissionComplete and
        // MissionFailed show it again.
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
        {
            MoPubAds.hideBanner();
        }
        // Falls back to the tagged scene object when none is assigned, and keeps it inactive until
        // MissionComplete starts it.
        if (policeAnimation == null)
        {
            Debug.Log("Finding PAnimation");
            policeAnimation = GameObject.FindGameObjectWithTag("PAnimation");
            policeAnimation.SetActive(false);
        }

        LevelNo = GameObject.Find("LevelNo").GetComponent<TextMesh>();
        // levelNo is zero-based, so index 0 shows Level 1. Reset below leaves levelNo untouched,
        // so it carries over from the previous scene.
        LevelNo.text = "Level " + (GameConstants.levelNo + 1);

        GameConstants.Reset();
        // Takes the second AudioSource on the main camera, so that camera needs at least two; the
        // siren button toggles this one.
        sirenSource = mainCamera.GetComponents<AudioSource>()[1];
        // Static events hold this instance until OnDisable removes the handlers; the police
        // animation's finish leads to the success dialog.
        AnimationManager.PoliceAnimationFinished += showGameOver;
        Point.DropPoint += SetPositionOnAnimationByDropPoint;

        missionDialog = GameObject.Find("MissionStatDialog").GetComponent<MissionStatDialog>();
        missionDialog.OnCompleteEvent += OnDialougComplete;

        // Time scale persists across scene loads, so a scene entered from a paused or frozen state
        // starts at normal speed.
        Time.timeScale = 1;

        pauseButton = (DialogButton)GameObject.Find("PauseButton").GetComponent<DialogButton>();
        pauseButton.TouchDown_Click_Event += PauseButtonClickListener;
        siren = GameObject.Find("Siren");
        sirenButton = (DialogButton)GameObject.Find("SirenButton").GetComponent<DialogButton>();
        sirenButton.TouchDown_Click_Event += SirenButtonClickListener;

        headLightsButton = (DialogButton)GameObject.Find("headLightsButton").GetComponent<DialogButton>();
        headLightsButton.TouchDown_Click_Event += HeadLightButtonClickListener;
        headLights = GameObject.Find("HeadLight");

        pauseDialog = GameObject.Find("PauseDialog").GetComponent<PauseDialog>();
        pauseDialog.ResumeButton.TouchDown_Click_Event += ResumeButtonClickListener;
        pauseDialog.RestartButton.TouchDown_Click_Event += RestartButtonClickListener;
        pauseDialog.HomeButton.TouchDown_Click_Event += HomeButtonClickListener;

        pauseDialog.SetActive(false);

        Controllers = GameObject.Find("Controller");

        gameoverDialog = GameObject.Find("GameOverDialog").GetComponent<GameOverDialog>();
        // Restart and home are wired on both the pause dialog and this dialog, so the same
        // handlers serve both; the pause flag tells them apart.
        gameoverDialog.RestartButton.TouchDown_Click_Event += RestartButtonClickListener;
        gameoverDialog.NextButton.TouchDown_Click_Event += NextButtonClickListener;
        gameoverDialog.HomeButton.TouchDown_Click_Event += HomeButtonClickListener;
        gameoverDialog.SetActive(false);

        rateUsDialog = GameObject.Find("RateUsDialog").GetComponent<RateUsDialog>();
        rateUsDialog.RateUsButton.TouchDown_Click_Event += RateusButton_OnClickListener;
        rateUsDialog.RateLaterButton.TouchDown_Click_Event += RateLaterButton_OnClickListener;
        rateUsDialog.SetActive(false);

        text_gametime = (TextMesh)GameObject.Find("text_gametime").GetComponent<TextMesh>();
        text_gamecash = (TextMesh)GameObject.Find("text_gamecash").GetComponent<TextMesh>();

        // Sets the Black overlay to fully transparent black so the scene starts uncovered.
        GameObject.Find("Black").GetComponent<Renderer>().material.color = (new Color(0, 0, 0, 0));

        // Countdown start: mm 5 and ss 1 show 5:1 at elapsed 0. RestartButtonClickListener repeats
        // these values.
        mm = 5;
        ss = 1;

        // Read after GameConstants.Reset, which zeroes totalCash.
        GameConstants.totalCash = PlayerPrefs.GetInt("totalcash", 0);
        text_gamecash.text = GameConstants.totalCash + string.Empty;
        currentCash = 0;
        // Clones the scene's Timer object for this round; the clock in Update reads its elapsed
        // seconds.
        gameTimer = CreateTimer(4);
        gameTimer.StartTimer();

        mapHudCamera = GameObject.Find("Map HUD Camera").GetComponent<Camera>();
        // Kept off only until CrossButtonClick below turns it on together with the controls.
        mapHudCamera.enabled = false;

        objectivesDialog = GameObject.Find("ObjectiveDialog").GetComponent<ObjectiveDialog>();

        objectivesDialog.SetActive(true);
        // Called with null to close the objective dialog at once, which turns on the map camera
        // and controls and sets time scale to 1; the mission dialog then shows the objective text.
        CrossButtonClick(null);
        showObjectivesFirstTime();
    }

    /// <summary>
    /// Shows the current objective over a frozen game: controls stay off and time scale stays 0
    /// until the cross button calls CrossButtonClick. The click handler is added here, not in
    /// Start.
    /// </summary>
    public void ShowObjectiveDialog()
    {
        Objectives o = GameObject.Find("Objectives").GetComponent<Objectives>();
        objectivesDialog.CrossButton.TouchDown_Click_Event += CrossButtonClick;
        objectivesDialog.SetActive(true);
        objectivesDialog.SetText(o.GetObjectiveTitle());
        Controllers.SetActive(false);
        Time.timeScale = 0;
    }

    public void SetPositionOnAnimationByDropPoint(GameObject obj)
    {
        Debug.Log("Dropped At Location Name: " + obj.transform.name);
    }

    /// <summary>
    /// Maps the one-based level number to its objective text: levels 8 and 10 fuel the car, 11 and
    /// 12 repair it, and every other level from 1 to 15 picks up the agent. Any other number passes
    /// an empty string.
    /// </summary>
    public void showObjectivesFirstTime()
    {
        missionDialog.SetActive(true);
        string obj = string.Empty;
        int currentLevel = GameConstants.levelNo + 1;
        switch (currentLevel)
        {
            case 1:
                obj = "Pick The Agent";
                break;

            case 2:
                obj = "Pick The Agent";
                break;

            case 3:
                obj = "Pick The Agent";
                break;

            case 4:
                obj = "Pick The Agent";
                break;

            case 5:
                obj = "Pick The Agent";
                break;

            case 6:
                obj = "Pick The Agent";
                break;

            case 7:
                obj = "Pick The Agent";
                break;

            case 8:
                obj = "Fuel the Car";
                break;

            case 9:
                obj = "Pick The Agent";
                break;

            case 10:
                obj = "Fuel the Car";
                break;

            case 11:
                obj = "Repair the Car";
                break;

            case 12:
                obj = "Repair the Car";
                break;

            case 13:
                obj = "Pick The Agent";
                break;

            case 14:
                obj = "Pick The Agent";
                break;

            case 15:
                obj = "Pick The Agent";
                break;

            default: break;
        }
        missionDialog.ShowCurrentObjective(obj);
    }

    /// <summary>
    /// Subscribed to the mission dialog's completion in Start; it only logs.
    /// </summary>
    private void OnDialougComplete(GameObject sender)
    {
        Debug.Log("on object dialouge complete");
    }

    /// <summary>
    /// Closes the objective dialog and restores play: map camera and controls on, time scale back
    /// to 1. Start calls it with null, so it must not use sender.
    /// </summary>
    public void CrossButtonClick(GameObject sender)
    {
        mapHudCamera.enabled = true;
        objectivesDialog.SetActive(false);
        Controllers.SetActive(true);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Adds to the round's cash. The label is set to the saved total here, but Update rewrites it
    /// with currentCash on the next frame while the clock runs.
    /// </summary>
    public void SetCash(int cash)
    {
        currentCash += cash;
        text_gamecash.text = GameConstants.totalCash + string.Empty;
    }

    // Update is called once per frame
    private void Update()
    {
        // The clock runs only in career mode, before game over, and while the pause button is
        // shown. isGameOver stops this block after the first time-up, until GameConstants.Reset
        // clears it.
        if (!GameConstants.isGameOver && pauseButton.gameObject.activeSelf && GameConstants.CurrentGameMode == GameMode.CareerMode)
        {
            CalculateTime();

            // Seconds are not padded: mm 4, ss 61 and elapsed 4 show 4:57.
            text_gametime.text = mm + ":" + (ss - seconds);
            text_gamecash.text = currentCash + string.Empty;

            // Time is up when mm is 0 and ss minus seconds is 0. With the start values this
            // happens at 301 elapsed seconds, after five roll-overs at 1, 61, 121, 181 and 241.
            if ((mm + (ss - seconds)) <= 0)
            {
                Controllers.SetActive(false);
                GameConstants.isGameOver = true;

                // Copies the time and cash before MissionFailed clears currentCash.
                gameoverDialog.time.text = text_gametime.text + string.Empty;
                gameoverDialog.cash.text = currentCash + string.Empty;
                // State 1 plays only the time-up animation; the failed dialog itself appears three
                // seconds later through timeoncomplete.
                gameoverDialog.ShowLevelFailed(1, gameObject);

                StartCoroutine(timeoncomplete(3));
                MissionFailed();
            }
        }

        if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, and the time-up path leaves time scale at 1, so the wait
    /// lasts about three real seconds.
    /// </summary>
    private IEnumerator timeoncomplete(float time)
    {
        yield return new WaitForSeconds(time);
        gameoverDialog.timeoncomplete();
    }

    /// <summary>
    /// Rolls a minute into the seconds counter when the shown seconds reach 0. At mm 5, ss 1 and
    /// elapsed 1, ss becomes 61 and mm becomes 4, shown as 4:60. At mm 0 nothing changes, which
    /// leaves Update's zero check to end the round.
    /// </summary>
    public void CalculateTime()
    {
        seconds = gameTimer.GetElapsedTime();
        int secsSubs = ss - seconds;
        if (secsSubs == 0)
        {
            if (mm != 0)
            {
                ss += 60;
                mm -= 1;
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Banks the round's cash, saves the unlock and the cash, and ends the round. Levels 0, 5 and
    /// 13 show the success dialog at once; the others first play the police animation, whose finish
    /// event calls showGameOver.
    /// </summary>
    public void MissionComplete()
    {
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
        {
            MoPubAds.showBanner();
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
        GameConstants.totalCash += currentCash;
        Debug.Log(GameConstants.totalCash);

        Objectives o = GameObject.Find("Objectives").GetComponent<Objectives>();
        o.NextLevel();
        // Stops the clock in Update, so time-up can no longer fire after a win.
        GameConstants.isGameOver = true;
        // One more than levelNo as read after Objectives.NextLevel runs, e.g. levelNo 2 stores 3
        // if the saved value is lower.
        int value = (GameConstants.levelNo + 1);
        // The unlock is saved only when a new level is reached; the cash is saved on every win.
        if (PlayerPrefs.GetInt("unlockedlevels") < value)
        {
            PlayerPrefs.SetInt("unlockedlevels", value);
        }
        PlayerPrefs.SetInt("totalcash", GameConstants.totalCash);
        PlayerPrefs.Save();

        Controllers.SetActive(false);
        Debug.Log("loaded Level: " + GameConstants.levelNo);

        switch (GameConstants.levelNo)
        {
            case 0:
            case 5:
            case 13:
                showGameOver();
                break;

            default:
                // showGameOver runs later, from the AnimationManager.PoliceAnimationFinished
                // subscription made in Start.
                policeAnimation.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Fills the success dialog; the time and cash texts must be copied before currentCash is
    /// cleared below.
    /// </summary>
    public void showGameOver()
    {
        Debug.Log("------- shwowing Game Over Dialouge -------");
        policeAnimation.SetActive(false);
        gameoverDialog.ShowLevelSuccess();
        gameoverDialog.time.text = text_gametime.text + string.Empty;
        gameoverDialog.cash.text = currentCash + string.Empty;
        gameoverDialog.total_cash.text = GameConstants.totalCash + string.Empty;
        //RateUsDialog use counting
        currentCash = 0;
        // A value of -1 means the player already rated, so the dialog never shows again; other
        // values go through ShowRateUsDialog's alternation.
        if (PlayerPrefs.GetInt("rateus", 0) != -1)
        {
            ShowRateUsDialog();
        }

        if (Application.platform == RuntimePlatform.Android
           || (Application.platform == RuntimePlatform.IPhonePlayer && GameConstants.isAdsEnabled))
        {
            if (GameConstants.isAdsEnabled)
            {
               
            }
        }

        mapHudCamera.enabled = false;
    }

    /// <summary>
    /// Clears the round's cash without adding it to totalCash, so a lost round earns nothing.
    /// </summary>
    public void MissionFailed()
    {
        gameoverDialog.time.text = text_gametime.text + string.Empty;
        gameoverDialog.cash.text = currentCash + string.Empty;

        currentCash = 0;
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
        {
            MoPubAds.showBanner();
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
        mapHudCamera.enabled = false;
    }

    /// <summary>
    /// Freezes the game with time scale 0. The pause flag makes restart and home show an
    /// interstitial when they are pressed from this dialog.
    /// </summary>
    public void PauseButtonClickListener(GameObject sender)
    {
        pause = true;
        Time.timeScale = 0;
        pauseDialog.SetActive(true);
        Controllers.SetActive(false);

        mapHudCamera.enabled = false;
    }

    public void SirenButtonClickListener(GameObject obj)
    {
        Debug.Log("turning siren on/off");
        siren.SetActive(!siren.activeSelf);

        // Uses Unity's null check on the component. The audio is toggled apart from the siren
        // object, so each keeps its own state.
        if (sirenSource)
            sirenSource.enabled = !sirenSource.enabled;
    }

    public void HeadLightButtonClickListener(GameObject obj)
    {
        Debug.Log("turning headLights on/off");
        if (headLights.activeSelf)
        {
            headLights.SetActive(false);
        }
        else
        {
            headLights.SetActive(true);
        }
    }

    /// <summary>
    /// Undoes each step of PauseButtonClickListener.
    /// </summary>
    public void ResumeButtonClickListener(GameObject sender)
    {
        pause = false;
        pauseDialog.SetActive(false);
        Controllers.SetActive(true);
        Time.timeScale = 1;

        mapHudCamera.enabled = true;
    }

    public void HomeButtonClickListener(GameObject sender)
    {
        if (pause)
        {
            if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
            {
                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            }
            Debug.Log("Into Pause");
        }
        pause = false;
        Debug.Log("Into LevelEnd");
        // Time scale is restored before loading, since a paused scale of 0 would carry into the
        // main menu.
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    public void RestartButtonClickListener(GameObject sender)
    {
        Debug.Log("Restart()");
        if (pause)
        {
            if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
            {
                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            }
            Debug.Log("Into Pause");
        }
        pause = false;
        Debug.Log("Into LevelEnd");
        // Restart resets state, the clock and the timer in place without reloading the scene.
        gameoverDialog.controlDialog.SetActive(true);
        Time.timeScale = 1;
        // Reset zeroes totalCash and clears isGameOver, so the saved total is read back next and
        // Update resumes the clock.
        GameConstants.Reset();
        GameConstants.totalCash = PlayerPrefs.GetInt("totalcash", 0);
        currentCash = 0;
        // Same start values as in Start, shown as 5:1.
        mm = 5;
        ss = 1;
        // The timer is reset and restarted so elapsed seconds count from 0 against the new ss.
        gameTimer.reset();
        gameTimer.StartTimer();
    }

    public void NextButtonClickListener(GameObject sender)
    {
        Time.timeScale = 1;
        GameConstants.Reset();
        GameConstants.levelNo++;
        // Clamps to totalLevels - 1, the last zero-based index.
        if (GameConstants.levelNo >= GameConstants.totalLevels)
        {
            // With totalLevels 10, levelNo 9 becomes 10 and is set back to 9, which reloads
            // level-9.
            GameConstants.levelNo = GameConstants.totalLevels - 1;
        }
        gameTimer.reset();
        // Loads the scene named level- plus the index, e.g. level-3; the lines below still run in
        // this call.
        MoveToNextLevel();
        currentCash = 0;

        gameoverDialog.SetActive(false);
        pauseDialog.SetActive(false);
        Controllers.SetActive(false);
        gameoverDialog.controlDialog.SetActive(true);
    }

    public void MoveToNextLevel()
    {
        Application.LoadLevel("level-" + GameConstants.levelNo);
    }

    /// <summary>
    /// Shows the dialog on every second call: a stored 1 becomes 0 and shows it, and anything else
    /// becomes 1 and shows nothing. While the dialog is up, the game over buttons are disabled
    /// until a rate-us button enables them.
    /// </summary>
    public void ShowRateUsDialog()
    {
        if (PlayerPrefs.GetInt("rateus", 0) == 1)
        {
            PlayerPrefs.SetInt("rateus", 0);
            gameoverDialog.Disable();
            rateUsDialog.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("rateus", 1);
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Stores -1 so showGameOver never calls ShowRateUsDialog again.
    /// </summary>
    public void RateusButton_OnClickListener(GameObject sender)
    {
        AGameUtils.rateUsLink();
        rateUsDialog.SetActive(false);
        PlayerPrefs.SetInt("rateus", -1);
        PlayerPrefs.Save();
        gameoverDialog.Enable();
    }

    /// <summary>
    /// Storing 0 restarts the alternation: the next win sets 1, and the win after that shows the
    /// dialog.
    /// </summary>
    public void RateLaterButton_OnClickListener(GameObject sender)
    {
        rateUsDialog.SetActive(false);
        gameoverDialog.Enable();
        PlayerPrefs.SetInt("rateus", 0);
        PlayerPrefs.Save();
        if (Application.platform != RuntimePlatform.Android && Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ////Do noting
        }
    }

    /// <summary>
    /// Instantiate copies the scene object found by name, so an active Timer object must exist in
    /// the scene; the delay is passed straight to SetTimeDuration.
    /// </summary>
    private Timer CreateTimer(int delay_)
    {
        var instance = (GameObject)Instantiate(GameObject.Find("Timer").gameObject, Vector3.zero, Quaternion.identity);
        Timer timer = (Timer)instance.GetComponent("Timer");
        timer.SetTimeDuration(delay_);
        return timer;
    }

    /// <summary>
    /// Static events outlive the scene, so the handlers are removed here; otherwise a later event
    /// would call into this destroyed instance.
    /// </summary>
    private void OnDisable()
    {
        AnimationManager.PoliceAnimationFinished -= showGameOver;
        Point.DropPoint -= SetPositionOnAnimationByDropPoint;
        print("Game script was removed");
    }
}
