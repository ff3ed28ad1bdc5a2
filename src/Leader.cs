/*
 * Makes a character turn smoothly toward the object named "Player" and show a dialogue box while
 * the player is near. Pressing Fire1 within 4 units toggles the box, and walking away closes it.
 * The text depends on the translator flag and on how many artifacts GameController.Stats records
 * as found.
 */
using UnityEngine;

public class Leader : MonoBehaviour {

	const string firstMessage = "Copious invitations for our prosperity.\n\n" +
								"Only the limber alien with robustness\n\n" + 
								"can salvage our obscured artifacts!\n\n" +
								"Aid from the five to conceptualize.";
	const string secondMessage = "Joyous! Half of safety is returned.\n\n" + 
								 "Hidden within this planet an artifact slumbers.\n\n" + 
								 "The last artifact located on planet beyond\n\n" + 
								 "northern dimensional breach.";
	const string thirdMessage = "Beyond ecstatic! Destruction of connected worlds\n\n" + 
								"averted when artifacts applied. Obliged countless\n\n" + 
								"debts to space alien who came through portal.\n\n" + 
								"Forever forward space alien in our mythos.";
	
	Transform target;
	Transform myTransform;
	
	bool interacting;
	
	string text;
	float rotationSpeed = 1f;
	
	public void Interact()
	{
		interacting = !interacting;
	}
	
	void Awake()
	{
		myTransform = transform;
	}
	
	void Start () 
	{
		// Find returns null if no object is named "Player", so reading .transform would throw
		// here.
		target = GameObject.Find("Player").transform;
	}
	
	void OnGUI()
	{
		if (interacting)
		{
			if (GameController.Stats.translator)
			{
				// Artifacts 2 and 3 are checked only once 0 and 1 are found.
				if (GameController.Stats.artifacts[0] && GameController.Stats.artifacts[1])
				{
					if (GameController.Stats.artifacts[2] && GameController.Stats.artifacts[3])
						text = thirdMessage;
					else
						text = secondMessage;
				} else
					text = firstMessage;
				GUI.Box(new Rect(Screen.width*0.5f - 200, 25, 400, 200), text, GameController.Instance.textStyle);
			}
			else
				GUI.Box(new Rect(Screen.width*0.5f - 200, 25, 400, 200), "The clicking and slushing sounds\n\n" +
					 													"do not have any structure that you\n\n" +
																		"can understand.\n\n" +
																		"The strange being gestures ahead.", GameController.Instance.textStyle);
		}
			
	}
	
	void Update () 
	{
		Vector3 relativePos = target.position - myTransform.position;
		// Zeroing y keeps the turn to yaw and makes the distance check below horizontal.
		relativePos.y = 0;
		// Each frame covers a deltaTime-sized fraction of the remaining angle, so at 60 fps it
		// turns about 1/60 of the gap, easing in.
		transform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(relativePos), Time.deltaTime*rotationSpeed);
		
		if(relativePos.magnitude < 4)
		{
			if(Input.GetButtonDown("Fire1"))
		  	{
				Interact();
			}
		}
		else
			interacting = false;
		
	}
}
