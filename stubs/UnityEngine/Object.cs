// Stand-in for the game engine (not the engine itself): Object (destroyed objects compare equal to
// null), Destroy, Instantiate (deep clone with references remapped), FindObjectOfType, DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextID = 1;

		[NonSerialized] internal bool destroyed;
		[NonSerialized] int instanceID = nextID++;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool isDead(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aDead = isDead(a), bDead = isDead(b);
			if (aDead || bDead) return aDead && bDead;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return instanceID; }
		public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

		// Destroy (a game object): at the end of the current frame.
		public static void Destroy(Object obj)
		{
			// Only game objects can be destroyed here: passing a component or another object makes
			// this cast throw in this stub, unlike Unity, which also destroys components and
			// assets.
			if (!isDead(obj)) Engine.pendingDestroys.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			// A component passed here is silently ignored in this stub, unlike Unity, which keeps
			// that component's game object across level loads.
			if (!isDead(go)) go.dontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		// Only live objects on active game objects; prefabs are never found.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.liveObjects()) {
				if (!go.active) continue;
				// Only components are matched, so asking for typeof(GameObject) finds nothing in
				// this stub, unlike Unity, which returns the game objects themselves.
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.instantiate(original, true, position, rotation);
		}
	}

	// Instantiate's copy: the game objects of the hierarchy, their transforms and components; each
	// component's fields are copied as the engine serializes them (public fields not [NonSerialized];
	// the engine's own classes: all fields not [NonSerialized]); references to objects inside the copied
	// hierarchy point at their copies; arrays are copied element by element.
	static class Cloner
	{
		internal static Object instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (Object.isDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a game object can be copied: a component makes this cast throw in this stub,
			// unlike Unity, which copies the component's game object and returns the copied
			// component.
			GameObject root = (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject rootCopy = copyShells(root, null, map, made);
			rootCopy.name = root.name + "(Clone)";
			foreach (GameObject go in made) {
				GameObject src = findSource(map, go);
				for (int i = 1; i < src.components.Count; i++) {
					Component c = src.components[i];
					Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
					cc.owner = go;
					go.components.Add(cc);
					map[c] = cc;
				}
			}
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component && !(pair.Key is Transform)) copyFields(pair.Key, pair.Value, map);
			if (place) {
				rootCopy.transform.position = position;
				rootCopy.transform.rotation = rotation;
			}
			foreach (GameObject go in made) Engine.register(go);
			foreach (GameObject go in made) if (go.active) go.wake();
			return (Object)map[original];
		}

		static GameObject findSource(Dictionary<object, object> map, GameObject copy)
		{
			foreach (KeyValuePair<object, object> pair in map)
				if (ReferenceEquals(pair.Value, copy)) return (GameObject)pair.Key;
			return null;
		}

		static GameObject copyShells(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.activeFlag = src.activeFlag;
			Transform t = go.transform, st = src.transform;
			t.parentTransform = parent;
			if (parent != null) parent.children.Add(t);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[src] = go;
			map[st] = t;
			made.Add(go);
			foreach (Transform child in st.children) copyShells(child.gameObject, t, map, made);
			return go;
		}

		static void copyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType) {
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!engineType && !f.IsPublic)) continue;
					object value;
					if (copyValue(f.GetValue(src), f.FieldType, map, out value)) f.SetValue(dst, value);
				}
			}
		}

		// False for values the engine does not serialize (the copy keeps its own initial value).
		static bool copyValue(object v, Type type, Dictionary<object, object> map, out object result)
		{
			result = v;
			if (type.IsSubclassOf(typeof(Object)) || type == typeof(Object)) {
				object mapped;
				if (v != null && map.TryGetValue(v, out mapped)) result = mapped;
				return true;
			}
			if (type.IsValueType || type == typeof(string)) return true;
			if (type.IsArray) {
				if (v == null) return true;
				Array a = (Array)v;
				Type et = type.GetElementType();
				Array copy = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) {
					object e;
					if (!copyValue(a.GetValue(i), et, map, out e)) return false;
					copy.SetValue(e, i);
				}
				result = copy;
				return true;
			}
			return false;
		}
	}
}
