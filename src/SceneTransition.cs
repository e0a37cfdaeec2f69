/*
 * Runs a short cutscene when the player enters a tagged trigger. The trigger's tag picks a fade
 * method that freezes the truck, hides controls and UI and dims the screen. A coroutine then swaps
 * to a second camera and object, and after a delay that depends on the tag, FadeToMainCamera
 * restores everything and calls levelCompletion to advance objectives. The static flag
 * GameConstants.isFirstRun works as a shared latch: it is cleared when a cutscene starts and set
 * again only at its end, so a second trigger entered meanwhile does nothing.
 */
using UnityEngine;
using System.Collections;

public class SceneTransition : MonoBehaviour 
{
		/// <summary>
		/// The main gameplay camera, which is switched off during the cutscene and back on at its
		/// end; cameraToShow is the cutscene camera.
		/// </summary>
		public GameObject cameraToHide;
		public GameObject cameraToShow;
		/// <summary>
		/// objToHide is deactivated at the swap and never reactivated here. objToShow is shown at
		/// the swap in every sequence except the police one, and hidden again in FadeToMainCamera.
		/// </summary>
		public GameObject objToHide;
		public GameObject objToShow;
		public GameObject userControls;
		public GameObject UI;
		/// <summary>
		/// Its Rigidbody is made kinematic for the cutscene so physics stops moving the truck, then
		/// made non-kinematic again afterwards.
		/// </summary>
		public GameObject OriginalTruck;

		/// <summary>
		/// Both are only activated, from levelCompletion, to point the player at the next
		/// objective.
		/// </summary>
		public GameObject nextDestination;
		public GameObject objDialog;

		public GameObject lookAtArrow;

		void Start()
		{
				// Points the arrow's SmoothLookAt at this trigger; if lookAtArrow has no such
				// component, GetComponent returns null and this line throws.
				lookAtArrow.GetComponent<SmoothLookAt>().target = this.gameObject.transform;		
		}
		void Update()
		{

		}

