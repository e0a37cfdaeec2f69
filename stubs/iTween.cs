// Stand-in for iTween, the tweening library: only the calls that the game makes. ScaleTo really
// moves localScale to its target, linearly; a loop ends at its target; PunchScale leaves the scale
// as it found it; the camera fades keep the fade's amount and draw nothing.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutElastic, easeInBack, easeOutBounce, easeInOutBack }

	public enum LoopType { pingPong }

	public static float cameraFadeAmount;

	private Hashtable args;
	private bool started;
	private Vector3 from, to;
	private float delay, time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Replaces the scale tween running on target; x, y and z left out keep their value.
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.args = args;
		tween.started = false;
		tween.elapsed = 0;
		tween.delay = Number(args, "delay", 0);
		tween.time = Number(args, "time", 1);
	}

	public static void PunchScale(GameObject target, Hashtable args)
	{
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.args = null;
	}

	public static void CameraFadeAdd()
	{
	}

	public static void CameraFadeTo(Hashtable args)
	{
		cameraFadeAmount = Number(args, "amount", cameraFadeAmount);
	}

	public static void CameraFadeFrom(Hashtable args)
	{
	}

	private static float Number(Hashtable args, string key, float value)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;
	}

	void Update()
	{
		if (args == null)
			return;
		float dt = true.Equals(args["ignoretimescale"]) ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			delay -= dt;
			if (delay > 0)
				return;
			started = true;
			from = transform.localScale;
			to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
		}
		elapsed += dt;
		float k = time > 0 ? Mathf.Min(1, elapsed / time) : 1;
		transform.localScale = Vector3.Lerp(from, to, k);
		if (k >= 1)
			args = null;
	}
}
