/*
 * Persistent singleton that holds the PlayerStats carried across scene loads, the shared text
 * style and the game-over coroutine.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	
	public PlayerStats stats;
	private static GameController instance;
	public GUIStyle textStyle;
	
	/// <summary>
	/// Waits 1.5 seconds, reloads the current scene, then refills health in stats, which Health
	/// copies in Start.
	/// </summary>
	public static IEnumerator GameOver() {
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(Application.loadedLevel);
		Instance.stats.health = Instance.stats.maxhealth;
	}
	
	public static GameController Instance {
		get { return instance; }
	}
	
	public static PlayerStats Stats {
		get { return instance.stats; }
	}
	
	void Start() {

	}
	
	void Awake() {
		// A controller arriving with a later scene destroys itself, so the first instance and its
		// stats survive.
		if(instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		else {
			instance = this;

			stats = new PlayerStats();
			
			DontDestroyOnLoad(gameObject);
		}
	}
}
