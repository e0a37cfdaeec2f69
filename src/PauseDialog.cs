/*
 * Holds the pause dialog's three buttons; SetActive shows or hides the dialog's object.
 */
using UnityEngine;

public class PauseDialog : MonoBehaviour
{
    public DialogButton ResumeButton;

    public DialogButton RestartButton;

    public DialogButton HomeButton;

    public void SetActive(bool isActive)
    {
        transform.gameObject.SetActive(isActive);
    }
}
