// The start: does the engine's part. It builds the levels from src/'s classes, as the engine's
// levels placed them, and plays them from typed input, printing what the screen would show.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for the scenes: Setup registers the level names and Build, which Application.Load
/// calls with a level's name once it has destroyed every object that is not kept.
/// </summary>
public static class Levels {
	
	public static void Setup() {
		// Their order gives the indices of loadedLevel and LoadLevel(int): Title 0, StartingArea
		// 1, Final 2.
		Application.levels = new List<string> { "Title", "StartingArea", "Final" };
		Application.builder = Build;
	}
	
	static GameObject Make(string name, float x, float y, float z) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}
	
	// A prefab is made deactivated; Instantiate gives active copies.
	static GameObject Prefab(string name) {
		GameObject o = new GameObject(name);
		// Inactive, a prefab is never live, so it gets no messages, GameObject.Find does not see
		// it and its collider is never tested.
		o.SetActive(false);
		return o;
	}
	
	static Collider Trigger(GameObject o, float radius) {
		// Triggers are spheres: two colliders touch when their centres are nearer than the sum of
		// their radii and at least one is a trigger, e.g. the Translator at (0, 1, 8) with radius
		// 1 and the player of radius 1 at (0, 0, 8) are 1 apart, under 2.
		Collider c = o.AddComponent<Collider>();
		c.isTrigger = true;
		c.radius = radius;
		return c;
	}
	
	// A hitbox 1.5 ahead of its owner, turning with it.
	static GameObject HitBox(GameObject owner) {
		GameObject hitBox = new GameObject(owner.name + "HitBox");
		hitBox.transform.parent = owner.transform;
		// localPosition is relative to the owner, so an owner turned 90 degrees about y has its
		// box at owner + (1.5, 0, 0).
		hitBox.transform.localPosition = new Vector3(0, 0, 1.5f);
		return hitBox;
	}
	
	static GameObject Player() {
		GameObject player = Make("Player", 0, 0, 0);
		player.tag = "Player";
		player.AddComponent<CharacterController>().radius = 1;
		player.AddComponent<Animator>();
		player.AddComponent<Health>();
		player.AddComponent<PlayerMovement>();
		GameObject hitBox = HitBox(player);
		// Only the player's box sets player; the enemies' boxes in AddEnemy keep the default.
		hitBox.AddComponent<AttackBox>().player = true;
		player.AddComponent<PlayerAttack>().hitBox = Trigger(hitBox, 1);
		player.AddComponent<PlayerUI>().healthStyle = new GUIStyle();
		return player;
	}
	
	static void AddEnemy(string name, float x, GameObject blood, GameObject ragdoll) {
		GameObject enemy = Make(name, x, 0, -30);
		enemy.tag = "Enemy";
		enemy.AddComponent<CharacterController>().radius = 1;
		enemy.AddComponent<Animator>();
		Health health = enemy.AddComponent<Health>();
		health.blood = blood;
		health.ragdoll = ragdoll;
		health.hurtSound = enemy.AddComponent<AudioSource>();
		GameObject hitBox = HitBox(enemy);
		hitBox.AddComponent<AttackBox>();
		enemy.AddComponent<Enemy>().hitBox = Trigger(hitBox, 1);
	}
	
	static void AddChangeLevel(string name, float z, string level, Vector3 location) {
		GameObject o = Make(name, 0, 0, z);
		// A radius-2 trigger; location is where the player is to stand in the new level, as the
		// tests check with (0, 0, 44) after Final's exit at z -10.
		Trigger(o, 2);
		ChangeLevel change = o.AddComponent<ChangeLevel>();
		change.level = level;
		change.location = location;
	}
	
	public static void Build(string level) {
		// Every build, Title's too, adds a GameController, yet the tests expect the first one to
		// stay and a single one to remain after a load.
		new GameObject("GameController").AddComponent<GameController>().textStyle = new GUIStyle();
		if(level == "Title") {
			new GameObject("TitleScreen").AddComponent<TitleScreen>();
			return;
		}
		GameObject player = Player();
		new GameObject("Camera").AddComponent<CameraFollow>().target = player.transform;
		
		// The reward prefab, given to the Magician in Final and to the EnemyCounter in
		// StartingArea.
		GameObject artifact = Prefab("Artifact");
		Trigger(artifact, 1);
		artifact.AddComponent<Artifact>();
		
		if(level == "Final") {
			GameObject fire = Prefab("Fire");
			fire.AddComponent<ParticleSystem>();
			Trigger(fire, 1);
			fire.AddComponent<GroundFire>();
			
			GameObject magician = Make("Magician", 0, 0, 50);
			magician.tag = "Enemy";
			magician.AddComponent<Collider>().radius = 1;
			magician.AddComponent<Health>();
			magician.AddComponent<Animator>();
			Magician boss = magician.AddComponent<Magician>();
			boss.artifact = artifact;
			boss.fireFloor = fire;
			// Final stops here, so it has no floor, villagers, enemies or gate.
			AddChangeLevel("ToStartingArea", -10, "StartingArea", new Vector3(0, 0, 44));
			return;
		}
		
		GameObject floor = Make("Floor", 0, 0, 0);
		floor.AddComponent<Renderer>();
		floor.AddComponent<TextureScroll>();
		
		Trigger(Make("Translator", 0, 1, 8), 1).gameObject.AddComponent<Translator>();
		Make("Villager", -8, 0, 0).AddComponent<NPC>().message = new string[] { "Welcome, traveller.", "Our leader waits to the east." };
		Make("Leader", 8, 0, 0).AddComponent<Leader>();
		
		GameObject blood = Prefab("Blood");
		blood.AddComponent<ParticleSystem>();
		blood.AddComponent<Blood>();
		GameObject ragdoll = Prefab("Ragdoll");
		ragdoll.AddComponent<Rigidbody>();
		AddEnemy("Enemy1", -5, blood, ragdoll);
		AddEnemy("Enemy2", 5, blood, ragdoll);
		new GameObject("EnemyCounter").AddComponent<EnemyCounter>().artifact = artifact;
		
		Trigger(Make("Artifact1", -20, 1, 20), 1).gameObject.AddComponent<Artifact>().id = 1;
		Trigger(Make("Artifact2", 20, 1, 20), 1).gameObject.AddComponent<Artifact>().id = 2;
		// The Gate at z 40 lies between the start and ToFinal at z 50; the way back from Final
		// sets the player at z 44, past it.
		Make("Gate", 0, 0, 40).AddComponent<GateToFinal>();
		AddChangeLevel("ToFinal", 50, "Final", Vector3.zero);
		Trigger(Make("Pit", -30, 0, -10), 3).gameObject.AddComponent<DeathTrigger>();
	}
}

