using UnityEngine;

public class LevelCheck : MonoBehaviour {

	/// <summary>
	/// Zero-based index i, taken from the child name "Level" + i.
	/// </summary>
	public int tagging;

	public bool isLocked = true;

	// Use this for initialization
	void Start () {

	
	}


}
