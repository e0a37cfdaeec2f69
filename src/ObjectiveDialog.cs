/*
 * Holds the objective dialog's close button and label; SetText fills the label, and SetActive
 * shows or hides it.
 */
using UnityEngine;

public class ObjectiveDialog : MonoBehaviour
{
    public DialogButton CrossButton;

    public TextMesh text;

    public void SetText(string objective)
    {
        text.text = objective;
    }

    public void SetActive(bool isActive)
    {
        transform.gameObject.SetActive(isActive);
    }
}