static class Program {
	
	static string Text(Vector3 v, string format) {
		return "(" + v.x.ToString(format) + ", " + v.y.ToString(format) + ", " + v.z.ToString(format) + ")";
	}
	
	// What the screen would show after the frames of a line.
	static void Print() {
		Console.WriteLine("level " + Application.levels[Application.loadedLevel]);
		foreach(GameObject o in Engine.objects) {
			// Inactive objects, prefabs among them, and children such as hitboxes are left out.
			if(!o.activeSelf || o.transform.parent)
				continue;
			Health health = o.GetComponent<Health>();
			Renderer renderer = o.GetComponent<Renderer>();
			Console.WriteLine(o.name + " " + Text(o.transform.position, "0.0") + " turned " + Text(o.transform.eulerAngles, "0")
				+ (health ? " health " + health.health : "")
				+ (renderer ? " texture offset " + renderer.material.GetTextureOffset("_MainTex").y.ToString("0.000") : ""));
		}
		// GUI.drawn is cleared in each frame before OnGUI, so these are only the last frame's
		// boxes.
		foreach((Rect rect, string text) in GUI.drawn)
			Console.WriteLine("box (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") " + text);
		PlayerStats stats = GameController.Stats;
		Console.WriteLine("stats health " + stats.health + " translator " + stats.translator + " artifacts " + string.Join(" ", stats.artifacts) + " inDialogue " + stats.inDialogue);
		Console.WriteLine();
	}
	
	// Each line: words, then a frame count (1 unless given). Axis=value holds an axis, a button's
	// name holds that button, click X Y puts the mouse at X, Y and presses Fire1.
	static void Main() {
		Levels.Setup();
		// LoadLevel only sets the pending name; this first frame builds the title at its end, and
		// its objects get Awake and Start at the start of the next frame.
		Application.LoadLevel("Title");
		Engine.Frame();
		string line;
		while((line = Console.ReadLine()) != null) {
			// E.g. "Horizontal=1 Jump 10" holds the axis and the Jump button for 10 frames; of
			// several numbers the last wins.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames = 1;
			for(int i = 0; i < words.Length; i++) {
				string[] axis = words[i].Split('=');
				if(words[i] == "click") {
					Input.mousePosition = new Vector3(float.Parse(words[i + 1]), float.Parse(words[i + 2]), 0);
					Input.buttons.Add("Fire1");
					i += 2;
				}
				else if(axis.Length == 2)
					Input.axes[axis[0]] = float.Parse(axis[1]);
				else if(int.TryParse(words[i], out int count))
					frames = count;
				else
					Input.buttons.Add(words[i]);
			}
			for(int i = 0; i < frames; i++)
				Engine.Frame();
			// Clearing after the frames makes each line's input last only for its own frames;
			// Input.last still holds the last frame's buttons, so a button held on two lines in a
			// row is not down again at the start of the second.
			Input.axes.Clear();
			Input.buttons.Clear();
			Print();
		}
	}
}
