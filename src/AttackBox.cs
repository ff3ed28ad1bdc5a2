/*
 * Trigger volume that deals 1 damage on every physics step of overlap with the opposing side;
 * Health's 0.35 second hit window limits how often that damage lands.
 */
using UnityEngine;

public class AttackBox : MonoBehaviour {
	
	public bool player;
	
	void OnTriggerStay(Collider col) {
		// When player is true, the box hits Enemy-tagged colliders; otherwise it hits the Player.
		if(player) {
			if(col.CompareTag("Enemy")) {
				Health enemy = col.GetComponent<Health>();
				
				if(enemy) {
					enemy.Damage(1);
				}
			}
		}
		else {
			if(col.CompareTag("Player")) {
				Health playerHealth = col.GetComponent<Health>();
				
				if(playerHealth) {
					playerHealth.Damage(1);
				}
			}
		}
	}
}
