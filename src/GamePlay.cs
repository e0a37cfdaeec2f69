/*
 * Runs one level's play screen. On load it restores normal time, sets siren, lights, car model and
 * control scheme from stored settings, clears the shared mission flags in GameConstants and starts
 * a cloned Timer. Update polls those static flags each frame. The first time one is set, it
 * freezes time and shows the complete or failed layer, and MissionComplete then awards cash and
 * unlocks the next level in PlayerPrefs. The other public methods serve buttons such as pause,
 * resume, restart, next level, menu, rating and the toggles, and several show a MoPubAds
 * interstitial first.
 */
using UnityEngine;
using System.Diagnostics;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    public GameObject pauseLayer;
    public GameObject levelCompLayer;
    public Text levelCompCash;
    public Text levelCompTime;
    public Text levelCompTotal;
    public GameObject levelFailLayer;
    public Text levelFailCash;
    public Text levelFailTime;
    public Text levelFailTotal;
    public GameObject controllers;
    public Text gameCash;
    public Text gameTime;
    public GameObject ObjDialog;
    public Text objText;
    public GameObject[] cars;
    public GameObject sirens;
    public GameObject lights;
    public GameObject steerControls;
    public GameObject tiltControls;
    public GameObject rateUsDialog;

   /// <summary>
   /// Latches after the first mission result so the end-of-level work in Update runs once per scene
   /// load, not every frame.
   /// </summary>
   private bool stopUpdate = false;
   private int currentCash = 0;
   /// <summary>
   /// ss and mm are changed only in CalculateTime, which adds 60 to ss while taking 1 from mm;
   /// nothing shown sets their starting values.
   /// </summary>
   private int ss;
   private int mm;
   private Timer gameTimer;
   private int seconds;

    private void Awake()
    {
      // Awake runs before Start, so the end-of-level interstitial starts loading early enough for
      // the result screens and the restart and menu buttons to show it.
      MoPubAds.hideBanner();
      MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
    }
    // Use this for initialization
    void Start ()
   {
       // Time.timeScale is global and survives scene loads, so without this a level loaded from
       // the frozen end screen or pause would stay frozen.
       Time.timeScale = 1.0f;

       // Each toggle flips the stored GameConstants flag and sets the object to match, so a flag
       // carried in as false shows the object and becomes true.
       sirenToggle();
       lightsToggle();
       showActiveCar();
       toggleControllers(); 
       // Update polls these static flags; left set, a result from the previous level would end
       // this one on its first frame.
       GameConstants.isMissionCompleted = false;
       GameConstants.isMissionFailed = false;
       GameConstants.isFirstRun = true;
       GameConstants.firstObjCleared = false;
       GameConstants.secondObjCleared = false;

       gameTimer = CreateTimer(4);
       gameTimer.StartTimer();        
   }

    public void rateTheGame()
    {
        AGameUtils.rateUsLink();
        // Storing 1 under rateus stops MissionComplete from showing the rating dialog again.
        PlayerPrefs.SetInt("rateus",1);
        rateUsDialog.SetActive(false);
    }

    public void dismissRateDialog()
    {
        rateUsDialog.SetActive(false);

    }

   public void toggleControllers()
   {
      // A value of 1 picks tilt; 0, a missing key or any other value falls back to steering.
      switch(PlayerPrefs.GetInt("Controls",0))
      {

      case 0:
         steerControls.SetActive(true);
         tiltControls.SetActive(false);
         break;
      case 1:
         steerControls.SetActive(false);
         tiltControls.SetActive(true);
         break; 
      default:
         steerControls.SetActive(true);
         tiltControls.SetActive(false);
         break;

      }
   }

    public void showActiveCar()
   {
      UnityEngine.Debug.Log("activeCar: " + GameConstants.activeCar);
      // Values 1 to 3 map to cars indexes 0 to 2 and any other value shows the first car, so cars
      // needs at least three entries.
      switch(GameConstants.activeCar)
      {

      case 1:
         cars[0].SetActive(true);
         cars[1].SetActive(false);
         cars[2].SetActive(false);

         break;
      case 2:
         cars[0].SetActive(false);
         cars[1].SetActive(true);
         cars[2].SetActive(false);

         break; 
      case 3:
         cars[0].SetActive(false);
         cars[1].SetActive(false);
         cars[2].SetActive(true);

         break; 
      default:
         cars[0].SetActive(true);
         cars[1].SetActive(false);
         cars[2].SetActive(false);

         break;


      }
   }


   public void CalculateTime()
   { 
      // Example: with ss at 30 and 30 seconds elapsed the difference is 0, so if mm is 2 then ss
      // becomes 90 and mm 1; with mm at 0 the method returns with no change.
      seconds = gameTimer.GetElapsedTime();
      var currentSecond = ss - seconds;
      
      if (currentSecond==0)
      {
         
         if(mm!=0)
         {
            ss = ss+60; 
            mm--;
         }
        else
         {
            return;
              
         }
         
      }

     
   }
    // Update is called once per frame
    void Update ()
    {
       Text t = gameCash;
      // The cash label is rewritten from stored totalcash every frame, so a value saved to
      // PlayerPrefs shows on the next frame.
      string str= PlayerPrefs.GetInt("totalcash", 0) + "";
      gameCash.text= str;
      t.text=str;

      if(!stopUpdate)
      {

         if (GameConstants.isMissionCompleted)
         {
            stopUpdate = true;
            // Zero time scale stops physics and time-based movement behind the result layer until
            // resumeGame or a scene load sets it back.
            Time.timeScale = 0;
            MissionComplete();
            // show mission comp layer
            levelCompLayer.SetActive(true);

         }

         if (GameConstants.isMissionFailed)
         {
            stopUpdate = true;
            Time.timeScale = 0;
            MissionFailed();
            // show mission failed layer
            levelFailLayer.SetActive(true);
         }

      }
   }

   public void SetCash(int cash)
   {
      // currentCash only accumulates here; the label is set from stored totalcash, which this
      // method does not change.
      currentCash += cash;

      gameCash.text = PlayerPrefs.GetInt("totalcash", 0) + "";
   }

   public void closeObjDialog(GameObject obj)
   {
      obj.SetActive(false);
   }

   public void MissionComplete()
   {   
      // A missing RemoveAd key reads as 0, so ads show unless the pref holds another value.
      if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
      {
         MoPubAds.showBanner();
         MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
      }

      GameConstants.timesPlayed++;
      UnityEngine.Debug.Log("timePlayed: " + GameConstants.timesPlayed);
      // The counter resets at 3, so every third completion it counts offers the rating dialog
      // unless rateus is 1.
      if(GameConstants.timesPlayed == 3)
      {
         if(PlayerPrefs.GetInt("rateus",0) != 1)
         {
            rateUsDialog.SetActive(true);
         }
         GameConstants.timesPlayed = 0;              
      }
      // Labels are filled before the reward is saved. Example: with 200 stored, cash shows 200,
      // total shows 290, then 290 is stored.
      levelCompCash.text = PlayerPrefs.GetInt("totalcash", 0) + "";
      levelCompTime.text = gameTime.text;
      levelCompTotal.text = (PlayerPrefs.GetInt("totalcash", 0) + 90) + "";


      PlayerPrefs.SetInt("totalcash",PlayerPrefs.GetInt("totalcash",0)+90);         
      PlayerPrefs.Save();

      // unlockedlevels is only ever raised: finishing level 4 gives 5, which replaces a stored 3
      // but leaves a stored 6.
      int unlockedLevel = GameConstants.levelNo + 1;


      if (PlayerPrefs.GetInt("unlockedlevels") < unlockedLevel )
      {
         UnityEngine.Debug.Log("GamePlay: MissionComplete()");
         PlayerPrefs.SetInt("unlockedlevels", unlockedLevel);

         PlayerPrefs.Save();
      }
      // Hides the driving controls so no further input reaches the car behind the result layer.
      controllers.SetActive(false);

   }

   public void MissionFailed()
   {
      if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
      {
         MoPubAds.showBanner();
         MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
      }
      // A failed mission adds no cash, so cash and total both show the stored amount and time
      // shows zero.
      levelFailCash.text = PlayerPrefs.GetInt("totalcash", 0)+"";
      levelFailTime.text = "00:00";
      levelFailTotal.text = PlayerPrefs.GetInt("totalcash", 0) + "";
   }


   private Timer CreateTimer(int delay_)
   {
      // Clones the scene object named Timer and passes the duration to its Timer component, so the
      // scene needs an active object with that name.
      GameObject t = (GameObject)Instantiate(GameObject.Find("Timer").gameObject, Vector3.zero, Quaternion.identity);   
      Timer t1 = (Timer)t.GetComponent("Timer");
      t1.SetTimeDuration(delay_);
      return t1;
   }


   public void nextLevel()
    {
		UnityEngine.Debug.Log("levelNo: " + GameConstants.levelNo);
		// The pre-increment updates the shared level number before the scene name is built:
		// levelNo 2 loads level-3, and MissionComplete later unlocks from the new number.
		int n = ++GameConstants.levelNo;
		UnityEngine.Debug.Log("n: " + n);
		Application.LoadLevel("level-" + n);		
    }
    public void pauseGame()
    {

        Time.timeScale=0;
        pauseLayer.SetActive(true);
    }

    public void resumeGame()
    {
        Time.timeScale=1.0f;
        pauseLayer.SetActive(false);
    }

    public void restartGame2()
    {
        // Unlike restartGame, this reloads without showing an interstitial.
        gameTimer.reset();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void gotoMainMenu2()
    {
        Application.LoadLevel("MainMenu");
    }

   public void restartGame()
   {      
      // Shows the interstitial without the RemoveAd check made in MissionComplete and
      // MissionFailed.
      MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

      gameTimer.reset();
      Application.LoadLevel(Application.loadedLevel);
   }

   public void gotoMainMenu()
   {            
       MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
	   Application.LoadLevel("MainMenu");
   }

   public void sirenToggle()
   {
      // Every case runs the same flip, so activeCar does not change the outcome; sirens and
      // isSirenActive are always left matching.
      switch(GameConstants.activeCar)
      {

      case 1:
         if(GameConstants.isSirenActive)
         {
            sirens.SetActive(false);
            GameConstants.isSirenActive = false;
         }
         else
         {
            sirens.SetActive(true);
            GameConstants.isSirenActive = true;
         }
         break;
      case 2:
         if(GameConstants.isSirenActive)
         {
            sirens.SetActive(false);
            GameConstants.isSirenActive = false;
         }
         else
         {
            sirens.SetActive(true);
            GameConstants.isSirenActive = true;
         }
         break; 
      case 3:
         if(GameConstants.isSirenActive)
         {
            sirens.SetActive(false);
            GameConstants.isSirenActive = false;
         }
         else
         {
            sirens.SetActive(true);
            GameConstants.isSirenActive = true;
         }
         break; 
      default:
         if(GameConstants.isSirenActive)
         {
            sirens.SetActive(false);
            GameConstants.isSirenActive = false;
         }
         else
         {
            sirens.SetActive(true);
            GameConstants.isSirenActive = true;
         }
         break;
      }
   }

   public void lightsToggle()
   {

      // Each case flips isLightActive and sets lights to match, the same as sirenToggle.
      switch(GameConstants.activeCar)
      {

      case 1:

         if(GameConstants.isLightActive)
         {
            lights.SetActive(false);
            GameConstants.isLightActive = false;
         }
         else
         {
            lights.SetActive(true);
            GameConstants.isLightActive = true;
         }
         break;

      case 2:

         if(GameConstants.isLightActive)
         {
            lights.SetActive(false);
            GameConstants.isLightActive = false;
         }
         else
         {
            lights.SetActive(true);
            GameConstants.isLightActive = true;
         }
         break; 
      case 3:

         if(GameConstants.isLightActive)
         {
            lights.SetActive(false);
            GameConstants.isLightActive = false;
         }
         else
         {
            lights.SetActive(true);
            GameConstants.isLightActive = true;
         }
         break; 
      default:

         if(GameConstants.isLightActive)
         {
            lights.SetActive(false);
            GameConstants.isLightActive = false;
         }
         else
         {
            lights.SetActive(true);
            GameConstants.isLightActive = true;
         }
         break; 

      }
   }

}
