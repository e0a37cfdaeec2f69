/*
 * Drives a car picker screen that shows one car model and its spec panel at a time, picked by
 * selectedIndex, with next and previous buttons stepping through them. Ownership is kept in
 * PlayerPrefs under keys "car"+index, where 1 means unlocked and 0 or a missing key means locked,
 * along with a "totalcash" balance. Start finds the scene objects by name and subscribes the
 * handlers to each DialogButton's click event, and OnEnable resets the view to the first car on
 * later activations. Buying with cash or a reported store purchase writes the unlock keys and
 * calls ResetPrices. Selecting an unlocked car passes its index to GameConstants and switches
 * scene.
 */
using UnityEngine;

public class CarSelectionScript : MonoBehaviour {
	
	/// <summary>
	/// Cars, CarSpecs and PriceArray are parallel arrays in which index i of each describes the
	/// same car, so CarSpecs and PriceArray must be at least as long as Cars.
	/// </summary>
	public Transform[] Cars;
	public Transform[] CarSpecs;
	public int []PriceArray;

	
	public GameObject removeAdBtn;
	public GameObject restoreBtn;
	private DialogButton NextCarButton;
	private DialogButton  PreviousCarButton;
	private DialogButton SelectButton;
	private DialogButton  BackButton;
	private DialogButton CarBuyButton;
	
	private GameObject ButtonSoundObject;
	/// <summary>
	/// Index of the car on show; the next and previous buttons hide at the ends, which keeps it
	/// within 0..Cars.Length-1.
	/// </summary>
	private int selectedIndex;
	
	
	private DialogButton unlockAllButton;

	private TextMesh text_price;
	private TextMesh text_totalCash; 
	
	//Locked Dialog
	private GameObject LockedDialog, LockedDialogOkButton;
	private Transform LockSprite;
	private SceneSwitcher sceneSwitcher;

	/// <summary>
	/// Unity calls OnEnable before Start, so on the first activation the looked-up references are
	/// still null and the guarded blocks are skipped. On later activations this puts the screen
	/// back on the first car with the lock and buy button hidden.
	/// </summary>
	void OnEnable(){

		removeAdBtn.SetActive(false);
		restoreBtn.SetActive(false);
		//Reset Variables -----------
		selectedIndex = 0;
		if(Cars != null){
			for(int i=0; i<Cars.Length; i++){
				Cars[i].gameObject.SetActive(false);
				CarSpecs[i].gameObject.SetActive(false);
				}
			
			Cars[selectedIndex].gameObject.SetActive(true);
			CarSpecs[selectedIndex].gameObject.SetActive(true);
			if(NextCarButton) {
				NextCarButton.gameObject.SetActive(true);
				PreviousCarButton.gameObject.SetActive(false);
				SelectButton.gameObject.SetActive(true);
				text_price.text = PriceArray[selectedIndex] + "";
			}
			if(LockSprite!=null){
				LockSprite.gameObject.SetActive(false);
			}
			if(unlockAllButton){
				
				// The unlock-all offer stays visible while the last car is still locked. For
				// example, with 4 cars it reads key "car3", and a missing key counts as 0.
				unlockAllButton.gameObject.SetActive((PlayerPrefs.GetInt("car"+(Cars.Length-1),0) == 0));
			}
			if(CarBuyButton){
				CarBuyButton.gameObject.SetActive(false);
			}
		}
	}
	
