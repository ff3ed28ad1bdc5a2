/*
 * Plain data kept by the GameController across scenes: health, dialogue lock, translator flag,
 * artifact flags and spawn point.
 */
using UnityEngine;

public class PlayerStats {
	
	public float health = 5;
	public float maxhealth = 5;
	
	public bool inDialogue;
	
	public bool translator;
	
	public bool[] artifacts = new bool[4];
	
	public Vector3 spawn = Vector3.zero;
	
	public void reset() {
		inDialogue = false;
	}
}
