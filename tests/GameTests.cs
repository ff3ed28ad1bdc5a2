// One test for each of the game's jobs, through the example's levels, then the rules they
// rest on. They share the engine's static state, so they run one at a time from a reset engine.
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests assume Reset's deltaTime of 0.02, so 50 frames are one second of game time.
/// </summary>
public class GameTests {
	
	// A reset engine in the level, its objects started.
	static void Load(string level) {
		Levels.Setup();
		// Reset clears any pending load, so LoadLevel must follow it; the first held frame builds
		// the level at its end and the second runs its Awake, Start and one Update.
		Engine.Reset();
		Application.LoadLevel(level);
		Hold(2);
	}
	
	static void Reload() {
		Application.LoadLevel(Application.loadedLevel);
		Hold(2);
	}
	
	// Holds the buttons, and the axes set before, for the frames, then lets go.
	static void Hold(int frames, params string[] buttons) {
		// Buttons are held for every frame, so GetButtonDown is true only in the first; after the
		// clear, Input.last still lists them until one more frame runs.
		Input.buttons.UnionWith(buttons);
		for(int i = 0; i < frames; i++)
			Engine.Frame();
		Input.buttons.Clear();
		Input.axes.Clear();
	}
	
	static Transform Player {
		// Find sees only live objects, so this throws while no live Player exists.
		get { return GameObject.Find("Player").transform; }
	}
	
