/*
 * Boss that turns slowly toward the player and, within 40 units, runs a small state machine timed
 * by one countdown. It waits, then keeps casting a line of fire patches along its facing. When
 * health reaches 1 or less, it drops artifact 3 and is destroyed 3 seconds later.
 */
using UnityEngine;

public class Magician : MonoBehaviour {
	
	enum States {
		STANDING,
		WAITING,
		AOE,
		FIREBALL,
		DEATH
	}
	
	Transform target;
	Transform myTransform;
	Animator animator;
	public GameObject artifact;
	
	Health myHealth;
	
	float rotationSpeed = 0.7f;
	private States currentState;
	
	public GameObject fireFloor;
	
	/// <summary>
	/// Countdown in seconds shared by all states; each state sets it and Update lowers it.
	/// </summary>
	float delay = 1;
	
	// Use this for initialization
	void Start () {
		animator = (Animator)GetComponentInChildren(typeof(Animator));
		target = GameObject.Find("Player").transform;
		myTransform = transform;
		myHealth = GetComponent<Health>();
	}
	
	/// <summary>
	/// Turns only part of the way each frame, ignoring height, and returns the horizontal distance
	/// to the player.
	/// </summary>
	float LookAtPlayer() {
		Vector3 direction = target.position - myTransform.position;
		direction.y=0;
		transform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * rotationSpeed);
		return direction.magnitude;
	}
	
	void CastFireball() {
		Vector3 forward = myTransform.forward;
		// Places nine patches at 2, 4, up to 18 units ahead.
		for(int i=1;i<10;i++) {
			Instantiate(fireFloor, myTransform.position + forward * i * 2, myTransform.rotation);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(delay > 0) delay-=Time.deltaTime;
		
		float distance = LookAtPlayer();
		
		// Past 40 units the countdown still runs, but no state advances.
		if(distance > 40)
			return;
		
		// The currentState check limits the artifact drop to once.
		if(myHealth.health <= 1 && currentState != States.DEATH) {
			GameObject a = Instantiate(artifact, myTransform.position + Vector3.up * 2, new Quaternion()) as GameObject;
			a.GetComponent<Artifact>().id = 3;
			delay = 3;
			currentState = States.DEATH;
		}
		
		switch(currentState) {
			
			case States.STANDING:
				if(delay <= 0) {
					// STANDING lasts the initial 1 second, then FIREBALL waits 0.5 seconds before
					// the first cast.
					currentState = States.FIREBALL;
					delay = 0.5f;
				}
				break;
			case States.WAITING:
				break;
			case States.AOE:
				break;
			case States.FIREBALL:
				// The trigger is set every frame in this state, while casts come once every
				// second.
				animator.SetTrigger("Casting");
				if(delay <= 0) {
					CastFireball();
					delay = 1f;
				}
				break;
			case States.DEATH:
				if(delay <= 0)
					Destroy(gameObject);
				break;
			default: break;
			
			
			
		}
		
	}
}
