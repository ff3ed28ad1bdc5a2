/*
 * On player contact, loads the named scene and stores location as the spawn point that
 * PlayerMovement applies in Start.
 */
using UnityEngine;

public class ChangeLevel : MonoBehaviour {
	
	public string level;
	public Vector3 location;
	
	void OnTriggerEnter(Collider col) {
		if(col.CompareTag("Player")) {
			Application.LoadLevel(level);
			GameController.Stats.spawn = location;
		}
	}
	
}
