/*
 * Kills the player on contact by starting the game-over reload and locking input through
 * inDialogue.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter(Collider col) {
		if(col.CompareTag("Player")) {
			// Runs on the persistent controller so the coroutine keeps going after this scene is
			// unloaded.
			GameController.Instance.StartCoroutine(GameController.GameOver());
			GameController.Stats.inDialogue = true;
		}
	}
}
