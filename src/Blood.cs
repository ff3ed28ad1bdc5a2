using UnityEngine;

public class Blood : MonoBehaviour {

	ParticleSystem particles;
	
	// Use this for initialization
	void Start () {
		particles = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// Removes the effect once every particle has finished.
		if(particles && !particles.IsAlive())
			Destroy(gameObject);
	}
}
