// Stand-in for SmoothLookAt, the script that turns an object toward a target: it turns about y.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;

	void Update()
	{
		if (target == null)
			return;
		Vector3 d = target.position - transform.position;
		transform.eulerAngles = new Vector3(0, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
	}
}