	void Start ()
	{
		
		// Only logs each car's lock state; GetInt without a default returns 0 for a missing key.
		for (int i = 0; i < PriceArray.Length; i++) {
			if (PlayerPrefs.GetInt ("car" + i) == 1)
				Debug.Log ("Car " + i + " is Unlocked ");
			else if (PlayerPrefs.GetInt ("car" + i) == 0)
				Debug.Log ("Car " + i + " is Locked ");
			
		}
		// The first car is always owned, so its key is forced to 1 before any price or lock check
		// reads it.
		PlayerPrefs.SetInt ("car0", 1);
		text_price = GameObject.Find ("text_price").GetComponent<TextMesh> ();
		text_totalCash = GameObject.Find ("text_totalcash").GetComponent<TextMesh> ();
		text_totalCash.text = PlayerPrefs.GetInt ("totalcash", 0) + "";
		
		selectedIndex = 0;
		
		NextCarButton = GameObject.Find ("NextButton").GetComponent<DialogButton> ();
		PreviousCarButton = GameObject.Find ("PrevButton").GetComponent<DialogButton> ();
		SelectButton = GameObject.Find ("SelectButton").GetComponent<DialogButton> ();
		BackButton = GameObject.Find ("BackButton").GetComponent<DialogButton> ();
		
		// All navigation runs through these DialogButton events; the handlers receive the button's
		// GameObject and ignore it.
		NextCarButton.TouchDown_Click_Event += NextCarButton_ClickListener;
		PreviousCarButton.TouchDown_Click_Event += PreviousCarButton_ClickListener;
		SelectButton.TouchDown_Click_Event += SelectCarButton_ClickListener;
		BackButton.TouchDown_Click_Event += BackCarButton_ClickListener;
		
		sceneSwitcher = GameObject.Find ("SceneSwitcher").GetComponent<SceneSwitcher> ();
		CarBuyButton = GameObject.Find ("CarBuyButton").GetComponent<DialogButton> ();
		CarBuyButton.TouchDown_Click_Event += CarBuyButtonClick;
		CarBuyButton.gameObject.SetActive (false);
		
		LockedDialog = GameObject.Find ("LockedDialog").gameObject;
		LockedDialogOkButton = GameObject.Find ("LockedDialogOkButton").gameObject;
		LockedDialogOkButton.GetComponent<DialogButton> ().TouchDown_Click_Event += LockedDialogOkButton_OnClick;
		LockedDialog.SetActive (false);
		
		ButtonSoundObject = GameObject.Find ("ButtonSoundObject");
		
		
		// selectedIndex is 0 here, so the previous button starts hidden.
		PreviousCarButton.gameObject.SetActive ((selectedIndex > 0));
		
		for (int i = 0; i < Cars.Length; i++) {
			Cars [i].gameObject.SetActive (false);
			}
		Cars [selectedIndex].gameObject.SetActive (true);
		CarSpecs [selectedIndex].gameObject.SetActive (true);
		
		text_price.text = PriceArray [selectedIndex] + "";
		LockSprite = GameObject.Find ("LockSprite").transform;
		LockSprite.gameObject.SetActive (false);
		
		//Unlock all buttons -----------------
		unlockAllButton = GameObject.Find ("UnlockAllButton").GetComponent<DialogButton> ();
		unlockAllButton.TouchDown_Click_Event += UnlockButtons_onClick;
		unlockAllButton.gameObject.SetActive (PlayerPrefs.GetInt ("car" + (Cars.Length - 1), 0) == 0);
		
		
		// Zeroes the prices of cars already owned and refreshes the price text, which needs
		// text_price assigned above.
		ResetPrices ();
	}
	
	//Unlocking Cars With Earned Cash -------------
	public void CarBuyButtonClick(GameObject sender)
	{Debug.Log("CarBuy Button Clicked ");
		ButtonSoundObject.GetComponent<AudioSource>().Play();
		// For example, with 5000 saved and a price of 3000, the balance becomes 2000, the car key
		// is set to 1, the car becomes the selected one, and ResetPrices then shows its price as
		// 0. A balance below the price only opens the locked dialog.
		int _totalCash = PlayerPrefs.GetInt ("totalcash", 0);
		if (_totalCash >= PriceArray[selectedIndex]) 
		{
			_totalCash -= PriceArray[selectedIndex];
			PlayerPrefs.SetInt("car"+selectedIndex,1);
			GameConstants.selectedCarIndex = selectedIndex;
			CarBuyButton.gameObject.SetActive(false);
			LockSprite.gameObject.SetActive(false);	
			
			PlayerPrefs.SetInt("totalcash",_totalCash);
			text_totalCash.text = PlayerPrefs.GetInt("totalcash",0) +"";
			ResetPrices();
		} 
		else 
		{
			ShowLockedDialog();
		}
		// Flushes both the unlock write and the balance write to storage; it runs even when
		// nothing changed.
		PlayerPrefs.Save ();
	}
	
