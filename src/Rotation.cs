using UnityEngine;

/// <summary>
/// Marks the steering wheel that AccelerometerControl hides in tilt mode.
/// </summary>
public class Rotation : MonoBehaviour {
}
