using UnityEngine;

public class Translator : MonoBehaviour {
	
	/// <summary>
	/// Static, so all translators share one message flag.
	/// </summary>
	private static bool showMessage;
	private string message = "Your mind is overwhelmed with a blinding white light.\n\nAs your senses return to you, the Alien in front of you\n\nbegins to speak, but now words construe meaning.\n\n'Space Alien Welcome, expecting before the creation.\n\nWe convey acknowledgments.'";
	
	private float timer;
	
	// Use this for initialization
	void Start () {
		showMessage = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(showMessage) {
			timer-=Time.deltaTime;
			// Waits half a second before accepting a dismiss, so a Fire1 already held on arrival
			// doesn't skip the message.
			if(timer < 0) {
				if(Input.GetButton("Fire1")) {
					GameController.Stats.inDialogue = false;
					showMessage = false;
					Destroy(gameObject);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider col) {
		if(col.CompareTag("Player")) {
			// Always heals on touch, but the translator is given only once.
			col.GetComponent<Health>().Heal();
			
			if(!GameController.Stats.translator) {
				GameController.Stats.translator = true;
				
				timer = 0.5f;
				showMessage = true;
				
				// Freezes the player until the message is dismissed.
				GameController.Stats.inDialogue = true;
			}
		}
	}

	void OnGUI() {
		if(showMessage) {
			GUI.Box(new Rect(Screen.width*0.5f - 200, 25, 400, 200), message, GameController.Instance.textStyle);
		}
	}
}