	public void UnlockButtons_onClick(GameObject sender){ 
		ButtonSoundObject.GetComponent<AudioSource>().Play();
		// Records 1 in GameConstants.lastLevelIndex before the store scene loads.
		GameConstants.lastLevelIndex = 1;
		Application.LoadLevel ("Store");
	}
	
	//fire when user succesfully purchases unlockcars or unlockeverything, then need to unlock all cars -------
	public void StoreSuccessfullPurchaseEventListener(string productId) {
		ButtonSoundObject.GetComponent<AudioSource>().Play();
		// Both platform branches use the same prefix. On any other platform it stays empty, so the
		// expected IDs become just ".unlockcars" and ".unlockeverything".
		string IAPPackageName = "";
		if (Application.platform == RuntimePlatform.Android) {
			IAPPackageName =GameConstants.packageNameForInApp;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			IAPPackageName = GameConstants.packageNameForInApp;
		}
		
		Debug.Log ("**** CarSelectionScript:  StoreSuccessPurchaseEventListener "+IAPPackageName+".unlockcars");
		// Either product unlocks every car: each key is set to 1, the lock and buy button are
		// hidden, and ResetPrices zeroes every price.
		if(productId == IAPPackageName+".unlockcars" ||
		   productId == IAPPackageName+".unlockeverything")
		
		{
			unlockAllButton.gameObject.SetActive(false);	
			for (int i=0; i<Cars.Length; i++) {
				PlayerPrefs.SetInt("car"+i,1);
				}
			PlayerPrefs.Save();
			if(unlockAllButton != null) {
				unlockAllButton.SetActive(false);
			}
			
			LockSprite.gameObject.SetActive(false);
			if(CarBuyButton){
				CarBuyButton.gameObject.SetActive(false);
			}
			ResetPrices();
			
			PlayerPrefs.SetInt("unlockcars",1);
			PlayerPrefs.Save();
			}
		
		// The larger product also records its own flag, which is kept separate from the car unlock
		// above.
		if(productId == IAPPackageName+".unlockeverything")
		{
			PlayerPrefs.SetInt("unlockeverything",1);
			PlayerPrefs.Save();
			}
	}
	
	//make price zero for unlocked cars - - - - - - 
	
	public void ResetPrices()
	{
		// Prices are overwritten only in the in-memory array, and a car whose key is not 1 keeps
		// its inspector price. The price shown for the current car is refreshed afterwards.
		for(int i=0; i<PriceArray.Length; i++) {
			if(PlayerPrefs.GetInt("car"+i) == 1){
				PriceArray[i] = 0;
				}
			}
		text_price.text = PriceArray[selectedIndex]+"";
	}
	
	
	//Locked Dialog Methods
	public void ShowLockedDialog(){
		// Turns off input on the select and back buttons through DialogButton's own flag instead
		// of hiding them. They stay visible but ignore clicks until the OK handler restores them.
		LockedDialog.SetActive(true);
		SelectButton.GetComponent<DialogButton>().SetActive(false);
		BackButton.GetComponent<DialogButton>().SetActive(false);
	}
	public void LockedDialogOkButton_OnClick(GameObject sender){
		ButtonSoundObject.GetComponent<AudioSource>().Play();
		LockedDialog.SetActive(false);
		SelectButton.GetComponent<DialogButton>().SetActive(true);
		BackButton.GetComponent<DialogButton>().SetActive(true);
	}
	
