using UnityEngine;

public class ControlsSelectionScript : MonoBehaviour {
	
	public DialogButton accelerometerButton;
	public DialogButton steeringButton;
	public string sceneName;

	// Use this for initialization
	void Start () {
		accelerometerButton.TouchDown_Click_Event += buttonClicked;
		steeringButton.TouchDown_Click_Event += buttonClicked;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Both buttons share this handler; the clicked button's Tagging is saved as the scheme.
	/// </summary>
	void buttonClicked(GameObject button)
	{
		GameObject.Find("ButtonSoundObject").GetComponent<AudioSource>().Play();
		Debug.Log("levelNo: "+GameConstants.levelNo);
		// Raised from 0 so the decrement gives 0 and level-1 loads.
		if(GameConstants.levelNo == 0)
		{
			GameConstants.levelNo = 1;
		}
		Debug.Log("Control is: " + button.GetComponent<DialogButton>().Tagging);
		PlayerPrefs.SetInt("Controls", button.GetComponent<DialogButton>().Tagging);
		PlayerPrefs.Save();
		GameConstants.levelNo--;//decrement for Back Button behaviour.
		// For example, levelNo 3 reloads level-2.
		if(GameConstants.levelNo > 0)
		{
			Application.LoadLevel("level-"+GameConstants.levelNo);//Used instead of last scene, because it if scene gets destroyed, it wont work.
		}
		else
		{
			Application.LoadLevel("level-1");
		}

	}
}
