/*
 * Measures seconds since a start point using Time.timeSinceLevelLoad and subtracts paused spans.
 * It can report a periodic tick through Toggle once SetTimeDuration has set the interval.
 * StartTimer must be called before the elapsed time updates.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	public bool isStarted;
	public bool isPaused;

	private float timeDelay;

	/// <summary>
	/// Elapsed time is the current time minus start minus paused_seconds. The seconds field keeps
	/// the last value read, and stays -1 until it is first read while running.
	/// </summary>
	private double start = -1;
	
	private double startTime = -1;
	private double seconds = -1;

	private double start_paused_seconds = -1;
	private double paused_seconds = -1;
	
	public void reset()
	{
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;

		start = Time.timeSinceLevelLoad;
		startTime = 0;

	}
	
	public void Stop() 
	{		
				reset ();		
				isPaused = false;
				isStarted = false;
	}

	public void StartTimer()
	{
		if (isStarted)
			return;

		reset ();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	
	public void pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	public void resume()
	{
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void SetTimeDuration(float t)
	{
		timeDelay = t;
	}

	/// <summary>
	/// Moving start later shortens the elapsed time; if start passes the current time, the timer
	/// resets and stops.
	/// </summary>
	public void Increment(float t)
	{
		start += t;
		if(start > Time.timeSinceLevelLoad)
			reset();
	}
	public void Decrement(float t)
	{
		start -= t;
		if( start < 0)
			reset();
	}

	public int GetElapsedTime()
	{
		if (!isPaused && isStarted) 
		{
						seconds = Time.timeSinceLevelLoad - start - paused_seconds;
						int s = (int)seconds;
						return s;
				} 
				else 
				{
						return (int)seconds;
				}
	}

	public float GetElapsedSeconds()
	{
		if (!isPaused && isStarted) 
		{
				seconds = Time.timeSinceLevelLoad - start - paused_seconds;
				float s = (float)seconds;
				return s;
		} 
		else 
		{
				return (float)seconds;
		}
	}

	/// <summary>
	/// Returns true once per interval. With timeDelay 2, readings at 1.5, 2.1 and 3.9 seconds give
	/// false, true and false, and the next true comes at 4.1 or later.
	/// </summary>
	public bool Toggle()
	{
		if (!isPaused && isStarted) 
		{
		seconds = Time.timeSinceLevelLoad - start - paused_seconds;
		if (seconds - startTime >= timeDelay)
				{
						startTime = seconds;
						return true;
				}				

						return false;
		}
		
		return false;
	}
	
}
