using UnityEngine;

/// <summary>
/// Turns the car about y by steer (-1 to 1) times turnSpeed degrees a second.
/// </summary>
public class CarDriving : MonoBehaviour {
	public float steer;
	public float turnSpeed = 45;

	// Update is called once per frame
	void Update () {
		transform.Rotate(0f, steer * turnSpeed * Time.deltaTime, 0f);
	}
}
