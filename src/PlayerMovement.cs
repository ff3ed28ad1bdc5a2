/*
 * Character movement. Input gives a target velocity that momentum eases toward, more slowly in the
 * air. Fire2 rolls with a forward burst, and Jump sets an upward velocity while grounded. Gravity
 * builds up in vertVel, and momentum, vertical velocity and the roll push are summed into one
 * Move. Dialogue zeroes input and blocks rolling and jumping, as being hurt also does.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {
	
	CharacterController controller;
	private const float baseGravity = 20;
	
	float fallSpeed = 5;
	float rotationSpeed = 20;
	float jumpStr = 25;
	float moveSpeed = 15;
	
	Vector3 momentum = Vector3.zero;
	
	bool jumping;
	 
	float vertVel;
	float rolling;
	
	public bool isRolling {
		get { if(rolling > 0.3f) return true; else return false; }
	}
	
	Animator animator; 
	Health myHealth;

	// Use this for initialization
	void Start () {
		controller = GetComponent<CharacterController>();
		animator = (Animator)GetComponentInChildren(typeof(Animator));
		myHealth = GetComponent<Health>();
		vertVel = -baseGravity;
		
		// Uses the spawn point that ChangeLevel stored, with zero meaning the scene position is
		// kept. reset then clears the inDialogue lock left by a death.
		if(GameController.Stats.spawn != Vector3.zero)
			transform.position = GameController.Stats.spawn;
		GameController.Stats.reset();
	}
	
	// Update is called once per frame
	void Update () {
		
		// With the default gravity of -9.81 and fallSpeed 5, the fall speeds up by about 49 units
		// per second each second.
		vertVel += Physics.gravity.y * Time.deltaTime * fallSpeed;
		
		Vector3 direction = new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"));
		// Normalizing keeps diagonal input as fast as straight input; the result is then scaled to
		// 15.
		direction.Normalize();
		direction *= moveSpeed;
		
		if(GameController.Stats.inDialogue) {
			direction = Vector3.zero;
		}
		
		//roll
		if(rolling > 0) {
			rolling -= Time.deltaTime;
		}
		else if(Input.GetButtonDown("Fire2") && !myHealth.isHurt && !GameController.Stats.inDialogue) {
			
			// rolling counts down from 1, and isRolling is true only above 0.3, so for the first
			// 0.7 seconds.
			rolling = 1.0f;
			// Adds 20 units per second forward; the cap below then limits momentum to 15.
			momentum += transform.forward * baseGravity;
			animator.SetTrigger("Roll");
		}
		
		//speed limit
		if(momentum.magnitude > moveSpeed) {
			momentum.Normalize();
			momentum *= moveSpeed;
		}
		
		//bump head
		if(vertVel > 0 && (controller.collisionFlags & CollisionFlags.Above) != 0)
			vertVel = 0;
		
		//weight control when grounded / not grounded
		float weight = 0.2f;
		if(controller.isGrounded) {
			
			animator.SetBool("Jump", false);
			// Landing with no input drops the momentum carried through the air.
			if(jumping && direction == Vector3.zero) {
				momentum = Vector3.zero;
			}
			jumping = false;
			
			//slow down on ground after roll or speed boost
			if(direction == Vector3.zero && !isRolling) {
				// Removes 70% each frame, so a momentum of 10 becomes 3, then 0.9.
				momentum = Vector3.Lerp(momentum, Vector3.zero, 0.7f);
			}
			
			// Resets the built-up fall to a steady -20 so the controller keeps pressing into the
			// ground.
			vertVel = -1 * baseGravity;
			
			if(Input.GetButtonDown("Jump") && !isRolling && !myHealth.isHurt && !GameController.Stats.inDialogue) {
				vertVel = jumpStr;
				animator.SetBool("Jump", true);
			}
		}
		//not grounded
		else {
			animator.SetBool("Jump", true);
			jumping = true;
		
			// In the air, momentum moves 5% of the way to the input per frame, against 20% on the
			// ground.
			weight = 0.05f;
		}
		
		if(direction != Vector3.zero)
			momentum = Vector3.Lerp(momentum, direction, weight);
		
		if(momentum != Vector3.zero) {
			animator.SetFloat("Run", 1);
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(momentum), Time.deltaTime * rotationSpeed );
		}
		else {
			animator.SetFloat("Run", 0);
		}
		
		Vector3 rollVector = Vector3.zero;
		if(isRolling) {
			// The extra push falls from 10 at the start of the roll to 3 when isRolling ends.
			rollVector = transform.forward * rolling * 10;
		}
		
		// All parts are velocities, so they are scaled by frame time here.
		controller.Move((momentum + new Vector3(0, vertVel, 0) + rollVector) * Time.deltaTime);
	}
}
