/*
 * Counts a level's time limit down each frame, raises GameConstants.isMissionFailed once it
 * reaches zero, and shows the remaining time in a UI Text. Start picks the limit from
 * GameConstants.levelNo and saves it as whole seconds under the "Time" key.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTime : MonoBehaviour
{
    public float levelTime = 0f;

    private float minutes = 0f;
    private float seconds = 0f;
    private float hours = 0f;

    private Text textMesh;
	// Use this for initialization
	void Start ()
	{
	    textMesh = gameObject.GetComponent<Text>();

        setLevelTime();
	}

    // Update is called once per frame
    void Update()
    {
        levelTime -= Time.deltaTime;

	    // The flag is set again on every frame at or below zero, and the count keeps going
	    // negative.
	    if (levelTime <= 0.0f)
	    {
            GameConstants.isMissionFailed = true;
	    }


        calculateTimeValeus();

        string str = string.Empty;

        // Hours show only above 3600 s, and minutes only above 60 s. Example: 300 s shows "5:00".
        if (hours > 1f)
        {
            str = str+(int) hours+":";
        }
        if (minutes > 1f)
        {
            str = str + (int)minutes + ":";
        }

        str = str + ((int)seconds).ToString("00");
	    textMesh.text = str;
    }

    void calculateTimeValeus()
    {
        

        // Minutes and hours stay fractional and seconds is the remainder: 90 s gives 1.5 minutes,
        // 0.025 hours and 30 seconds, shown as "1:30".
        minutes = levelTime / 60;

        hours = minutes / 60;


        seconds = levelTime % 60;
    }

    void setLevelTime()
    {
        var level = PlayerPrefs.GetInt("level");

	    // Levels outside 0 to 10 keep the levelTime set on the component.
	    switch (GameConstants.levelNo)
	    {
            case 0:
                levelTime = 300;
	            break;
            case 1:
                levelTime = 300;
	            break;
            case 2:
                levelTime = 300;
	            break;
            case 3:
                levelTime = 300;
	            break;
            case 4:
                levelTime = 360;
	            break;
            case 5:
                levelTime = 360;
	            break;
            case 6:
                levelTime = 420;
	            break;
            case 7:
                levelTime = 480;
	            break;
            case 8:
                levelTime = 420;
	            break;
            case 9:
                levelTime = 360;
	            break;
            case 10:
                levelTime = 300;
	            break;
	    }

        PlayerPrefs.SetInt("Time",(int) levelTime);

	}
}
