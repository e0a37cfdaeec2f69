using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game at MainMenu, or at the scene named as the argument, then reads one input a line
/// from standard input until it ends, runs the frames and prints what the game logs.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Start(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while ((line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0)
				Inputs.Run(line);
	}
}

/// <summary>
/// The player's inputs, one a line: click, drag, call, key, tilt, enter, leave, wait, show, prefs.
/// </summary>
public static class Inputs
{
	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
		case "click":
			Press(w[1]);
			Release();
			break;
		case "drag":
			if (Press(w[1]))
			{
				for (int i = 0; i < 5; i++)
				{
					Input.mousePosition.x += Number(w[2]) / 5;
					GameObject.Find(w[1]).SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
					Host.Step();
				}
				Release();
			}
			break;
		case "call":
			if (Active(w[1]))
				GameObject.Find(w[1]).SendMessage(w[2], w.Length > 3 ? (object)Host.FindAny(w[3]) ?? w[3] : null);
			Host.Step();
			break;
		case "key":
			var key = Enum.Parse<KeyCode>(w[1]);
			Input.keyDown = key;
			Host.Step();
			Input.keyUp = key;
			Host.Step();
			break;
		case "tilt":
			Input.acceleration = new Vector3(Number(w[1]), 0, 0);
			Host.Step();
			break;
		case "enter":
		case "leave":
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			Collider trigger = Active(w[1]) ? GameObject.Find(w[1]).GetComponent<Collider>() : null;
			if (player != null && trigger != null && trigger.enabled)
				trigger.gameObject.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", player.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
			Host.Step();
			break;
		case "wait":
			for (int frames = (int)Math.Round(Number(w[1]) / Host.Frame); frames > 0; frames--)
				Host.Step();
			break;
		case "show":
			GameObject go = GameObject.Find(w[1]) ?? Host.FindAny(w[1]);
			if (go == null)
				Console.WriteLine("show: no " + w[1]);
			else
				Console.WriteLine("show: " + w[1] + (go.activeInHierarchy ? " shown" : " hidden") + " " + (go.GetComponent<TextMesh>()?.text ?? go.GetComponent<Text>()?.text)
					+ string.Format(CultureInfo.InvariantCulture, " at {0},{1} turned {2}", go.transform.position.x, go.transform.position.y, go.transform.eulerAngles.y)
					+ (go.GetComponent<AudioSource>() != null ? " volume " + go.GetComponent<AudioSource>().volume.ToString(CultureInfo.InvariantCulture) : ""));
			break;
		case "prefs":
			foreach (var pref in PlayerPrefs.All)
				Console.WriteLine("prefs: " + pref.Key + " = " + pref.Value);
			break;
		default:
			Console.WriteLine("unknown input: " + line);
			break;
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static bool Active(string name)
	{
		if (GameObject.Find(name) != null)
			return true;
		Console.WriteLine("no active object " + name);
		return false;
	}

	/// <summary>
	/// A press over the object, with the mouse and with a touch, as the engine would raise it.
	/// </summary>
	static bool Press(string name)
	{
		if (!Active(name))
			return false;
		GameObject go = GameObject.Find(name);
		Input.mousePosition = go.transform.position;
		Input.mouseDown = Input.mouseHeld = true;
		Input.touches = new[] { new Touch { position = new Vector2(Input.mousePosition.x, Input.mousePosition.y), phase = TouchPhase.Began } };
		go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
		Host.Step();
		return true;
	}

	static void Release()
	{
		Input.mouseHeld = false;
		Input.mouseUp = true;
		Input.touches = new[] { new Touch { position = new Vector2(Input.mousePosition.x, Input.mousePosition.y), phase = TouchPhase.Ended } };
		Host.Step();
		Host.Step();
	}
}
