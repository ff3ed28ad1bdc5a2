using UnityEngine;

public class GroundFire : MonoBehaviour {
	
	ParticleSystem particles;
	
	// Use this for initialization
	void Start () {
		particles = GetComponent<ParticleSystem>();
	}
	
	/// <summary>
	/// Damages once on entry; the player must carry a Health or this throws.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if(col.CompareTag("Player")) {
			col.GetComponent<Health>().Damage(1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(particles && !particles.IsAlive())
			Destroy(gameObject);
	}
}
