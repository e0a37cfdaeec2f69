/*
 * Plain data holders for two camera modes, an orbit around a target and a smoothed follow behind
 * it. They hold distances, speeds, angle and distance limits and damping factors, and carry no
 * logic.
 */
using UnityEngine;
using System;

namespace EVP
{
	[Serializable]
	public class CameraOrbitSettings
	{
		public float distance = 10;
		
		/// <summary>
		/// Space only inserts a 5-pixel gap between fields in the Inspector.
		/// </summary>
		[Space(5)]
		
		public float horizontalSpeed = 5;		
		public float verticalSpeed = 2.5f;
		public float distanceSpeed = 10;
		
		[Space(5)]
		
		public float minVerticalAngle = -20;
		public float maxVerticalAngle = 80;
		public float minDistance = 5;
		public float maxDistance = 50;
		
		[Space(5)]
		
		public float orbitDamping = 4;
		public float distanceDamping = 4;
	}

	[Serializable]
	public class CameraSmoothFollowSettings
	{
		public float distance = 10;
		public float height = 5;
		
		public float viewHeightRatio = 0.5f;

		[Space(5)]

		public float heightDamping = 2;
		public float rotationDamping = 3;

		[Space(5)]

		public bool followVelocity = true;
		public float velocityDamping = 5;
	}
}