	public void NextCarButton_ClickListener(GameObject sender){
		ButtonSoundObject.GetComponent<AudioSource>().Play();
		
		//Next Car
		Cars [selectedIndex].gameObject.SetActive (false);
		Cars [selectedIndex].localPosition = new Vector3 (Cars [selectedIndex].localPosition.x, Cars [selectedIndex].localPosition.y, Cars [selectedIndex].localPosition.z);
		CarSpecs [selectedIndex].gameObject.SetActive (false);
		// Stepping happens only while the next button is showing. With 3 cars and index 1, the
		// index becomes 2 and the button hides, because 2 is not below 2.
		if (NextCarButton.gameObject.activeSelf) {
			selectedIndex++;
		}
		NextCarButton.gameObject.SetActive ((selectedIndex < Cars.Length - 1));
		
		PreviousCarButton.gameObject.SetActive (true);
		
		CarSpecs[selectedIndex].gameObject.SetActive (true);
		// The lock sprite, buy button and select button all follow one check: a car whose key is 0
		// or missing shows the lock and buy button and hides select.
		LockSprite.gameObject.SetActive (PlayerPrefs.GetInt ("car" + selectedIndex, 0) == 0);
		CarBuyButton.gameObject.SetActive (LockSprite.gameObject.activeSelf);
		SelectButton.gameObject.SetActive (!LockSprite.gameObject.activeSelf);
		
		Cars [selectedIndex].localPosition = new Vector3 (Cars [selectedIndex].localPosition.x, Cars [selectedIndex].localPosition.y, Cars [selectedIndex].localPosition.z);
		Cars [selectedIndex].gameObject.SetActive (true);
		text_price.text = PriceArray [selectedIndex] + "";
		}
	
	public void PreviousCarButton_ClickListener(GameObject sender){
		ButtonSoundObject.GetComponent<AudioSource>().Play();
		CarSpecs[selectedIndex].gameObject.SetActive(false);
		
		Cars[selectedIndex].gameObject.SetActive(false);
		// Mirrors the next handler; the previous button hides again once index 0 is reached.
		if(PreviousCarButton.gameObject.activeSelf) {
			selectedIndex--;
		}
		CarSpecs[selectedIndex].gameObject.SetActive(true);
		
		LockSprite.gameObject.SetActive(PlayerPrefs.GetInt("car"+selectedIndex,0) == 0);
		CarBuyButton.gameObject.SetActive(LockSprite.gameObject.activeSelf);
		SelectButton.gameObject.SetActive(!LockSprite.gameObject.activeSelf);
		NextCarButton.gameObject.SetActive(true);
		PreviousCarButton.gameObject.SetActive((selectedIndex > 0));
		
		Cars[selectedIndex].gameObject.SetActive(true);
		text_price.text = PriceArray[selectedIndex]+"";
		}
	
	public void SelectCarButton_ClickListener(GameObject sender){
		// An interstitial is shown on every select unless the remove-ad preference is set.
		if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs)==0)
			MoPubAds.showAd(MoPubAds._interstitialOnStartId);
		ButtonSoundObject.GetComponent<AudioSource>().Play();
		// Ownership is checked again from PlayerPrefs, and a locked car opens the locked dialog
		// instead of leaving the screen.
		if(PlayerPrefs.GetInt("car"+selectedIndex,0) == 0) {
			ShowLockedDialog();
			} 
		else {
			GameConstants.selectedCarIndex = selectedIndex;
			
			Debug.Log("car index: "+GameConstants.selectedCarIndex);
			// activeCar is one-based, while selectedCarIndex stays zero-based.
			GameConstants.activeCar = selectedIndex+1;
			sceneSwitcher.LoadLevelSelectionScene(this.transform.gameObject);
			}
		}
	
	public void BackCarButton_ClickListener(GameObject sender){
		ButtonSoundObject.GetComponent<AudioSource>().Play();
		// Passes the switcher's car selection scene as the argument to the main menu load.
		sceneSwitcher.LoadMainMenuScene(sceneSwitcher.GetCarSelectionScene());
		}
	}