		/// <summary>
		/// Each branch needs this object's tag and a collider tagged Player, and acts only while
		/// isFirstRun is true. Disabling this BoxCollider means the same trigger fires at most
		/// once, since nothing here enables it again. Tags other than the six listed are ignored.
		/// </summary>
		void OnTriggerEnter (Collider other) 
		{
		Debug.Log ("SceneTransition: OnTriggerEnter for: " + this.gameObject.tag);
				if (this.gameObject.tag == "pickUp" && other.gameObject.tag == "Player") 
				{
						if (GameConstants.isFirstRun) 
						{
								gameObject.GetComponent<BoxCollider>().enabled = false;
								FadeToPickUpCamera ();
								userControls.SetActive(false);
								UI.SetActive(false);
								GameConstants.isFirstRun = false;
						}
				} 
				else if (this.gameObject.tag == "arrest" && other.gameObject.tag == "Player") 
				{
						if (GameConstants.isFirstRun) 
						{
								gameObject.GetComponent<BoxCollider>().enabled = false;
								FadeToArrestCamera ();
								userControls.SetActive(false);
								UI.SetActive(false);
								GameConstants.isFirstRun = false;
						}
				} 
				else if (this.gameObject.tag == "dropPoint" && other.gameObject.tag == "Player") 
				{
						if (GameConstants.isFirstRun) 
						{						
								gameObject.GetComponent<BoxCollider>().enabled = false;
								FadeToDropCamera ();
								userControls.SetActive(false);
								UI.SetActive(false);
								GameConstants.isFirstRun = false;
						}
				} 
				else if (this.gameObject.tag == "Refuel" && other.gameObject.tag == "Player") 
				{
						if (GameConstants.isFirstRun) 
						{
								gameObject.GetComponent<BoxCollider>().enabled = false;
								FadeToRefuelCamera ();
								userControls.SetActive(false);
								UI.SetActive(false);
								GameConstants.isFirstRun = false;
						}
				} 
				else if (this.gameObject.tag == "Repair" && other.gameObject.tag == "Player") 
				{
						if (GameConstants.isFirstRun) 
						{
								gameObject.GetComponent<BoxCollider>().enabled = false;
								FadeToRepairCamera ();
								userControls.SetActive(false);
								UI.SetActive(false);
								GameConstants.isFirstRun = false;
						}
				}
				else if (this.gameObject.tag == "PoliceStation" && other.gameObject.tag == "Player") 
				{
						if (GameConstants.isFirstRun) 
						{
								gameObject.GetComponent<BoxCollider>().enabled = false;
								FadeToPoliceCamera ();
								userControls.SetActive(false);
								UI.SetActive(false);
								GameConstants.isFirstRun = false;
						}
				}
		}
		/// <summary>
		/// All six fade-out methods follow the same steps. They add iTween's camera-fade overlay,
		/// set transCheck to 1, hide input and UI, freeze the truck and fade to amount 0.4 over 2
		/// seconds. They then start the matching swap coroutine with that same 2-second wait.
		/// </summary>
		private void FadeToPoliceCamera () 
		{
				iTween.CameraFadeAdd ();
				GameConstants.transCheck = 1;
				userControls.SetActive (false);
				UI.SetActive (false);
				OriginalTruck.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.4f, "time", 2.0f));
				// This wait matches the 2-second fade above, so the cameras swap only once the
				// dimming has finished.
				StartCoroutine(FadeToCar6(2.0f));
		}
		/// <summary>
		/// Unlike the other swap coroutines, this one does not activate objToShow, so the police
		/// sequence only changes the camera.
		/// </summary>
		private IEnumerator FadeToCar6 (float waitTime) 
		{
				yield return new WaitForSeconds (waitTime);
				objToHide.SetActive (false);
				cameraToHide.SetActive (false);		
				cameraToShow.SetActive (true);
				// Fades the overlay to amount 0 over 1 second while the cutscene camera shows. The
				// 3-second wait starts at once, so the main camera returns 5 seconds after the
				// trigger.
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.0f, "time", 1.0f));
				StartCoroutine (FadeToMainCamera (3.0f));
		}
		private void FadeToRepairCamera () 
		{
				iTween.CameraFadeAdd ();
				GameConstants.transCheck = 1;
				userControls.SetActive (false);
				UI.SetActive (false);
				OriginalTruck.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.4f, "time", 2.0f));
				StartCoroutine(FadeToCar5(2.0f));
		}
		private IEnumerator FadeToCar5 (float waitTime) 
		{
				yield return new WaitForSeconds (waitTime);
				objToHide.SetActive (false);
				cameraToHide.SetActive (false);		
				cameraToShow.SetActive (true);
				objToShow.SetActive(true);
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.0f, "time", 1.0f));
				// Repair, refuel and arrest all hold the cutscene for 4 seconds, which is 6
				// seconds after the trigger in total.
				StartCoroutine (FadeToMainCamera (4.0f));
		}
		private void FadeToRefuelCamera () 
		{
				iTween.CameraFadeAdd ();
				GameConstants.transCheck = 1;
				userControls.SetActive (false);
				UI.SetActive (false);
				OriginalTruck.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.4f, "time", 2.0f));
				StartCoroutine(FadeToCar4(2.0f));
		}
		private IEnumerator FadeToCar4 (float waitTime) 
		{
				yield return new WaitForSeconds (waitTime);
				objToHide.SetActive (false);
				cameraToHide.SetActive (false);		
				cameraToShow.SetActive (true);
				objToShow.SetActive(true);
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.0f, "time", 1.0f));
				StartCoroutine(FadeToMainCamera(4.0f));
		}
		private void FadeToArrestCamera () 
		{
				iTween.CameraFadeAdd ();
				GameConstants.transCheck = 1;
				userControls.SetActive (false);
				UI.SetActive (false);
				OriginalTruck.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.4f, "time", 2.0f));
				StartCoroutine(FadeToCar2(2.0f));
		}
		private IEnumerator FadeToCar2 (float waitTime) 
		{
				yield return new WaitForSeconds (waitTime);
				objToHide.SetActive (false);
				cameraToHide.SetActive (false);		
				cameraToShow.SetActive (true);
				objToShow.SetActive(true);
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.0f, "time", 1.0f));
				StartCoroutine (FadeToMainCamera (4.0f));
		}

		private void FadeToDropCamera () 
		{
				iTween.CameraFadeAdd ();
				GameConstants.transCheck = 1;
				userControls.SetActive (false);
				UI.SetActive (false);
				OriginalTruck.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.4f, "time", 2.0f));
				StartCoroutine(FadeToCar3(2.0f));
		}
		private IEnumerator FadeToCar3 (float waitTime) 
		{
				yield return new WaitForSeconds (waitTime);
				print ("inside FadeToCar");
				objToHide.SetActive (false);
				cameraToHide.SetActive (false);		
				cameraToShow.SetActive (true);
				objToShow.SetActive(true);
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.0f, "time", 1.0f));
				// The drop-point sequence is the shortest: 2 + 1.5 = 3.5 seconds from the trigger
				// to the main camera.
				StartCoroutine (FadeToMainCamera (1.5f));
		}

		private void FadeToPickUpCamera () 
		{
				iTween.CameraFadeAdd ();
				GameConstants.transCheck = 1;
				userControls.SetActive (false);
				UI.SetActive (false);
				OriginalTruck.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.4f, "time", 2.0f));
				StartCoroutine(FadeToCar(2.0f));
		}
		private IEnumerator FadeToCar (float waitTime) 
		{
				yield return new WaitForSeconds (waitTime);
				objToHide.SetActive (false);
				cameraToHide.SetActive (false);		
				cameraToShow.SetActive (true);
				objToShow.SetActive(true);
				iTween.CameraFadeTo (iTween.Hash ("amount", 0.0f, "time", 1.0f));
				// The pickup sequence holds longest and returns to the main camera 8 seconds after
				// the trigger.
				StartCoroutine (FadeToMainCamera (6.0f));
		}

		/// <summary>
		/// The shared end of all six sequences. It re-enables the main camera, starts an iTween
		/// fade from amount 0 over 2 seconds and hides objToShow. It then gives back controls and
		/// UI, unfreezes the truck, and resets transCheck to 0 and isFirstRun to true before
		/// advancing the level state.
		/// </summary>
		private IEnumerator FadeToMainCamera (float waitTime) 
		{		
				yield return new WaitForSeconds (waitTime);
				cameraToHide.SetActive(true);
				cameraToShow.SetActive(false);
				iTween.CameraFadeAdd ();
				iTween.CameraFadeFrom (iTween.Hash ("amount", 0.0f, "time", 2.0f));
				objToShow.SetActive (false);
				userControls.SetActive (true);
				UI.SetActive (true);
				OriginalTruck.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
				GameConstants.transCheck = 0;
				GameConstants.isFirstRun = true;
				// Called last so objective dialogs appear only after controls and UI are back.
				levelCompletion();

		}

		/// <summary>
		/// Advances objective progress for GameConstants.levelNo using two static flags. Levels 1
		/// and 4 complete on the second call, level 5 completes on the first, and levels 2, 3 and 6
		/// to 10 need three calls. Each call that does not finish the level sets the next flag and
		/// activates nextDestination and objDialog. A levelNo above 10 or below 0 changes nothing.
		/// </summary>
		public void levelCompletion()
		{
				Debug.Log("SceneTransition levelNo: " + GameConstants.levelNo);

				// Level 0 is treated as level 1; the blocks below are separate ifs, so the level-1
				// block then runs in this same call.
				if (GameConstants.levelNo == 0)
				{
						GameConstants.levelNo = 1;
				}

				if (GameConstants.levelNo == 1) 
				{
						if (GameConstants.firstObjCleared) 
						{
								GameConstants.isMissionCompleted = true;
						} 
						else 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.firstObjCleared = true;
						}				
				}
				// Example for level 2 with both flags false: the first call sets firstObjCleared,
				// the second sets secondObjCleared and the third sets isMissionCompleted.
				if (GameConstants.levelNo == 2) 
				{
						if (GameConstants.secondObjCleared) 
						{
								GameConstants.isMissionCompleted = true;

						} 
						else if (GameConstants.firstObjCleared) 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.secondObjCleared = true;
						} 
						else 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.firstObjCleared = true;
						}				
				}
				if (GameConstants.levelNo == 3) 
				{
						if (GameConstants.secondObjCleared) 
						{
								GameConstants.isMissionCompleted = true;
						} 
						else if (GameConstants.firstObjCleared) 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.secondObjCleared = true;
						} 
						else 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.firstObjCleared = true;
						}				
				} 
				if (GameConstants.levelNo == 4) 
				{
						if (GameConstants.firstObjCleared) 
						{
								GameConstants.isMissionCompleted = true;
						} 
						else 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.firstObjCleared = true;
						}				
				}
				if (GameConstants.levelNo == 5) 
				{
						// Level 5 has no intermediate objective and completes on the first call.
						GameConstants.isMissionCompleted = true;
				}
				if (GameConstants.levelNo == 6) 
				{
						if (GameConstants.secondObjCleared) 
						{
								GameConstants.isMissionCompleted = true;
						} 
						else if (GameConstants.firstObjCleared) 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.secondObjCleared = true;
						} 
						else 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.firstObjCleared = true;
						}				
				}
				if (GameConstants.levelNo == 7) 
				{
						if (GameConstants.secondObjCleared) 
						{
								GameConstants.isMissionCompleted = true;
						} 
						else if (GameConstants.firstObjCleared) 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.secondObjCleared = true;
						} 
						else 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.firstObjCleared = true;
						}				
				}
				if (GameConstants.levelNo == 8) 
				{
						if (GameConstants.secondObjCleared) 
						{
								GameConstants.isMissionCompleted = true;
						} 
						else if (GameConstants.firstObjCleared) 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.secondObjCleared = true;
						} 
						else 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.firstObjCleared = true;
						}				
				}
				if (GameConstants.levelNo == 9) 
				{
						if (GameConstants.secondObjCleared) 
						{
								GameConstants.isMissionCompleted = true;
						} 
						else if (GameConstants.firstObjCleared) 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.secondObjCleared = true;
						} 
						else 
						{
								objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.firstObjCleared = true;
						}				
				} 
				// On level 10 the levelNo != 10 checks below are false, so only nextDestination is
				// activated and objDialog is not.
				if (GameConstants.levelNo == 10) 
				{
						if (GameConstants.secondObjCleared) 
						{
								GameConstants.isMissionCompleted = true;
						} 
						else if (GameConstants.firstObjCleared) 
						{
								if(GameConstants.levelNo != 10) objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.secondObjCleared = true;
						} 
						else 
						{
								if(GameConstants.levelNo != 10) objDialog.SetActive (true);
								nextDestination.SetActive (true);
								GameConstants.firstObjCleared = true;
						}				
				}
		}
}
