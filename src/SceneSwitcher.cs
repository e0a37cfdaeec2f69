/*
 * Switches between menu panels that live in one scene by turning GameObjects on and off. Start
 * restores the panel chosen by GameConstants.lastLevelIndex, and each Load method hides the
 * current panel the caller passes in and activates its target.
 */
using UnityEngine;

public class SceneSwitcher : MonoBehaviour
{
	
	public GameObject MainMenuScene;
	public GameObject LevelSelectionScene;
	public GameObject ModeSelectionScene;
	public GameObject CarSelectionScene;
	public GameObject LoadingBackground;

	// Use this for initialization
	void Start ()
	{
		MainMenuScene.SetActive(false);
		LevelSelectionScene.SetActive(false);
		CarSelectionScene.SetActive (false);
		ModeSelectionScene.SetActive(false);
		
		// A value of 0 shows the main menu, 1 shows car selection and 2 shows level selection; any
		// other value leaves all four panels hidden.
		if(GameConstants.lastLevelIndex == 0)
		{
			MainMenuScene.SetActive(true);
		}
		else if(GameConstants.lastLevelIndex == 1)
		{
			CarSelectionScene.SetActive(true);
		}
		else if(GameConstants.lastLevelIndex == 2)
		{
			LevelSelectionScene.SetActive(true);
		}
		// Cleared so a later Start falls back to the main menu unless some other code sets the
		// index again.
		GameConstants.lastLevelIndex = 0;
	}

	public void ShowLoading(bool s)
	{
		LoadingBackground.SetActive(s);
	}
	
	public void LoadMainMenuScene(GameObject currentScene)
	{
		currentScene.SetActive(false);
		MainMenuScene.SetActive(true);
	}
	
	public void LoadLevelSelectionScene(GameObject currentScene)
	{
		currentScene.SetActive(false);
		LevelSelectionScene.SetActive(true);
		if (GameConstants.isAdsEnabled) 
		{
		}
	}

	public void LoadModeSelectionScene(GameObject currentScene)
	{
		currentScene.SetActive(false);
		ModeSelectionScene.SetActive(true);
	}

	public void LoadCarSelectionScene(GameObject currentScene)
	{
		currentScene.SetActive(false);
		CarSelectionScene.SetActive (true);
	}

	/// <summary>
	/// Only hides the current panel; no menu panel is activated here.
	/// </summary>
	public void LoadGamePlayScene(GameObject currentScene)
	{
		currentScene.SetActive(false);
	}

	// getter
	public GameObject GetMainMenuScene()
	{
		return MainMenuScene;
	}
	
	public GameObject GetLevelSelectionScene()
	{
		return LevelSelectionScene;
	}
	public GameObject GetCarSelectionScene()
	{
		return CarSelectionScene;
	}
}
