/*
 * Applies the saved "Controls" preference at scene start: any nonzero value hides the steering
 * object, and each frame the device's sideways tilt then becomes the steer value of the CarDriving
 * found on the "Car"-tagged object.
 */
using UnityEngine;

public class AccelerometerControl : MonoBehaviour {
	public GameObject steering;
	Rotation rotation;
	public GameObject brakeButton;
	GameObject truck;
	CarDriving driveScript;

	bool isAccelerometerEnable;

	// Use this for initialization
	void Start () {
		rotation = steering.GetComponent<Rotation>();
		enableControls(PlayerPrefs.GetInt("Controls",0));
		truck = GameObject.FindGameObjectWithTag("Car");
		driveScript = truck.GetComponent<CarDriving>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isAccelerometerEnable)
		{
			float inputSteer = Input.acceleration.x;
			
			driveScript.steer = inputSteer; 
		}
	
	}

	void enableControls(int enable)
	{
		// 0 is also the default when no choice has been saved.
		if(enable == 0) //Steering Control
		{
			isAccelerometerEnable = false;
		}
		else //Tilt Control
		{
			isAccelerometerEnable = true;

			steering.SetActive(false);
			
			Vector3 newPos = brakeButton.transform.localPosition;
			brakeButton.transform.localPosition = newPos;
		}
	}
}
