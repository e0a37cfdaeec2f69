using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the level's objective for showTime seconds, then hides itself and raises OnCompleteEvent.
/// </summary>
public class MissionStatDialog : MonoBehaviour
{
    public TextMesh text;

    public float showTime = 3;

    public event System.Action<GameObject> OnCompleteEvent;

    public void SetActive(bool isActive)
    {
        transform.gameObject.SetActive(isActive);
    }

    public void ShowCurrentObjective(string objective)
    {
        text.text = objective;
        StartCoroutine(HideAfter(showTime));
    }

    private IEnumerator HideAfter(float time)
    {
        yield return new WaitForSeconds(time);
        SetActive(false);
        if (OnCompleteEvent != null)
        {
            OnCompleteEvent(gameObject);
        }
    }
}
