/*
 * Runs a horizontally scrolling level picker: dragging moves this object along x, and a release
 * without a drag raycasts for a tapped level child. Start gives each child named Level0, Level1
 * and so on a LevelCheck, plus a locked overlay when its index exceeds the saved unlocked count.
 * CheckLevelStatus, also run from OnEnable, clears every lock once the unlock-all flag is saved.
 * Picking an unlocked level moves the hover marker onto it and sets GameConstants.levelNo, while
 * picking a locked one opens a dialog that disables the fly and back buttons until it is
 * dismissed. A completed unlock purchase saves the flags and clears the locks at once.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
	
	Vector3 startingPoint,screenPoint, offset, scanPos, diff;
	
	// Scrolling
	public Camera cam;
	/// <summary>
	/// Pointer screen x at the last press or drag frame; the drag threshold is measured from it.
	/// </summary>
	float oldPoint;
	float dragIncrement;
	
	/// <summary>
	/// Set when the pointer moves during a drag, so the following release scrolls instead of
	/// picking a level; cleared after each release.
	/// </summary>
	bool disableSelection;
	
	
	Transform[] LevelsArray;
	public GameObject BackButton, FlyButton;
	GameObject HoverSprite;
	public GameObject LevelLength;

	public GameObject Prefab_LockedBg;

	GameObject ButtonSoundObject;

	public GameObject LockedDialog, LockedDialogOkButton;

	SceneSwitcher sceneSwitcher;

	private TextMesh LevelText;

	DialogButton unlockNowButton;

	DialogButton unlockAllButton;

	public GameObject controlDialog;

	/// <summary>
	/// Only ever set to true in this class, so once the control dialog opens, dragging and level
	/// picking stay off for this component's life.
	/// </summary>
	private bool isControlDialogShown = false;

	private RaycastHit[] hits;

	int unlockedLevels = 1;

	/// <summary>
	/// OnEnable runs before Start, so on first enable the unlock buttons and LevelCheck components
	/// may not exist yet, which is why CheckLevelStatus null-checks them.
	/// </summary>
	void OnEnable(){

		CheckLevelStatus ();
	}

	// Use this for initialization
	void Start ()
	{
		unlockedLevels = PlayerPrefs.GetInt("unlockedlevels",1);
		
		Debug.Log ("Unlocked Levels PerefsSaved="+unlockedLevels);

		sceneSwitcher = GameObject.Find ("SceneSwitcher").GetComponent<SceneSwitcher> ();

		ButtonSoundObject = GameObject.Find ("ButtonSoundObject");

		// Keeps the starting scroll x within -178 to -100.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -178, -100), transform.position.y, transform.position.z);

		GameConstants.levelNo = 0;
		
		BackButton.GetComponent<DialogButton>().TouchDown_Click_Event += BackButton_OnClick;
		FlyButton.GetComponent<DialogButton>().TouchDown_Click_Event += SelectButton_OnClick;
		
		
		
		HoverSprite = GameObject.Find ("Hover");
		
		LevelLength = GameObject.Find ("LevelLength").transform.parent.gameObject;
		
		unlockNowButton = GameObject.Find ("UnlockAllButton").GetComponent<DialogButton> ();
		unlockAllButton = GameObject.Find ("UnlockNowButton").GetComponent<DialogButton> ();
		unlockNowButton.TouchDown_Click_Event += UnlockButtons_onClick;
		unlockAllButton.TouchDown_Click_Event += UnlockButtons2_onClick;
		
		LevelText = GameObject.Find ("LevelText").GetComponent<TextMesh>();
		
		LockedDialog = GameObject.Find ("LockedDialog").gameObject;
		
		LockedDialogOkButton = GameObject.Find ("LockedDialogOkButton").gameObject;
		LockedDialogOkButton.GetComponent<DialogButton>().TouchDown_Click_Event += LockedDialogOkButton_OnClick;
		
		LockedDialog.SetActive (false);

		for(int i = 0; i < transform.childCount; i++){

			Transform tr = transform.FindChild("Level" + i);

			if(tr != null){

				LevelCheck sc = tr.gameObject.AddComponent<LevelCheck>();

				sc.tagging = i;

				// With the default of 1 unlocked, Level0 and Level1 stay open and Level2 onward
				// get the locked overlay.
				if(i > unlockedLevels){
				
					GameObject go = Instantiate (Prefab_LockedBg, Vector3.zero, Quaternion.identity) as GameObject;

					go.transform.parent = sc.transform;

					go.transform.localPosition = new Vector3(0,0,0);

					sc.isLocked = true;
				}else{

					sc.isLocked = false;

				}

			}


		}


		CheckLevelStatus (); 


	}
	

	public void CheckLevelStatus(){

		// The purchase listener writes this flag as 1.
		if(PlayerPrefs.GetInt("unlocked",0)==1){


			if(unlockNowButton!=null){

				unlockNowButton.gameObject.SetActive (false);
			}

			if(unlockAllButton!=null){

				unlockAllButton.gameObject.SetActive (false);

			}

			// Collected before the loops; only active lock sprites are returned.
			GameObject[] lockSpriteArr = GameObject.FindGameObjectsWithTag ("LockSprite");
			int count = lockSpriteArr.Length;
			
			for(int i = 0; i < transform.childCount; i++){
				
				Transform tr = transform.FindChild("Level" + i);
				
				if(tr != null){

					
					LevelCheck sc = tr.gameObject.GetComponent<LevelCheck>();

					if(sc !=null){

						
						sc.isLocked = false;
					}
					
				}
			}
			

			for(int i = 0; i < count; i++){
				
				Destroy (lockSpriteArr[i].gameObject);
			}

		}


	}




	/// <summary>
	/// Both unlock handlers do the same thing: record 2 in GameConstants.lastLevelIndex and load
	/// the Store scene.
	/// </summary>
	public void UnlockButtons2_onClick(GameObject sender){
		
		GameConstants.lastLevelIndex = 2;

		Application.LoadLevel ("Store");	
		
		GameObject.Find ("ButtonSoundObject").GetComponent<AudioSource> ().Play ();
	}
	
	public void UnlockButtons_onClick(GameObject sender){
		
		GameConstants.lastLevelIndex = 2;
		
		Application.LoadLevel ("Store");	
		
		GameObject.Find ("ButtonSoundObject").GetComponent<AudioSource> ().Play ();
	}

	public void StoreSuccessfullPurchaseEventListener(string productId){

		string packageName = string.Empty;
		
		if (Application.platform == RuntimePlatform.Android) {

			packageName = GameConstants.packageNameForInApp;

		}else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			
			packageName = GameConstants.packageNameForInApp;		
			
		}

		Debug.Log("**** Level Selection:  StoreSuccessPurchaseEventListener "+packageName+".unlockall");

		// On platforms other than Android and iOS the package name stays empty, so only the ids
		// ".unlockall" and ".unlockeverything" would match.
		if(productId == (packageName+".unlockall") || productId == (packageName+".unlockeverything")){

			unlockAllButton.gameObject.SetActive (false);
			
			unlockNowButton.gameObject.SetActive (false);
			
			
			PlayerPrefs.SetInt ("unlockedlevels", GameConstants.totalLevels);

			PlayerPrefs.SetInt ("unlocked", 1);

			PlayerPrefs.Save ();
			
			GameObject[] lockSpriteArr = GameObject.FindGameObjectsWithTag ("LockSprite");
			
			int count = lockSpriteArr.Length;
			
			for(int i = 0; i < transform.childCount; i++){
				
				// This loop looks up Level1 through Level plus childCount.
				Transform tr = transform.FindChild("Level"+(i+1));
				
				if(tr != null){
					
					LevelCheck sc = tr.gameObject.GetComponent<LevelCheck>();
					
					sc.isLocked = false;
					
				}
				
				
			}
			
			for(int i = 0; i < count;i++){
				
				Destroy (lockSpriteArr[i].gameObject);
			}


			// Reuses the OK handler to hide the locked dialog, re-enable the fly and back buttons
			// and play the click.
			LockedDialogOkButton_OnClick(LockedDialog);

		}

		// The larger product also saves its own flag on top of the unlock above.
		if(productId == (packageName+".unlockeverything")){

			PlayerPrefs.SetInt ("unlockeverything", 1);

			PlayerPrefs.Save ();

		}
	}
	
	
	public void LockedDialogOkButton_OnClick(GameObject sender){

		LockedDialog.SetActive (false);
		
		FlyButton.GetComponent<DialogButton> ().SetActive (true);
		BackButton.GetComponent<DialogButton> ().SetActive (true);
		
		GameObject.Find ("ButtonSoundObject").GetComponent<AudioSource> ().Play ();
		
	}
	
	
 public void ShowLockedDialog(){
		
		LockedDialog.SetActive (true);
		
		FlyButton.GetComponent<DialogButton> ().SetActive (false);
		BackButton.GetComponent<DialogButton> ().SetActive (false);
		
	}
	
	
	public void SelectButton_OnClick(GameObject sender){

		ButtonSoundObject.GetComponent<AudioSource> ().Play ();

		controlDialog.SetActive (true);

		isControlDialogShown = true;
	}
	
	public void BackButton_OnClick(GameObject sender){

		ButtonSoundObject.GetComponent<AudioSource> ().Play ();
		
		sceneSwitcher.LoadCarSelectionScene (sceneSwitcher.GetLevelSelectionScene ());
		
	}
	
	
	
	void OnMouseDown(){

		if(isControlDialogShown)
			return;

		if (LockedDialog.activeSelf) {

			return;
		}

		scanPos = transform.position;
		
		screenPoint = cam.WorldToScreenPoint (scanPos);
		
		// Offset between the scroller's position and the pointer's world point at the scroller's
		// depth, so a drag moves the scroller without it jumping to the pointer.
		offset = scanPos - cam.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		
		oldPoint = Input.mousePosition.x;
		
		// Only the press itself clicks; OnMouseDrag calls this again on every drag frame.
		if (Input.GetMouseButtonDown (0))
			GameObject.Find ("ButtonSoundObject").GetComponent<AudioSource> ().Play ();
		
	}
	
	void OnMouseDrag(){


		if(isControlDialogShown)
			return;

		if (LockedDialog.activeSelf) {
			
			return;
		}

		
		Vector3 curScreenPoint =  new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		
		// A change of 1.3 pixels or more since the last frame counts as a drag; OnMouseDown below
		// resets oldPoint every frame, so a drag slower than that per frame still allows a
		// selection.
		if (Mathf.Abs ((Input.mousePosition.x) - oldPoint) >= 1.3f) {
			
			disableSelection = true;
		}
		
		Vector3 pos = cam.ScreenToWorldPoint (curScreenPoint) + offset;
		
		// Clamps x between the world x of the first LevelLength child and -100.
		transform.position = new Vector3(Mathf.Clamp(pos.x,LevelLength.transform.GetChild(0).transform.position.x, -100),
		                                 transform.position.y,
		                                 transform.position.z);
		
		OnMouseDown ();
	}

	void Update(){

		// Polled every frame, so a release anywhere on screen is handled, except while the locked
		// dialog is open.
		if (Input.GetMouseButtonUp (0) && LockedDialog.activeSelf == false) {

			// The scroller's own collider is off during the raycast so it is not among the hits.
			GetComponent<BoxCollider>().enabled = false;
			
			OnMouseUpEvent ();

			GetComponent<BoxCollider>().enabled = true;
		}

	}
	
	void OnMouseUpEvent ()
	{
		
		if(isControlDialogShown)
			return;


		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		
		oldPoint = Input.mousePosition.x;
		
		hits = Physics.RaycastAll (ray);
		
		// Every level hit by the ray is handled, not just the nearest.
		for (int i = 0; i < hits.Length; i++) {
			
			RaycastHit hit = hits [i];
			
			if(hit.collider != null && hit.collider.tag == "Level" && disableSelection == false){
				
				ButtonSoundObject.GetComponent<AudioSource>().Play();
				
				if(hit.collider.GetComponent<LevelCheck>().isLocked){
					
					ShowLockedDialog();
					
					
				}else{
					
					Vector3 newPlanePos = hit.collider.transform.position;
					
					HoverSprite.transform.parent = hit.collider.transform;
					
					HoverSprite.transform.localPosition =  new Vector3(0,0,0);
					
					// levelNo is the child index plus one, and the label shows the index: tapping
					// Level3 sets levelNo to 4 and the text to "Level 3".
					GameConstants.levelNo = hit.collider.GetComponent<LevelCheck>().tagging+1;
					
					
					LevelText.text = "Level " + (GameConstants.levelNo-1);
					
				}


			}
		}
		
		// Reset so the next press starts as a possible tap.
		disableSelection = false;
		
	}
	
	
	
}
