using UnityEngine;
using Xunit;

/// <summary>
/// Plays levels through the GamePlay script: the intro hand-over, mission points and their
/// cutscenes, the countdown, the pause and rate layers, siren, lights and steering. Each test sets
/// GameConstants or prefs, plays a level scene with timed inputs, enters trigger zones or calls
/// GamePlay methods, then checks shown objects, texts, prefs and transforms. Most inputs wait 6.5 s
/// first, since the player gets control only after six seconds, and each mission point takes 8 s,
/// so 8.5 s is waited per point.
/// </summary>
public class LevelTests : GameTest
{
	// GangWarStart hands over to the player after 6 s; level 5 needs only MissionPoint1 (2 s fade, 6 s hold)
	static readonly string[] WinLevel5 = { "wait 6.5", "enter MissionPoint1", "wait 8.5" };

	[Fact]
	public void LevelStartsWithTheSelectedCarAtItsPoint()
	{
		GameConstants.levelNo = 4;
		GameConstants.selectedCarIndex = 2;
		GameConstants.activeCar = 3;
		GameConstants.isSirenActive = true;
		GameConstants.firstObjCleared = GameConstants.secondObjCleared = true;
		Play("level-4");
		// Selected car index 2 picks Car2 and puts it at its start point, while the other cars
		// stay hidden.
		Assert.True(Shown("GamePlay") && Shown("Car2"));
		Assert.False(Shown("Car0") || Shown("Car1"));
		Assert.Equal(new Vector3(400, 600, 0), Obj("Car2").transform.position);
		Assert.False(Shown("Sirens"));
		Assert.True(Shown("Lights"));
		Assert.True(Obj("SteerControls").activeSelf);
		Assert.False(Obj("TiltControls").activeSelf);
		// Starting a level clears both objective flags even when they were set before.
		Assert.False(GameConstants.firstObjCleared || GameConstants.secondObjCleared);
	}

