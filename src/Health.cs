/*
 * Hit points for the player and enemies, with a 0.35 second invulnerability window after each hit.
 * Damage plays a sound, spawns blood, triggers the Hurt animation and deactivates the object at
 * zero. For the player it mirrors health into the shared stats and starts game over on death.
 */
using UnityEngine;

public class Health : MonoBehaviour {
	
	public float health = 3;
	public float maxHealth = 3;
	
	public GameObject ragdoll;
	
	public GameObject blood;
	public AudioSource hurtSound;
	
	/// <summary>
	/// True while hitTime counts down; Enemy, PlayerMovement and PlayerAttack read it to freeze or
	/// block actions.
	/// </summary>
	public bool isHurt {
		get {if (hitTime > 0) return true; else return false;}
	}
	
	float hitTime;
	Animator animator;
	
	// Use this for initialization
	void Start () {
		animator = (Animator)GetComponentInChildren(typeof(Animator));
		// The player takes its values from stats, so damage carries across scenes.
		if(CompareTag("Player")) {
			health = GameController.Stats.health;
			maxHealth = GameController.Stats.maxhealth;
		}
	}

	public void Heal() {
		health = maxHealth;
		GameController.Stats.health = health;
	}
	
	public void Damage(float amount) {
		// Hits during the window, or while the player's roll is in its first 0.7 seconds, do
		// nothing.
		if(hitTime > 0)
			return;
		
		if(CompareTag("Player")) {
			if(GetComponent<PlayerMovement>().isRolling)
				return;
		}
		
		if(hurtSound) hurtSound.Play();
		
		if(blood) {
			GameObject b = Instantiate(blood, transform.position + Vector3.up * 3, transform.rotation) as GameObject;
			b.transform.eulerAngles = new Vector3(-90,0,0);
		}
		
		// Example: with health 3, a hit gives 2 and blocks further hits for 0.35 seconds; two more
		// hits bring it to 0 and deactivate the object.
		health -= amount;
		hitTime = 0.35f;
		
		animator.SetTrigger("Hurt");
		
		if(health <= 0) {
			gameObject.SetActive(false);
			
			if(ragdoll) {
				GameObject r = Instantiate(ragdoll, transform.position + Vector3.up * 1, transform.rotation) as GameObject;
				r.rigidbody.AddForce(Vector3.back * 3000);
			}
			// Started on the controller because this object has just been deactivated and cannot
			// run coroutines.
			if(CompareTag("Player")) {
				GameController.Instance.StartCoroutine(GameController.GameOver());
			}
		}
		
		if(CompareTag("Player")) {
			GameController.Stats.health = health;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(hitTime > 0)
			hitTime -= Time.deltaTime;
	}
}
