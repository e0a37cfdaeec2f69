using System;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game: no prefs, the statics as at launch, no ad shown,
/// nothing bought, a desktop player. It fails when a script threw during the test.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Host.Log.Clear();
		Billing.Bought.Clear();
		PurchaseHandler.boughtProducts.Clear();
		MoPubAds.loaded.Clear();
		MoPubAds.shown.Clear();
		MoPubAds.bannerMade = MoPubAds.bannerShown = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Input.acceleration = Vector3.zero;
		Input.mouseHeld = false;
		GameConstants.Reset();
		GameConstants.levelNo = GameConstants.lastLevelIndex = GameConstants.selectedCarIndex = GameConstants.timesPlayed = 0;
		GameConstants.activeCar = 1;
		GameConstants.isAdsEnabled = true;
		GameConstants.isSirenActive = GameConstants.isLightActive = GameConstants.isFirstRun = false;
		GameConstants.firstObjCleared = GameConstants.secondObjCleared = false;
	}

	public void Dispose()
	{
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception"));
	}

	/// <summary>
	/// Loads the scene as the example does, then gives the inputs.
	/// </summary>
	protected static void Play(string scene, params string[] inputs)
	{
		Scenes.Start(scene);
		Run(inputs);
	}

	protected static void Run(params string[] inputs)
	{
		foreach (string input in inputs)
			Inputs.Run(input);
	}

	protected static GameObject Obj(string name)
	{
		return GameObject.Find(name) ?? Host.FindAny(name);
	}

	protected static bool Shown(string name)
	{
		return Obj(name).activeInHierarchy;
	}

	protected static string TextOf(string name)
	{
		return Obj(name).GetComponent<TextMesh>()?.text ?? Obj(name).GetComponent<UnityEngine.UI.Text>().text;
	}

	protected static bool Logged(string part)
	{
		return Host.Log.Exists(line => line.Contains(part));
	}

	protected static string Loaded
	{
		get { return Host.SceneName(Application.loadedLevel); }
	}
}
