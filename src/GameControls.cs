/*
 * Tilt is set to 0, so it equals Steering; Buttons is 1.
 */
using UnityEngine;


public enum GameControls{
	Steering,
	Tilt = 0,
	Buttons
}
