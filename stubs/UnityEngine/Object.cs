// Stand-in for the Unity engine, which can't run here: objects, components and transforms,
// written from src/'s calls.
using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 660, 661
namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		
		// A destroyed object counts as null, as the engine's objects do.
		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}
		
		public static bool operator ==(Object a, Object b) {
			if(!a || !b)
				return !a && !b;
			return ReferenceEquals(a, b);
		}
		
		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}
		
		// Takes the object, its components and its children out of the level.
		public static void Destroy(Object obj) {
			// Takes effect at once here; Unity delays destruction until after the current update
			// loop.
			GameObject go = obj as GameObject;
			if(go) {
				foreach(GameObject child in go.Children())
					Destroy(child);
				Engine.objects.Remove(go);
				foreach(Component c in go.components)
					c.destroyed = true;
			}
			obj.destroyed = true;
		}
		
		public static void DontDestroyOnLoad(Object obj) {
			((GameObject)obj).keep = true;
		}
		
		// An active copy of a prefab, its components copied, at the given place.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Unity also clones the children, and an inactive original gives an inactive clone;
			// here no child is copied.
			GameObject prefab = (GameObject)original;
			GameObject copy = new GameObject(prefab.name + "(Clone)");
			copy.tag = prefab.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(Component c in prefab.components) {
				if(!(c is Transform))
					copy.Add((Component)c.MemberwiseClone());
			}
			return copy;
		}
	}
	
	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal bool keep;
		bool active = true;
		internal List<Component> components = new List<Component>();
		
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		
		public bool activeSelf {
			get { return active; }
		}
		
		// In the level, active, and under active parents.
		internal bool live {
			get { return !destroyed && active && (!transform.parent || transform.parent.gameObject.live); }
		}
		
		// Kept through a level load, itself or with its parent.
		internal bool kept {
			get { return keep || (transform.parent && transform.parent.gameObject.kept); }
		}
		
		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}
		
		public void SetActive(bool value) {
			active = value;
		}
		
		public T GetComponent<T>() where T : Component {
			foreach(Component c in components) {
				if(c is T)
					return (T)c;
			}
			return null;
		}
		
		public T AddComponent<T>() where T : Component, new() {
			// Awake and Start wait for the next Engine.Frame here; Unity runs Awake inside
			// AddComponent on an active object.
			return (T)Add(new T());
		}
		
		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			Engine.fresh.Add(c);
			return c;
		}
		
		internal List<GameObject> Children() {
			return Engine.objects.FindAll(o => o.transform.parent == transform);
		}
		
		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.live && o.name == name);
		}
		
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(o => o.live && o.tag == tag).ToArray();
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		
		public Transform transform {
			get { return gameObject.transform; }
		}
		
		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}
		
		public bool CompareTag(string tag) {
			return gameObject.tag == tag;
		}
		
		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
		
		// This object first, then its children.
		public Component GetComponentInChildren(Type type) {
			foreach(Component c in gameObject.components) {
				if(type.IsInstanceOfType(c))
					return c;
			}
			foreach(GameObject child in gameObject.Children()) {
				Component found = child.transform.GetComponentInChildren(type);
				if(found)
					return found;
			}
			return null;
		}
	}
	
	public class Behaviour : Component {
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			Engine.Run(this, routine);
		}
	}
	
	public class Transform : Component {
		/// <summary>
		/// A plain field here: setting it keeps localPosition, so the world position moves, where
		/// Unity's parent setter keeps the world position.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		Quaternion localRotation;
		
		// A child stays at its place beside the parent and turns with it.
		public Vector3 position {
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? parent.rotation.Inverse() * (value - parent.position) : value; }
		}
		
		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? parent.rotation.Inverse() * value : value; }
		}
		
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		
		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}
	}
}
