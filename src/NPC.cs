/*
 * Creature that turns toward the player and toggles a text box when Fire1 is pressed within 4
 * units; walking away closes the box. It shows the message lines if the translator flag is set,
 * and otherwise a fixed untranslated description.
 */
using UnityEngine;

public class NPC : MonoBehaviour {

	Transform target;
	Transform myTransform;
	float rotationSpeed = 1;
	bool interacting;
	
	public string[] message;
	private string text;
	
	public void Interact() {
		interacting = !interacting;
	}
	
	void Awake() {
		myTransform = transform;
		// Joins the lines with a blank line after each, so {"Hi", "Go"} becomes "Hi\n\nGo\n\n".
		text = string.Empty;
		foreach(string line in message) {
			text += line + "\n\n";
		}
	}
	
	// Use this for initialization
	void Start () {
		target = GameObject.Find("Player").transform;
	}
	
	void OnGUI() {
		// Both boxes are 400 by 200 pixels, centred horizontally and 25 pixels from the top.
		if(interacting) {
			
			if(GameController.Stats.translator)
				GUI.Box(new Rect(Screen.width*0.5f - 200, 25, 400, 200), text, GameController.Instance.textStyle);
			else
				GUI.Box(new Rect(Screen.width*0.5f - 200, 25, 400, 200), "The clicking and slushing sounds\n\ndo not have any structure that you\n\ncan understand.\n\nThe strange being gestures south.", GameController.Instance.textStyle);
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 direction = target.position - myTransform.position;
		direction.y=0;
		transform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * rotationSpeed);
		
		if(direction.magnitude < 4) {
				
			// Pressing again closes the box; the same Fire1 press is also read by PlayerAttack.
			if(Input.GetButtonDown("Fire1")) {
				Interact();
			}
		}
		else {
			// Leaving the 4-unit range always closes the box.
			interacting = false;
			
		}
	}
}
