using UnityEngine;

public class CameraFollow : MonoBehaviour {
	
	public Transform target;

	// Use this for initialization
	void Start () {
		transform.eulerAngles = new Vector3(55,0,0);
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Stops following once the target falls below -10, so the camera holds its view during a
		// fall.
		if (target.position.y > -10)
		{
			// Fixed offset of 30 up and 20 back, paired with the 55 degree tilt set in Start.
			transform.position = new Vector3(target.position.x, target.position.y + 30, target.position.z - 20);
		}
	}
}
