// Stand-in for the Unity engine, which can't run here: the frame, levels, time, input and GUI.
// Engine, and the members marked (host), are for the example and the tests that run it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	// (host) Runs one frame at a call, or resets the engine.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> fresh = new List<Component>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wake;
		}
		
		// The first step runs at once.
		internal static void Run(MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}
		
		static void Step(Routine r) {
			if(!r.steps.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.wake = Time.time + (wait == null ? 0 : wait.seconds);
		}
		
		// Messages are found by name, private methods included.
		static void Send(Component c, string message, params object[] args) {
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null && c && c.gameObject.live)
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}
		
		// Enabled MonoBehaviours of active objects that have started.
		static void Each(string message) {
			foreach(GameObject o in objects.ToArray()) {
				foreach(Component c in o.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if(b && b.enabled && !fresh.Contains(b))
						Send(b, message);
				}
			}
		}
		
		public static void Frame() {
			List<Component> waking = fresh.FindAll(c => c.gameObject.live);
			fresh.RemoveAll(c => c.destroyed || waking.Contains(c));
			foreach(Component c in waking)
				Send(c, "Awake");
			foreach(Component c in waking)
				Send(c, "Start");
			
			Each("Update");
			foreach(Routine r in routines.ToArray()) {
				if(!r.owner || !r.owner.gameObject.live)
					routines.Remove(r);
				else if(Time.time >= r.wake)
					Step(r);
			}
			Each("LateUpdate");
			
			// Triggers: spheres that overlap, one of the two colliders a trigger.
			List<Collider> colliders = new List<Collider>();
			foreach(GameObject o in objects) {
				foreach(Component c in o.components) {
					Collider col = c as Collider;
					if(col && col.enabled && o.live)
						colliders.Add(col);
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++) {
				for(int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if((a.isTrigger || b.isTrigger) && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
						now.Add((a, b));
				}
			}
			foreach((Collider a, Collider b) in now) {
				bool enter = !touching.Contains((a, b));
				Touch(a, b, enter);
				Touch(b, a, enter);
			}
			touching = now;
			
			GUI.drawn.Clear();
			Each("OnGUI");
			
			Application.Load();
			Time.time += Time.deltaTime;
			Input.last = new HashSet<string>(Input.buttons);
		}
		
		static void Touch(Collider self, Collider other, bool enter) {
			foreach(Component c in self.gameObject.components.ToArray()) {
				if(c is MonoBehaviour && other.gameObject.live) {
					if(enter)
						Send(c, "OnTriggerEnter", other);
					Send(c, "OnTriggerStay", other);
				}
			}
		}
		
		// Every object goes, kept ones too, and time and input start again.
		public static void Reset() {
			foreach(GameObject o in objects.ToArray())
				Object.Destroy(o);
			fresh.Clear();
			routines.Clear();
			touching.Clear();
			GUI.drawn.Clear();
			Time.time = 0;
			Time.deltaTime = 0.02f;
			Input.axes.Clear();
			Input.buttons.Clear();
			Input.last.Clear();
			Input.mousePosition = Vector3.zero;
			Application.pending = null;
		}
	}
	
	public static class Application {
		public static List<string> levels = new List<string>(); // (host) names in build order
		public static Action<string> builder; // (host) makes a level's objects
		internal static string pending;
		static int loaded;
		
		public static int loadedLevel {
			get { return loaded; }
		}
		
		// The load waits for the end of the frame.
		public static void LoadLevel(string name) {
			pending = name;
		}
		
		public static void LoadLevel(int index) {
			pending = levels[index];
		}
		
		internal static void Load() {
			if(pending == null)
				return;
			string name = pending;
			pending = null;
			foreach(GameObject o in Engine.objects.ToArray()) {
				if(!o.kept)
					Object.Destroy(o);
			}
			loaded = levels.IndexOf(name);
			builder(name);
		}
	}
	
	public static class Time {
		public static float deltaTime = 0.02f; // (host) sets it
		public static float time;
	}
	
	public static class Input {
		// (host) what is held this frame; the mouse in GUI coordinates, from the top left
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> buttons = new HashSet<string>();
		public static Vector3 mousePosition;
		internal static HashSet<string> last = new HashSet<string>();
		
		public static float GetAxis(string name) {
			float value;
			axes.TryGetValue(name, out value);
			return value;
		}
		
		public static bool GetButton(string name) {
			return buttons.Contains(name);
		}
		
		// Held this frame and not the last.
		public static bool GetButtonDown(string name) {
			return buttons.Contains(name) && !last.Contains(name);
		}
	}
	
	public static class Screen {
		public static int width = 800;
		public static int height = 600;
	}
	
	public static class GUI {
		// (host) the rect and text of each box and button of the last frame
		public static List<(Rect rect, string text)> drawn = new List<(Rect rect, string text)>();
		
		public static void Box(Rect rect, string text) {
			drawn.Add((rect, text));
		}
		
		public static void Box(Rect rect, string text, GUIStyle style) {
			Box(rect, text);
		}
		
		// Pressed when Fire1 goes down with the mouse inside.
		public static bool Button(Rect rect, string text) {
			Box(rect, text);
			Vector3 m = Input.mousePosition;
			return Input.GetButtonDown("Fire1") && m.x >= rect.x && m.x < rect.x + rect.width && m.y >= rect.y && m.y < rect.y + rect.height;
		}
	}
	
	public class GUIStyle {}
	
	public class GUITexture {}
	
	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}
	
	public class WaitForSeconds {
		internal float seconds;
		
		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
