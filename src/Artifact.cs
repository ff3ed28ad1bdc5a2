/*
 * Floating pickup that records its collection in the shared player stats and removes itself. Start
 * also removes it at once if its slot is already set, so a collected artifact stays gone after the
 * scene reloads.
 */
using UnityEngine;

public class Artifact : MonoBehaviour {
	
	public int id;
	
	Transform myTransform;
	float homeY;
	
	// Use this for initialization
	void Start () {
		// id indexes the four-slot artifacts array in PlayerStats, so it must be 0 to 3.
		if(GameController.Stats.artifacts[id]) {
			Destroy(gameObject);
			return;
		}
		myTransform = transform;
		homeY = myTransform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		// Bobs up to 0.5 units above and below the starting height, with a period of about 7.85
		// seconds (2π / 0.8).
		myTransform.position = new Vector3(myTransform.position.x, homeY + Mathf.Sin(Time.time*0.8f)*0.5f, myTransform.position.z);
		// Spins 50 degrees per second about the vertical axis.
		myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, myTransform.eulerAngles.y + Time.deltaTime*50, myTransform.eulerAngles.z);
	}
	
	void OnTriggerEnter(Collider col) {
		if(col.CompareTag("Player")) {
			GameController.Stats.artifacts[id] = true;
			Destroy(gameObject);
		}
	}
}
