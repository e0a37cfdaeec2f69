using UnityEngine;

/// <summary>
/// Fades its AudioSource's volume to 1 (on) or 0 (off) over the given seconds.
/// </summary>
public class SoundControllerCSharp : MonoBehaviour {

	private AudioSource source;
	private float targetVolume;
	private float fadeSpeed;

	void Start () {
		source = GetComponent<AudioSource>();
	}

	public void ControlSound (bool on, float fadeTime) {
		targetVolume = on ? 1 : 0;
		fadeSpeed = fadeTime > 0 ? 1 / fadeTime : float.MaxValue;
	}

	// Update is called once per frame
	void Update () {
		source.volume = Mathf.MoveTowards(source.volume, targetVolume, fadeSpeed * Time.deltaTime);
	}
}
