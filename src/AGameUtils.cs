using UnityEngine;

public class AGameUtils
{
	/// <summary>
	/// Opens the game's store page.
	/// </summary>
	public static void rateUsLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=PACKAGE_NAME");
	}

	public static void SendFeedbackMail()
	{
		Application.OpenURL("mailto:FEEDBACK_EMAIL?subject=Feedback");
	}
}
