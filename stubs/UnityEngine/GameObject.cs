// Stand-in for the game engine (not the engine itself): GameObject — components, activity (Unity 3:
// each object's own `active` flag), find by name and tag, SendMessage / BroadcastMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeFlag = true;
		[NonSerialized] internal bool isPrefab;
		[NonSerialized] internal bool isLive;
		[NonSerialized] internal bool dontDestroyOnLoad;

		public string tag { get; set; } = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool live)
		{
			this.name = name;
			Transform t = new Transform();
			t.owner = this;
			components.Add(t);
			if (live) Engine.register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
		public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }

		// Unity 3: activating an object does not touch its children (see SetActiveRecursively).
		public bool active
		{
			get { return activeFlag; }
			set
			{
				if (activeFlag == value) return;
				activeFlag = value;
				if (!isLive || destroyed) return;
				foreach (Component c in components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (value) { Engine.awaken(mb); }
					else if (mb.enabled) Engine.call(mb, "OnDisable", null);
				}
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		// Awake (and OnEnable) for every component that has not woken yet.
		internal void wake()
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.awaken((MonoBehaviour)c);
		}


		public Component AddComponent(Type type)
		{
			// Only TextMesh gets a component added for it here (a MeshRenderer, when no Renderer
			// is present yet), unlike Unity, which adds whatever components any RequireComponent
			// attribute on the new type names.
			if (type == typeof(TextMesh) && GetComponent(typeof(Renderer)) == null) AddComponent(typeof(MeshRenderer));
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (isLive && activeFlag && c is MonoBehaviour) Engine.awaken((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}

		// Depth first over this object and its children; only active objects unless asked.
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			collect(type, includeInactive, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}

		void collect(Type type, bool includeInactive, List<Component> found)
		{
			if (activeFlag || includeInactive) found.AddRange(GetComponents(type));
			foreach (Transform child in transform.children) child.gameObject.collect(type, includeInactive, found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.sendMessage(new GameObject[] { this }, methodName, value, options);
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			List<GameObject> all = new List<GameObject>();
			addTree(all);
			Engine.sendMessage(all, methodName, value, options);
		}

		void addTree(List<GameObject> all)
		{
			all.Add(this);
			foreach (Transform child in transform.children) child.gameObject.addTree(all);
		}

		// An active live object by name, or by path "a/b/c" from a root object.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.liveObjects()) {
				if (!go.activeFlag || go.name != parts[0]) continue;
				if (parts.Length == 1) return go;
				if (go.transform.parent != null) continue;
				Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeFlag) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// Any tag string is accepted here, and one no object carries just gives an empty array,
		/// unlike Unity, which throws when the tag is not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.liveObjects())
				if (go.activeFlag && go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}
}
