/*
 * Melee chaser. When the player is within 20 units horizontally, it turns toward them and runs.
 * Within 3 units it triggers a one-second attack, and its hit box is enabled while that attack
 * counts down. Being hurt stops movement and cancels the attack.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	
	public Collider hitBox;
	public float rotationSpeed = 2;
	public float moveSpeed = 5;
	CharacterController controller;
	Transform target;
	Transform myTransform;
	Animator animator;
	float attacking;
	
	Health myHealth;
	
	void Awake() {
		myTransform = transform;
		myHealth = GetComponent<Health>();
	}

	// Use this for initialization
	void Start () {
		target = GameObject.Find("Player").transform;
		controller = GetComponent<CharacterController>();
		animator = (Animator)GetComponentInChildren(typeof(Animator));
	}
	
	// Update is called once per frame
	void Update () {
		
		//movement
		if(myHealth.isHurt) {
			// SimpleMove applies gravity, so a zero move still keeps the enemy on the ground while
			// it is stunned.
			controller.SimpleMove(Vector3.zero);
			attacking = 0;
			return;
		}
		// The box is off on the frame that triggers an attack and on from the next frame until
		// attacking, which starts at 1, falls to 0.
		if(attacking > 0) {
			attacking-= Time.deltaTime;
			hitBox.enabled = true;
		}
		else {
			hitBox.enabled=false;
		}
		
		Vector3 direction = target.position - myTransform.position;
		// Height is ignored, so both the turning and the 20 and 3 unit ranges are horizontal only.
		direction.y=0;
		float distance = direction.magnitude;
		
		if(distance < 20) {
			animator.SetFloat("Run", 1);
			transform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * rotationSpeed);
			controller.SimpleMove(myTransform.forward * moveSpeed);
			if(distance < 3 && attacking <= 0) {
				animator.SetTrigger("Attack");
				attacking = 1;
				hitBox.enabled=false;
			}
		}
		else {
			animator.SetFloat("Run", 0);
			controller.SimpleMove(Vector3.zero);
		}
	}
}
