/*
 * Title menu with one centred 300 by 50 button that loads the StartingArea scene.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour {
	
	public GUITexture title;
	
	void OnGUI() {
		if( GUI.Button(new Rect(Screen.width*0.5f - 150,200,300,50), "Start Game") ) {
			Application.LoadLevel("StartingArea");
		}
		
	}
	
}
