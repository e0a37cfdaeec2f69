using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the police animation and raises PoliceAnimationFinished once it has played, length
/// seconds after the object is turned on.
/// </summary>
public class AnimationManager : MonoBehaviour
{
    public static event System.Action PoliceAnimationFinished;

    public float length = 2;

    private void OnEnable()
    {
        StartCoroutine(Play());
    }

    private IEnumerator Play()
    {
        yield return new WaitForSeconds(length);
        if (PoliceAnimationFinished != null)
        {
            PoliceAnimationFinished();
        }
    }
}
