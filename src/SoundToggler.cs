/*
 * Tells the scene's SoundControllerCSharp to turn sound on when something enters this trigger and
 * off when it exits, fading over fadeTime.
 */
using UnityEngine;

public class SoundToggler : MonoBehaviour {


	SoundControllerCSharp SoundTogglerCSharp;

	private SoundControllerCSharp soundScript;

  
	public float fadeTime = 1;
	// Use this for initialization
	void Start () {

		soundScript = (SoundControllerCSharp)FindObjectOfType (typeof(SoundControllerCSharp));

	}

	void OnTriggerEnter () {
		soundScript.ControlSound (true, fadeTime); 
	}

	void OnTriggerExit () {
		soundScript.ControlSound (false,fadeTime);
	}
	
}