	[Fact]
	public void RunningOutOfTimeFailsTheMission()
	{
		GameConstants.levelNo = 1;
		PlayerPrefs.SetInt("totalcash", 500);
		Play("level-1", "wait 6.5");
		// Control starts at 6 s, so after 6.5 s half a second of the 300 s has gone; 299.5 s
		// remaining reads 4:59, with the part second dropped.
		Assert.Equal("4:59", TextOf("GameTime"));
		Run("wait 300");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("LevelFailLayer"));
		// The fail layer shows the saved 500 both as cash and as total, and its time is written
		// padded as 00:00.
		Assert.Equal("500", TextOf("LevelFailCash"));
		Assert.Equal("00:00", TextOf("LevelFailTime"));
		Assert.Equal("500", TextOf("LevelFailTotal"));
	}

	[Fact]
	public void MissionPointPlaysItsCutsceneAndClearsAnObjective()
	{
		GameConstants.levelNo = 2;
		// The objective dialog is closed before entering the point, so that its reappearance later
		// is the point's doing.
		Play("level-2", "wait 6.5", "call GamePlay closeObjDialog ObjDialog", "enter MissionPoint1");
		Assert.False(Shown("Controls") || Shown("UI"));
		Assert.True(Obj("Car0").GetComponent<Rigidbody>().isKinematic);
		Run("wait 2");
		Assert.True(Shown("PointCamera1"));
		Assert.False(Shown("Main Camera"));
		// After the 2 s fade and the 6 s hold the main camera, controls and UI are back, and the
		// car can move again.
		Run("wait 6");
		Assert.True(Shown("Main Camera") && Shown("Controls") && Shown("UI"));
		Assert.False(Obj("Car0").GetComponent<Rigidbody>().isKinematic);
		Assert.True(Shown("ObjDialog") && Shown("MissionPoint2"));
		Assert.True(GameConstants.firstObjCleared);
	}

	[Fact]
	public void MissionPointIgnoresOtherCollidersAndPointsDuringACutscene()
	{
		GameConstants.levelNo = 2;
		Play("level-2", "wait 6.5");
		// A collider other than the car's, from SoundZone, must not start the cutscene, so the UI
		// stays shown.
		Obj("MissionPoint1").SendMessage("OnTriggerEnter", Obj("SoundZone").GetComponent<Collider>());
		Assert.True(Shown("UI"));
		Run("enter MissionPoint1");
		Obj("MissionPoint2").SetActive(true);
		// A second point entered during the first cutscene is ignored and its collider stays
		// enabled.
		Run("enter MissionPoint2", "wait 3");
		Assert.False(Shown("PointCamera2"));
		Assert.True(Obj("MissionPoint2").GetComponent<Collider>().enabled);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void MissionCompletePaysAndUnlocksTheNextLevel(int rated, bool asked)
	{
		GameConstants.levelNo = 5;
		GameConstants.timesPlayed = 2;
		PlayerPrefs.SetInt("totalcash", 500);
		PlayerPrefs.SetInt("rateus", rated);
		Play("level-5", WinLevel5);
		Assert.Equal(590, PlayerPrefs.GetInt("totalcash"));
		Assert.Equal(6, PlayerPrefs.GetInt("unlockedlevels"));
		Assert.True(Shown("LevelCompleteLayer"));
		Assert.Equal("500", TextOf("LevelCompCash"));
		Assert.Equal(TextOf("GameTime"), TextOf("LevelCompTime"));
		Assert.Equal("590", TextOf("LevelCompTotal"));
		Assert.False(Shown("Controls"));
		Assert.Equal(asked, Shown("RateDialog"));
	}

	[Theory]
	[InlineData("resumeGame", "level-3")]
	[InlineData("restartGame", "level-3")]
	[InlineData("restartGame2", "level-3")]
	[InlineData("gotoMainMenu", "MainMenu")]
	[InlineData("gotoMainMenu2", "MainMenu")]
	[InlineData("nextLevel", "level-4")]
	public void PauseLayerButtonsResumeOrLoadTheirScene(string button, string scene)
	{
		GameConstants.levelNo = 3;
		Play("level-3", "wait 6.5", "call GamePlay pauseGame");
		Assert.True(Shown("PauseLayer"));
		Assert.Equal(0f, Time.timeScale);
		Run("call GamePlay " + button);
		Assert.Equal(scene, Loaded);
		Assert.Null(GameObject.Find("PauseLayer"));
		// only resuming keeps the running level: a loaded level starts with its UI off
		Assert.Equal(button == "resumeGame", GameObject.Find("UI") != null && Time.timeScale == 1);
	}

	[Theory]
	[InlineData("rateTheGame", true, 1)]
	[InlineData("dismissRateDialog", false, 0)]
	public void RateDialogRatesOrCloses(string button, bool opened, int rateus)
	{
		GameConstants.levelNo = 5;
		GameConstants.timesPlayed = 2;
		Play("level-5", WinLevel5);
		Assert.True(Shown("RateDialog"));
		Run("call GamePlay " + button);
		Assert.False(Shown("RateDialog"));
		Assert.Equal(opened, Logged("OpenURL https://play.google.com/store/apps/details?id="));
		Assert.Equal(rateus, PlayerPrefs.GetInt("rateus"));
	}

	[Fact]
	public void SirenAndLightsButtonsFlipThem()
	{
		Play("level-1", "call GamePlay sirenToggle", "call GamePlay lightsToggle");
		// Both flags start true at launch, so a single toggle turns each of them off.
		Assert.False(Shown("Sirens") || Shown("Lights"));
		Assert.False(GameConstants.isSirenActive || GameConstants.isLightActive);
		Run("call GamePlay sirenToggle");
		Assert.True(Shown("Sirens") && GameConstants.isSirenActive);
	}

	[Theory]
	[InlineData(1, 0.5f)]
	[InlineData(0, 0f)]
	public void TiltSteersTheCarInTiltMode(int controls, float steer)
	{
		PlayerPrefs.SetInt("Controls", controls);
		Play("level-1", "wait 6.5", "tilt 0.5");
		Assert.Equal(controls == 0, Obj("SteeringWheel").activeSelf);
		Assert.Equal(controls == 1, Shown("TiltControls"));
		Assert.Equal(steer, Obj("Car0").GetComponent<CarDriving>().steer);
		// At steer 0.5 for 2 s the car turns by 0.5 times 90, which is 45 degrees; with the wheel
		// it does not turn.
		float y = Obj("Car0").transform.eulerAngles.y;
		Run("wait 2");
		// 45 degrees a second at full steer
		Assert.Equal(y + steer * 90, Obj("Car0").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void IntroHandsOverToThePlayerAfterSixSeconds()
	{
		Play("level-1", "wait 5.5");
		Assert.True(Shown("IntroCamera"));
		Assert.False(Shown("Main Camera") || Shown("Controls") || Shown("UI") || Shown("MissionPoint1"));
		Run("wait 1");
		// At 6 s the intro camera and start point go away, and the player's cameras, controls,
		// objective dialog and first point come up.
		Assert.False(Shown("IntroCamera") || Shown("StartPoint"));
		Assert.True(Shown("Main Camera") && Shown("Controls") && Shown("UI") && Shown("ObjDialog") && Shown("MissionPoint1"));
	}

	[Fact]
	public void SoundZoneFadesTheSoundInAndOut()
	{
		Play("level-1", "enter SoundZone", "wait 0.5");
		AudioSource source = Obj("SoundController").GetComponent<AudioSource>();
		// The volume moves by about one unit a second: near 0.5 after half a second, 1 after 1.5
		// s, 0 after 1.1 s out of the zone.
		Assert.InRange(source.volume, 0.4f, 0.6f);
		Run("wait 1");
		Assert.Equal(1f, source.volume);
		Run("leave SoundZone", "wait 1.1");
		Assert.Equal(0f, source.volume);
	}

	[Fact]
	public void TurntableTurnsHalfADegreeAFrame()
	{
		Play("MainMenu", "click PlayButton");
		float y = Obj("Turntable").transform.eulerAngles.y;
		Run("wait 1");
		// One second of waiting gives 15 degrees, which at half a degree a frame is 30 frames.
		Assert.Equal(y + 15, Obj("Turntable").transform.eulerAngles.y, 3);
	}

	[Theory]
	[InlineData(0, 2)]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	[InlineData(3, 3)]
	[InlineData(4, 2)]
	[InlineData(5, 1)]
	[InlineData(6, 3)]
	[InlineData(7, 3)]
	[InlineData(8, 3)]
	[InlineData(9, 3)]
	[InlineData(10, 3)]
	public void LevelCompletesAfterItsMissionPoints(int level, int points)
	{
		GameConstants.levelNo = level;
		Play("level-" + System.Math.Max(level, 1), "wait 6.5");
		for (int i = 1; i <= points; i++)
		{
			Assert.False(GameConstants.isMissionCompleted);
			Run("enter MissionPoint" + i, "wait 8.5");
		}
		Assert.True(GameConstants.isMissionCompleted);
		Assert.True(Shown("LevelCompleteLayer"));
	}

	[Theory]
	[InlineData(1, 300, "6.5", "4:59")]
	[InlineData(4, 360, "6.5", "5:59")]
	[InlineData(6, 420, "6.5", "6:59")]
	[InlineData(7, 480, "6.5", "7:59")]
	[InlineData(8, 420, "6.5", "6:59")]
	[InlineData(9, 360, "6.5", "5:59")]
	[InlineData(10, 300, "256.5", "49")]
	public void LevelTimeGivesEachLevelItsSeconds(int level, int seconds, string wait, string text)
	{
		GameConstants.levelNo = level;
		Play("level-" + level, "wait " + wait);
		Assert.Equal(seconds, PlayerPrefs.GetInt("Time"));
		Assert.Equal(text, TextOf("GameTime"));
	}
}
