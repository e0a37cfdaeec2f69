/*
 * Holds the rate dialog's two buttons; SetActive shows or hides its object.
 */
using UnityEngine;

public class RateUsDialog : MonoBehaviour
{
    public DialogButton RateUsButton;

    public DialogButton RateLaterButton;

    public void SetActive(bool isActive)
    {
        transform.gameObject.SetActive(isActive);
    }
}
