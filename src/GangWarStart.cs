/*
 * Plays an intro on the animated camera, then after six seconds switches to the gameplay camera
 * and shows the controls, UI, objective dialog and next point.
 */
using UnityEngine;

public class GangWarStart : MonoBehaviour
{
   public GameObject controls;
   public GameObject UI;
   public GameObject MainCam;
   public GameObject objDialog;
   public GameObject nextPoint;
   public GameObject animCam;
   public GameObject lookAtArrow;
   public GameObject currentPoint;

	// Use this for initialization
	void Start ()
   {
      // Invoke finds the method by its name string, so this must match showNext exactly.
      Invoke("showNext",6);
      
	}

   public void showNext()
   {      
      animCam.SetActive(false);
      nextPoint.SetActive(true);
      controls.SetActive(true);
      UI.SetActive(true);
      MainCam.SetActive(true);
      objDialog.SetActive(true);
      currentPoint.SetActive(false);
   }
	
	// Update is called once per frame
	void Update ()
   { 
      
	}
}
