using UnityEngine;

/// <summary>
/// Marks a child of Level as one of its pick points.
/// </summary>
public class PickPoint : MonoBehaviour {
}
