using UnityEngine;

public class GateToFinal : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Opens once artifacts 0 and 1 are both collected.
		if(GameController.Stats.artifacts[0] && GameController.Stats.artifacts[1])
			Destroy(gameObject);
	}
	
}
