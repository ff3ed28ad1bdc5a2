/*
 * Draws a health bar at the bottom left: an empty 200-pixel box with a styled fill scaled by
 * health over maxHealth, so 2 of 5 fills 80 pixels.
 */
using UnityEngine;

public class PlayerUI : MonoBehaviour {

	Health health;
	
	public GUIStyle healthStyle;
	
	// Use this for initialization
	void Start () {
		health = GetComponent<Health>();
	}
	
	void OnGUI() {
		
		float percent = health.health / health.maxHealth;
		
		GUI.Box(new Rect(15, Screen.height-45, 200, 30), string.Empty);
		
		GUI.Box(new Rect(15, Screen.height-45, 200 * percent, 30), string.Empty, healthStyle);
		
	}
	
}
