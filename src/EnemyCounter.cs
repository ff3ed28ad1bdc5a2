/*
 * Watches the Enemy-tagged objects present at scene start. Once none of them is active, it spawns
 * the artifact 4 units above the last one seen active, and it does this once.
 */
using UnityEngine;

public class EnemyCounter : MonoBehaviour {
	
	GameObject[] enemies;
	GameObject lastEnemy;
	
	public GameObject artifact;
	
	bool spawnedArtifact;
	
	// Use this for initialization
	void Start () {
		// The list is fixed here, so enemies created later are not counted. Health deactivates
		// dead enemies, which the activeSelf check detects.
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
	}
	
	// Update is called once per frame
	void Update () {
		int count = 0;
		foreach(GameObject enemy in enemies) {
			if(enemy.activeSelf) {
				lastEnemy = enemy;
				count++;
			}
		}
		
		if(count <= 0 && !spawnedArtifact) {
			Instantiate(artifact, lastEnemy.transform.position + Vector3.up * 4, new Quaternion());
			spawnedArtifact = true;
		}
	}
}
