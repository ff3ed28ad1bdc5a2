// Stand-in for the Unity engine, which can't run here: the components src/ uses, with no physics
// solver and no renderer; each records what src/ sets so that it can be read.
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger; // (host)
		public float radius = 0.5f; // (host) the sphere that triggers test
	}
	
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 } // bits, combined on contact
	
	public class CharacterController : Collider {
		public bool isGrounded;
		public CollisionFlags collisionFlags;
		
		// The ground is the plane y = 0: a move that would end below it stops on it.
		public void Move(Vector3 motion) {
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			collisionFlags = isGrounded ? CollisionFlags.Below : CollisionFlags.None;
			if(isGrounded)
				p.y = 0;
			transform.position = p;
		}
		
		// Speed per second, with gravity.
		public void SimpleMove(Vector3 speed) {
			Move(new Vector3(speed.x, Physics.gravity.y, speed.z) * Time.deltaTime);
		}
	}
	
	public class Animator : Component {
		public Dictionary<string, object> values = new Dictionary<string, object>();
		
		public void SetFloat(string name, float value) {
			values[name] = value;
		}
		
		public void SetBool(string name, bool value) {
			values[name] = value;
		}
		
		public void SetTrigger(string name) {
			values[name] = true;
		}
	}
	
	public class ParticleSystem : Component {
		public float duration = 1;
		float born;
		
		void Awake() {
			born = Time.time;
		}
		
		public bool IsAlive() {
			return Time.time - born < duration;
		}
	}
	
	public class AudioSource : Component {
		public bool isPlaying;
		
		public void Play() {
			isPlaying = true;
		}
	}
	
	public class Rigidbody : Component {
		public Vector3 velocity;
		
		public void AddForce(Vector3 force) {
			velocity += force;
		}
	}
	
	public class Renderer : Component {
		public Material material = new Material();
	}
	
	public class Material {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		
		public void SetTextureOffset(string name, Vector2 offset) {
			offsets[name] = offset;
		}
		
		public Vector2 GetTextureOffset(string name) {
			Vector2 offset;
			offsets.TryGetValue(name, out offset);
			return offset;
		}
	}
}
