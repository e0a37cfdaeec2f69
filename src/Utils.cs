/*
 * Static helpers that scale values laid out for a 960 by 640 reference screen to the current
 * screen size and aspect ratio, plus input and network checks.
 */
using UnityEngine;

public class Utils 
{
		public static float getX(float valX)
		{
			// Multiplying and dividing by 100 cancel out, so this is valX * Screen.width / 960;
			// 480 on a 1920-wide screen gives 960. percX is the same calculation, and getY and
			// percY use 640 and Screen.height instead.
			float v = (valX / 960) * 100;
			float val = (v / 100) * Screen.width;
			
			return val;
		}
		
		public static float getY(float valY)
		{
			float v = (valY / 640) * 100;
			float val = (v / 100) * Screen.height;
			
			return val;
		}

		public bool isBackKeyPressed()
		{
				return Input.GetKeyDown(KeyCode.Escape);
		}

		public static float percX(float valX)
		{
			float v = (valX / 960) * 100;
			float val = (v / 100) * Screen.width;
			return val;
		}
		
		public static float percY(float valY)
		{
			float v = (valY / 640) * 100;
			float val = (v / 100) * Screen.height;
			return val;
		}

		public static Vector3 getVector3(Vector3 vect)
		{		
			// The factor is the current aspect ratio divided by the reference ratio of 1.5; on a
			// 1920 by 1080 screen, x is multiplied by about 1.185.
			vect.x = (vect.x * 640f / 960f) *  (float)Screen.width / (float)Screen.height;
			return vect;
		}

		/// <summary>
		/// Only localScale.x and localPosition.x change; y and z keep their values.
		/// </summary>
		public static void makeMultiresObject(Transform obj)
		{
			float tx = obj.localScale.x;
			float ty = obj.localScale.y;
				
			float x = tx * (640f / 960f) *  (float)Screen.width / (float)Screen.height;
			float y = ty * (960f / 640f) *  (float)Screen.width / (float)Screen.height;


			obj.localScale = new Vector3 (x, obj.localScale.y, obj.localScale.z);
					

			float vx = (obj.localPosition.x * (640f / 960f) *  (float)Screen.width / (float)Screen.height);
			
			obj.localPosition = new Vector3 (vx, obj.localPosition.y, obj.localPosition.z);
		}

		public static float getMultiObjectX(Transform obj)
		{
			float tx = obj.localScale.x;
			float x = tx * (640f / 960f) *  (float)Screen.width / (float)Screen.height;			
			return x;
		}
	
		public static float getMultiObjectY(Transform obj)
		{
			float ty = obj.localScale.y;			
			float y = ty * (960f / 640f) *  (float)Screen.width / (float)Screen.height;					
			return y;
		}
	
		public static float getMultiObjPosX(float x)
		{			
			float vx = (x * (640f / 960f) *  (float)Screen.width / (float)Screen.height);	
			return vx;
		}

		
		public static bool isInternetConnected()
		{		
				// True for reachability over a local network or mobile data; NotReachable gives
				// false.
				return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
		}

}
