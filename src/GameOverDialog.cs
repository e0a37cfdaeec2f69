/*
 * Shows the end-of-level dialog for a win or a loss. Start looks up the child buttons and captions
 * and hides the time-up object, and each later activation animates the three buttons in.
 * ShowLevelSuccess and ShowLevelFailed choose the caption and whether Next is shown. The time-up
 * path animates first and needs a later timeoncomplete call to show the dialog.
 */
using UnityEngine;

public class GameOverDialog : MonoBehaviour
{
    public DialogButton HomeButton;

    public DialogButton RestartButton;

    public DialogButton NextButton;

    public TextMesh cash;
    public TextMesh time;
    public TextMesh total_cash;

    private GameObject caption_failed;
    private GameObject caption_levelcomplete;

    private GameObject timeupObject;
    public GameObject controlDialog;

    /// <summary>
    /// On the first activation OnEnable runs before Start, so this null check skips the animation
    /// until Start has found the children.
    /// </summary>
    private void OnEnable()
    {
        if (timeupObject != null)
        {
            AnimateButtons();
        }
    }

    private void Start()
    {
        HomeButton = (DialogButton)transform.FindChild("MenuButton").GetComponent<DialogButton>();
        RestartButton = (DialogButton)transform.FindChild("RestartButton").GetComponent<DialogButton>();
        NextButton = (DialogButton)transform.FindChild("NextButton").GetComponent<DialogButton>();
        caption_failed = transform.FindChild("caption_failed").gameObject;
        caption_levelcomplete = transform.FindChild("caption_levelcomplete").gameObject;
        // GameObject.Find only finds active objects, so timeupObject must be active at load; it is
        // hidden right after.
        timeupObject = GameObject.Find("timeupObject");
        timeupObject.SetActive(false);
    }

    /// <summary>
    /// Used while the rate-us dialog is up, so its buttons can't be pressed through it.
    /// </summary>
    public void Disable()
    {
        if (HomeButton) { HomeButton.SetActive(false); }
        if (RestartButton) { RestartButton.SetActive(false); }
        if (NextButton) { NextButton.SetActive(false); }
    }

    public void Enable()
    {
        if (HomeButton) { HomeButton.SetActive(true); }
        if (RestartButton) { RestartButton.SetActive(true); }
        if (NextButton) { NextButton.SetActive(true); }
    }

    public void SetActive(bool isActive)
    {
        transform.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Next is shown and then hidden on the last level: with totalLevels 10, levelNo 9 hides it.
    /// </summary>
    public void ShowLevelSuccess()
    {
        caption_failed.SetActive(false);
        caption_levelcomplete.SetActive(true);
        transform.gameObject.SetActive(true);
        NextButton.gameObject.SetActive(true);
        RestartButton.Reset();
        Debug.Log("Level Success: " + GameConstants.levelNo + "   " + GameConstants.totalLevels);
        if (GameConstants.levelNo >= (GameConstants.totalLevels - 1))
        {
            NextButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// State 1 punches the time-up object by its own scale, then shrinks it to zero over 0.6 s
    /// after a 2 s delay. Other states show the failed dialog at once and freeze time. Both paths
    /// hide Next and move Restart into its place.
    /// </summary>
    public void ShowLevelFailed(int state, GameObject targetObject)
    {
        if (state == 1)
        {
            timeupObject.SetActive(true);
            Vector3 s = timeupObject.transform.localScale;
            timeupObject.transform.eulerAngles = Vector3.zero;

            iTween.PunchScale(timeupObject, iTween.Hash(
                      "x", s.x,
                      "y", s.y,
                      "z", 1,
                      "time", 1.0f));

            iTween.ScaleTo(timeupObject, iTween.Hash(
                      "x", 0,
                      "y", 0,
                      "z", 1,
                      "time", 0.6f,
                      "delay", 2,
                      "easetype", iTween.EaseType.easeInBack));
        }
        else
        {
            caption_failed.SetActive(true);
            caption_levelcomplete.SetActive(false);
            SetActive(true);
            Time.timeScale = 0;
        }
        NextButton.gameObject.SetActive(false);
        RestartButton.transform.position = NextButton.transform.position;
    }

    /// <summary>
    /// Activating the dialog runs OnEnable, which animates the buttons in.
    /// </summary>
    public void timeoncomplete()
    {
        Debug.Log("OnComplete");
        caption_failed.SetActive(true);
        caption_levelcomplete.SetActive(false);
        transform.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each button starts at zero scale and grows with a bounce; delays of 0, 0.2 and 0.5 s make
    /// them appear one after another, while z stays 1.
    /// </summary>
    private void AnimateButtons()
    {
        HomeButton.transform.localScale = new Vector3(0, 0, 1);
        RestartButton.transform.localScale = new Vector3(0, 0, 1);
        NextButton.transform.localScale = new Vector3(0, 0, 1);
        iTween.ScaleTo(HomeButton.gameObject, iTween.Hash(
                      "x", HomeButton.px,
                      "y", HomeButton.py,
                      "time", 0.4f,
                      "easetype", iTween.EaseType.easeOutBounce
                      ));
        iTween.ScaleTo(RestartButton.gameObject, iTween.Hash(
                      "x", RestartButton.px,
                      "y", RestartButton.py,
                      "delay", 0.2,
                      "time", 0.4f,
                      "easetype", iTween.EaseType.easeOutBounce
                      ));
        iTween.ScaleTo(NextButton.gameObject, iTween.Hash(
                      "x", NextButton.px,
                      "y", NextButton.py,
                      "delay", 0.5,
                      "time", 0.4f,
                      "easetype", iTween.EaseType.easeOutBounce
                      ));
    }
}