	static T Get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}
	
	// Prefabs and copies, active or not.
	static GameObject Any(string name) {
		return Engine.objects.Find(o => o.name == name);
	}
	
	static int Count(string name) {
		return Engine.objects.FindAll(o => o.name == name).Count;
	}
	
	// The text of the message box, if one is shown.
	static string Shown() {
		// The message box is the one drawn 400 wide; with none, Find gives the default tuple,
		// whose text is null.
		return GUI.drawn.Find(d => d.rect.width == 400).text;
	}
	
	static float Walk(float horizontal, float vertical) {
		Load("StartingArea");
		Input.axes["Horizontal"] = horizontal;
		Input.axes["Vertical"] = vertical;
		Hold(20);
		// After 20 frames, 0.4 s, this is the distance from the origin where the player starts.
		return Player.position.magnitude;
	}
	
	[Fact]
	public void TitleButtonStartsTheGame() {
		Load("Title");
		Input.mousePosition = new Vector3(400, 225, 0);
		// Fire1 is down in the first frame only; the second lets the loaded level's objects start.
		Hold(2, "Fire1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Player"));
	}
	
	[Fact]
	public void GameStateLivesThroughLevelLoads() {
		Load("StartingArea");
		GameController first = GameController.Instance;
		PlayerStats stats = GameController.Stats;
		Application.LoadLevel("Final");
		Hold(2);
		// UnityEngine.Object's == also fails if first was destroyed, since a destroyed object
		// counts as null.
		Assert.True(GameController.Instance == first);
		Assert.Same(stats, GameController.Stats);
		Assert.Equal(1, Count("GameController"));
	}
	
	[Fact]
	public void AxesWalkAndTurnThePlayer() {
		Walk(1, 0);
		// In 0.4 s, a range of 3 to 6 means a speed of 7.5 to 15 per second.
		Assert.InRange(Player.position.x, 3, 6);
		Assert.Equal(0, Player.position.z);
		// Precision 0 compares the angles rounded to whole degrees.
		Assert.Equal(90, Player.eulerAngles.y, 0);
	}
	
	[Fact]
	public void DiagonalIsNoFaster() {
		// Each Walk reloads the level; equal distances to two decimals mean the diagonal goes no
		// farther than the straight walk.
		Assert.Equal(Walk(1, 0), Walk(1, 1), 2);
	}
	
	[Fact]
	public void JumpLiftsOnlyFromTheGround() {
		Load("StartingArea");
		float top = 0;
		for(int i = 0; i < 30; i++) {
			// Pressing on every other frame makes each press a fresh button-down, in the air too;
			// a lift from the air would push the top past 7.
			Hold(1, "Jump");
			Hold(1);
			top = Math.Max(top, Player.position.y);
		}
		Assert.InRange(top, 5, 7);
	}
	
	[Fact]
	public void DialogueHoldsThePlayerStill() {
		Load("StartingArea");
		GameController.Stats.inDialogue = true;
		Input.axes["Vertical"] = 1;
		Hold(20);
		Assert.Equal(Vector3.zero, Player.position);
	}
	
	[Fact]
	public void RollIsFasterAndImmuneFor07Seconds() {
		Load("StartingArea");
		Health health = Player.GetComponent<Health>();
		Hold(1);
		Hold(1, "Fire2");
		float z = Player.position.z;
		Hold(1);
		// 15 * 0.02 = 0.3, so the roll must move more than 0.3 in one frame, over 15 per second.
		Assert.True(Player.position.z - z > 15 * Time.deltaTime);
		health.Damage(1);
		Hold(30);
		health.Damage(1);
		// The hits come about 0.04 s, 0.64 s and 0.74 s after the frame Fire2 went down; the first
		// two are expected to miss, the last to take 5 to 4.
		Assert.Equal(5, health.health);
		Hold(5);
		health.Damage(1);
		Assert.Equal(4, health.health);
	}
	
	[Fact]
	public void SwordHitBoxIsLiveFor03SecondsAndHurtsTheEnemy() {
		Load("StartingArea");
		Transform enemy = GameObject.Find("Enemy1").transform;
		enemy.position = new Vector3(0, 0, 2.5f);
		Collider hitBox = Player.GetComponent<PlayerAttack>().hitBox;
		// After 13 frames, 0.26 s, the box is expected live and after 3 more, 0.32 s, not; set at
		// z 2.5 the enemy is 1 from the box at z 1.5, under the radii's sum of 2.
		Hold(13, "Fire1");
		Assert.True(hitBox.enabled);
		Hold(3);
		Assert.False(hitBox.enabled);
		Assert.Equal(2, enemy.GetComponent<Health>().health);
	}
	
	[Fact]
	public void NoSwingWhileHurtOrRolling() {
		Load("StartingArea");
		PlayerAttack attack = Player.GetComponent<PlayerAttack>();
		Player.GetComponent<Health>().Damage(1);
		Hold(1, "Fire1");
		Assert.False(attack.isAttacking);
		Hold(20);
		Hold(1, "Fire2");
		Hold(1, "Fire1");
		Assert.False(attack.isAttacking);
	}
	
	[Fact]
	public void DamageBleedsKillsAndIsWrittenToStats() {
		Load("StartingArea");
		Health enemy = Get<Health>("Enemy1");
		enemy.Damage(1);
		Assert.Equal(2, enemy.health);
		Assert.True(enemy.hurtSound.isPlaying);
		Assert.Equal(1, Count("Blood(Clone)"));
		Hold(20);
		enemy.Damage(2);
		Assert.False(enemy.gameObject.activeSelf);
		// AddForce in the stub adds the force straight to velocity, so this reads back the force
		// given.
		Assert.Equal(-3000, Any("Ragdoll(Clone)").rigidbody.velocity.z);
		Health player = Player.GetComponent<Health>();
		player.Damage(1);
		Assert.Equal(4, GameController.Stats.health);
		player.Heal();
		Assert.Equal(5, GameController.Stats.health);
	}
	
	[Fact]
	public void HitsWithinTheHurtWindowAreIgnored() {
		Load("StartingArea");
		Health enemy = Get<Health>("Enemy1");
		enemy.Damage(1);
		// A second hit 16 frames (0.32 s) later is expected to be ignored, one 18 frames (0.36 s)
		// later to land.
		Hold(16);
		enemy.Damage(1);
		Assert.Equal(2, enemy.health);
		Hold(2);
		enemy.Damage(1);
		Assert.Equal(1, enemy.health);
	}
	
	[Fact]
	public void DeathTriggerFreezesThenReloadsWithFullHealth() {
		Load("StartingArea");
		Player.GetComponent<Health>().Damage(1);
		Player.position = GameObject.Find("Pit").transform.position;
		// The pit's trigger of radius 3 holds the player, radius 1, at its centre.
		Hold(1);
		Vector3 at = Player.position;
		Input.axes["Vertical"] = 1;
		Hold(70);
		// Vertical is held for all 70 frames, 1.4 s, yet the player must not move; 10 frames later
		// the level has reloaded with the player at the origin.
		Assert.Equal(at, Player.position);
		Hold(10);
		Assert.Equal(Vector3.zero, Player.position);
		Assert.Equal(5, Player.GetComponent<Health>().health);
		Assert.False(GameController.Stats.inDialogue);
	}
	
	[Fact]
	public void PlayerDeathStartsTheGameOver() {
		Load("StartingArea");
		Player.GetComponent<Health>().Damage(5);
		// The player at once stops being live, so Find gives null.
		Assert.Null(GameObject.Find("Player"));
		Hold(80);
		Assert.Equal(5, Player.GetComponent<Health>().health);
	}
	
	[Fact]
	public void EnemyChasesAndAttacksWithinRange() {
		Load("StartingArea");
		Transform enemy = GameObject.Find("Enemy1").transform;
		enemy.position = new Vector3(0, 0, -15);
		Hold(50);
		// Put 15 away, inside 20, the enemy is expected after one second to stand about 10 short
		// of the player.
		Assert.InRange(enemy.position.z, -11, -9);
		Hold(100);
		Assert.True(GameController.Stats.health < 5);
	}
	
	[Fact]
	public void EnemyIdlesBeyond20AndStandsStillWhileHurt() {
		Load("StartingArea");
		Transform enemy = GameObject.Find("Enemy1").transform;
		// Enemy1 starts at (-5, 0, -30), over 30 from the player at the origin.
		Vector3 start = enemy.position;
		Hold(20);
		Assert.Equal(start, enemy.position);
		enemy.position = new Vector3(0, 0, -15);
		enemy.GetComponent<Health>().Damage(1);
		Hold(15);
		// Set 15 away and just hurt, it is expected not to move for 15 frames, 0.3 s.
		Assert.Equal(-15, enemy.position.z);
	}
	
	[Fact]
	public void RewardAppearsOnceAboveTheLastEnemyDown() {
		Load("StartingArea");
		Get<Health>("Enemy1").Damage(3);
		Hold(1);
		Assert.Equal(0, Count("Artifact(Clone)"));
		Transform last = GameObject.Find("Enemy2").transform;
		last.GetComponent<Health>().Damage(3);
		Hold(10);
		Assert.Equal(1, Count("Artifact(Clone)"));
		Vector3 reward = Any("Artifact(Clone)").transform.position;
		Assert.Equal(last.position.x, reward.x);
		Assert.InRange(reward.y, 3.5, 4.5);
	}
	
	[Fact]
	public void ArtifactBobsSpinsAndStaysCollected() {
		Load("StartingArea");
		Transform artifact = GameObject.Find("Artifact1").transform;
		Hold(50);
		Assert.InRange(artifact.position.y, 1.3, 1.4);
		// Over 50 frames, one second, from y 1: expected up by 0.3 to 0.4 and turned about 51
		// degrees.
		Assert.InRange(artifact.eulerAngles.y, 50, 52);
		Player.position = artifact.position;
		Hold(1);
		Assert.True(GameController.Stats.artifacts[1]);
		// False through the implicit bool: Destroy marks every component of the object destroyed,
		// this transform too.
		Assert.False(artifact);
		Reload();
		// Build makes Artifact1 on each load, so the null here means it is no longer live once the
		// level has started.
		Assert.Null(GameObject.Find("Artifact1"));
		Assert.NotNull(GameObject.Find("Artifact2"));
	}
	
	[Fact]
	public void GateOpensWithArtifacts0And1() {
		Load("StartingArea");
		GameController.Stats.artifacts[0] = true;
		Reload();
		Assert.NotNull(GameObject.Find("Gate"));
		GameController.Stats.artifacts[1] = true;
		Reload();
		Assert.Null(GameObject.Find("Gate"));
	}
	
	[Fact]
	public void ChangeLevelLoadsItsLevelAtItsLocation() {
		Load("Final");
		Player.position = GameObject.Find("ToStartingArea").transform.position;
		Hold(2);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(new Vector3(0, 0, 44), Player.position);
	}
	
	[Fact]
	public void MagicianCastsWithin40AndDropsArtifact3Once() {
		Load("Final");
		Transform magician = GameObject.Find("Magician").transform;
		// The Magician is at z 50: 35 away is inside 40, and from the origin 50 away is outside.
		Player.position = new Vector3(0, 0, 15);
		Hold(80);
		Assert.Equal(9, Count("Fire(Clone)"));
		Assert.True(magician.forward.z < 0);
		Player.position = Vector3.zero;
		Hold(60);
		Assert.Equal(0, Count("Fire(Clone)"));
		Player.position = new Vector3(0, 0, 15);
		magician.GetComponent<Health>().Damage(2);
		Hold(160);
		Assert.Equal(1, Count("Artifact(Clone)"));
		Assert.Equal(3, Any("Artifact(Clone)").GetComponent<Artifact>().id);
		Assert.False(magician);
	}
	
	[Fact]
	public void FirePatchHurtsOnEntryAndBurnsOut() {
		Load("Final");
		// new Quaternion() is all zeros, which this engine counts as no rotation.
		GameObject fire = (GameObject)Object.Instantiate(Any("Fire"), Player.position, new Quaternion());
		Hold(40);
		Assert.Equal(4, GameController.Stats.health);
		Hold(20);
		Assert.False(fire);
	}
	
	[Fact]
	public void BloodGoesWhenItsParticlesAreDone() {
		Load("StartingArea");
		Get<Health>("Enemy1").Damage(1);
		// A ParticleSystem here lives for its duration of 1 s, 50 frames, after Awake, so the
		// blood is expected still there at 40 frames and gone by 60.
		Hold(40);
		Assert.Equal(1, Count("Blood(Clone)"));
		Hold(20);
		Assert.Equal(0, Count("Blood(Clone)"));
	}
	
	[Fact]
	public void VillagerTogglesItsMessageNearby() {
		Load("StartingArea");
		// The Villager at (-8, 0, 0) is 3 away; from (-5, 0, 5) it is about 5.8 away.
		Player.position = new Vector3(-5, 0, 0);
		Hold(1, "Fire1");
		Assert.EndsWith("gestures south.", Shown());
		GameController.Stats.translator = true;
		Hold(1);
		// Each line of the message is followed by two newlines.
		Assert.Equal("Welcome, traveller.\n\nOur leader waits to the east.\n\n", Shown());
		Hold(1, "Fire1");
		Assert.Null(Shown());
		// An empty frame between presses makes Fire1 down again.
		Hold(1);
		Hold(1, "Fire1");
		Player.position = new Vector3(-5, 0, 5);
		Hold(1);
		Assert.Null(Shown());
	}
	
	[Fact]
	public void LeaderMessageFollowsTheArtifactsHeld() {
		Load("StartingArea");
		PlayerStats stats = GameController.Stats;
		// The Leader at (8, 0, 0) is 3 away here, about 5.8 from (5, 0, 5).
		Player.position = new Vector3(5, 0, 0);
		Hold(1, "Fire1");
		Assert.EndsWith("gestures ahead.", Shown());
		stats.translator = true;
		Hold(1);
		Assert.StartsWith("Copious", Shown());
		stats.artifacts[0] = stats.artifacts[1] = true;
		Hold(1);
		Assert.StartsWith("Joyous", Shown());
		stats.artifacts[2] = stats.artifacts[3] = true;
		Hold(1);
		Assert.StartsWith("Beyond ecstatic", Shown());
		Hold(1, "Fire1");
		Assert.Null(Shown());
		Hold(1);
		Hold(1, "Fire1");
		Player.position = new Vector3(5, 0, 5);
		Hold(1);
		Assert.Null(Shown());
	}
	
	[Fact]
	public void TranslatorHealsGivesTheTranslatorAndHoldsThePlayer() {
		Load("StartingArea");
		Player.GetComponent<Health>().Damage(1);
		// 1 from the Translator at (0, 1, 8), under the radii's sum of 2.
		Player.position = new Vector3(0, 0, 8);
		Hold(1);
		Assert.Equal(5, GameController.Stats.health);
		Assert.True(GameController.Stats.translator);
		Assert.True(GameController.Stats.inDialogue);
		Assert.StartsWith("Your mind", Shown());
		// Fire1 held for 10 frames is one press; the box is expected to stay after it.
		Hold(10, "Fire1");
		Hold(20);
		Assert.NotNull(Shown());
		Hold(1, "Fire1");
		Assert.Null(GameObject.Find("Translator"));
		Assert.False(GameController.Stats.inDialogue);
		Assert.Null(Shown());
	}
	
	[Fact]
	public void TranslatorIsGivenOnlyOnce() {
		Load("StartingArea");
		GameController.Stats.translator = true;
		Player.GetComponent<Health>().Damage(1);
		Player.position = new Vector3(0, 0, 8);
		Hold(1);
		Assert.Equal(5, GameController.Stats.health);
		Assert.False(GameController.Stats.inDialogue);
		Assert.Null(Shown());
		Hold(40, "Fire1");
		Assert.NotNull(GameObject.Find("Translator"));
	}
	
	[Fact]
	public void HealthBarIs200WideTimesHealthOverMaxHealth() {
		Load("StartingArea");
		Player.GetComponent<Health>().Damage(1);
		Hold(1);
		// y 555 is 45 above Screen.height 600; the full bar is 200 wide, and at 4 of 5 health 200
		// * 4 / 5 = 160.
		Assert.Contains(GUI.drawn, d => d.rect.x == 15 && d.rect.y == 555 && d.rect.width == 200);
		Assert.Contains(GUI.drawn, d => d.rect.x == 15 && d.rect.y == 555 && d.rect.width == 160);
	}
	
	[Fact]
	public void CameraFollowsFromAboveAndHoldsInAFall() {
		Load("StartingArea");
		Transform camera = GameObject.Find("Camera").transform;
		// Disabled, PlayerMovement gets no Update, so the position set below stays as set.
		Player.GetComponent<PlayerMovement>().enabled = false;
		Player.position = new Vector3(3, 0, 4);
		Hold(1);
		// (3, 0, 4) gives the camera (3, 30, -16), an offset of (0, 30, -20).
		Assert.Equal(new Vector3(3, 30, -16), camera.position);
		Assert.Equal(55, camera.eulerAngles.x, 2);
		Player.position = new Vector3(3, -11, 4);
		Hold(1);
		// At y -11 the camera is expected not to follow.
		Assert.Equal(new Vector3(3, 30, -16), camera.position);
	}
	
	[Fact]
	public void FloorTextureSwingsWithTime() {
		Load("StartingArea");
		Hold(100);
		Vector2 offset = Get<Renderer>("Floor").material.GetTextureOffset("_MainTex");
		// Time.time has already moved on by one deltaTime after the last Update, so the offset was
		// set at Time.time - deltaTime.
		Assert.Equal(-0.1f * Mathf.Sin((Time.time - Time.deltaTime) * 0.1f), offset.y, 5);
	}
}
