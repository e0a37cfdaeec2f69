/*
 * Places the chosen car when play starts. The children of CarPoints, in order, form the spawn
 * list. The car at GameConstants.selectedCarIndex is activated and given the pose of child
 * GameConstants.levelNo before GamePlayObject is enabled.
 */
using UnityEngine;
using System.Collections;

public class CarsManager : MonoBehaviour {
	public GameObject[] Cars;
	public GameObject GamePlayObject;
	public GameObject CarPoints;
	ArrayList paths;
	// Use this for initialization
	void Start () {
		paths = new ArrayList();
		
		for (int i = 0; i < CarPoints.transform.childCount; i++) {
			paths.Add(CarPoints.transform.GetChild(i));
			}
		
		Cars[GameConstants.selectedCarIndex].SetActive(true);
		
		Cars[GameConstants.selectedCarIndex].transform.position = ((Transform)paths[GameConstants.levelNo]).position;
		Cars[GameConstants.selectedCarIndex].transform.rotation = ((Transform)paths[GameConstants.levelNo]).rotation;
		GamePlayObject.SetActive(true);
		}
	}
