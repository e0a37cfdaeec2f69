/*
 * The store screen, which wires five named buttons to in-app purchase requests through PH and to a
 * return to the main menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreSceneScript : MonoBehaviour 
{

	public DialogButton BuyCarsButton;
	public DialogButton BuyAllButton;
	public DialogButton BuyLevelsButton;
	public DialogButton BuyAdsButton;
	public DialogButton BackButton;
	public PurchaseHandler PH;

	private string package = string.Empty;


	void Start () 
	{
		// Start replaces any buttons assigned in the Inspector by looking them up by exact
		// GameObject name; if one is missing, Find returns null and the GetComponent call throws.
		BuyCarsButton = GameObject.Find("BuyCarsButton").GetComponent<DialogButton>();
		BuyAllButton = GameObject.Find("BuyAllButton").GetComponent<DialogButton>();
		BuyLevelsButton = GameObject.Find("BuyLevelsButton").GetComponent<DialogButton>();
		BuyAdsButton = GameObject.Find("BuyAdsButton").GetComponent<DialogButton>();
		BackButton = GameObject.Find("BackButton").GetComponent<DialogButton>();

		// Listeners are added once in Start and never removed here.
		BuyCarsButton.TouchDown_Click_Event +=  BuyCarsButtonClickListener;
		BuyAllButton.TouchDown_Click_Event +=  BuyAllButtonClickListener;
		BuyLevelsButton.TouchDown_Click_Event +=  BuyLevelsButtonClickListener;
		BuyAdsButton.TouchDown_Click_Event +=  BuyAdsButtonClickListener;
		BackButton.TouchDown_Click_Event +=  BackButtonClickListener;
	}
	
	void OnEnable() 
	{

	}

	void OnDisable() 
	{

	}

	public void BuyCarsButtonClickListener(GameObject sender)
	{
		// Each buy button passes PH.Purchase a fixed product id string: unlockcars, unlocklevels,
		// unlockall or removeAds.
		PH.Purchase ("unlockcars");		
	}

	public void BuyLevelsButtonClickListener(GameObject sender)
	{		
		PH.Purchase ("unlocklevels");
	}

	public void BuyAllButtonClickListener(GameObject sender)
	{			
		PH.Purchase ("unlockall");
	}

	public void BuyAdsButtonClickListener(GameObject sender)
	{			
		PH.Purchase ("removeAds");
	}

	public void BackButtonClickListener(GameObject sender)
	{
		// Loads the scene named MainMenu by name, so that scene must be included in the build
		// settings.
		Application.LoadLevel("MainMenu");
	}
}
