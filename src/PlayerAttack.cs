/*
 * Starts a 0.6 second attack on Fire1 when the player is not hurt, rolling or already attacking,
 * and enables the hit box only during the first 0.3 seconds of it.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour {
	
	private Animator animator;
	public Collider hitBox;
	private Health myHealth;
	private PlayerMovement movement;
	
	private float attacking;
	
	public bool isAttacking {
		// attacking counts down from 0.6, so this is true only for the first 0.3 seconds.
		get { if(attacking > 0.3f) return true; else return false; }
	}
	
	void Start () {
		animator = (Animator)GetComponentInChildren(typeof(Animator));
		myHealth = GetComponent<Health>();
		movement = GetComponent<PlayerMovement>();
	}
	
	void Update () {
		// Requiring attacking to be 0 or less allows one attack per 0.6 seconds.
		if(Input.GetButtonDown("Fire1") && attacking <= 0 && !myHealth.isHurt && !movement.isRolling) {
			animator.SetTrigger("Attack");
			attacking = 0.6f;
		}
		
		if(attacking > 0) {
			attacking -= Time.deltaTime;
		}
		
		if(isAttacking) {
			hitBox.enabled = true;
		}
		else {
			hitBox.enabled = false;
		}


	}
}
