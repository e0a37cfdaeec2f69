/*
 * Collects the PickPoint component of each direct child into an array when the scene starts.
 */
using UnityEngine;


public class Level : MonoBehaviour {
	
	private PickPoint[] pickPoints;
	
	

	void Start () {
		
		int numPoints = transform.childCount;
		pickPoints = new PickPoint[numPoints];
		
		for (int i = 0; i < numPoints; ++i) {
			pickPoints[i] = transform.GetChild(i).GetComponent<PickPoint>();
			
		}
		
	}
	
	
	
}
