using UnityEngine;

public class RotationScript : MonoBehaviour 
{
	public bool enabledRotation = true;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(enabledRotation)
		{
			// Fixed step per frame, so spin speed follows frame rate: 0.5 degrees a frame is 30
			// degrees a second at 60 fps.
			transform.Rotate(0f, 0.5f, 0f);
		}
	}
}
