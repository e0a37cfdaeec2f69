using UnityEngine;

/// <summary>
/// A drop point: raises DropPoint with its game object when the player's car enters it.
/// </summary>
public class Point : MonoBehaviour
{
    public static event System.Action<GameObject> DropPoint;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && DropPoint != null)
        {
            DropPoint(gameObject);
        }
    }
}
