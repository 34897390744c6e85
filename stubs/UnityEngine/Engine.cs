// Stand-in for the game engine (not the engine itself): the object registry, the frame loop
// (Start, Update, Invoke, coroutines, LateUpdate, end-of-frame destroys and level loads), messages by
// reflection, and the host hooks the example and the tests use to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object wait;
		internal int yieldFrame;
		internal double resumeAt;

		// Runs the routine up to its next yield and notes what it waits for.
		internal void advance()
		{
			bool more;
			yieldFrame = Time.frameCount;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Engine.logException(e); more = false; }
			if (!more) { done = true; return; }
			wait = routine.Current;
			if (wait is WaitForSeconds) resumeAt = Time.now + ((WaitForSeconds)wait).seconds;
		}

		internal bool ready()
		{
			if (wait is WaitForSeconds) return Time.now >= resumeAt - 1e-5;
			return Time.frameCount > yieldFrame;
		}
	}

	public class AsyncOperation : YieldInstruction { }

	class Invocation
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal double time;

		internal Invocation(MonoBehaviour owner, string methodName, double time)
		{
			this.owner = owner;
			this.methodName = methodName;
			this.time = time;
		}
	}

	static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> pendingDestroys = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;
		static Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		internal static void register(GameObject go)
		{
			if (go.isPrefab || go.isLive) return;
			go.isLive = true;
			objects.Add(go);
		}

		internal static List<GameObject> liveObjects() { return objects.FindAll(o => !o.destroyed); }

		internal static void makePrefab(GameObject go)
		{
			go.isPrefab = true;
			if (go.isLive) { go.isLive = false; objects.Remove(go); }
			foreach (Transform child in go.transform.children) makePrefab(child.gameObject);
		}

		internal static void awaken(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; call(mb, "Awake", null); }
			if (mb.enabled && !mb.destroyed && mb.owner.activeFlag) call(mb, "OnEnable", null);
		}

		static bool runnable(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.owner.isLive && mb.owner.activeFlag; }

		static List<MonoBehaviour> behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in liveObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		// One frame: host input, time, Start, Update, Invoke, coroutines, LateUpdate, end of frame.
		internal static void step()
		{
			Input.beginFrame();
			Time.advance(Host.frameTime);
			List<MonoBehaviour> all = behaviours();
			foreach (MonoBehaviour mb in all) {
				if (mb.started || !runnable(mb)) continue;
				mb.started = true;
				call(mb, "Start", null);
			}
			foreach (MonoBehaviour mb in all) if (mb.started && runnable(mb)) call(mb, "Update", null);
			runInvokes();
			runCoroutines();
			foreach (MonoBehaviour mb in all) if (mb.started && runnable(mb)) call(mb, "LateUpdate", null);
			endOfFrame();
			Input.endFrame();
		}

		static void runInvokes()
		{
			foreach (Invocation inv in invokes.ToArray()) {
				if (!invokes.Contains(inv)) continue;
				if (Object.isDead(inv.owner)) { invokes.Remove(inv); continue; }
				if (inv.time > Time.now + 1e-5) continue;
				invokes.Remove(inv);
				if (findMethods(inv.owner.GetType(), inv.methodName).Length == 0)
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.methodName + " couldn't be called.");
				else call(inv.owner, inv.methodName, null);
			}
		}

		static void runCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (Object.isDead(c.owner) || !c.owner.owner.activeFlag) { c.done = true; continue; }
				if (c.ready()) c.advance();
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.owner.activeFlag) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			coroutines.Add(c);
			c.advance();
			return c;
		}

		static void endOfFrame()
		{
			foreach (GameObject go in pendingDestroys.ToArray()) {
				pendingDestroys.Remove(go);
				if (!Object.isDead(go)) destroyNow(go);
			}
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in liveObjects())
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) destroyNow(go);
			Application.loadedLevelName = level;
			try { scenes[level](); }
			catch (Exception e) { logException(e); }
		}

		internal static void loadLevel(string name)
		{
			if (!scenes.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = name;
		}

		// OnDisable / OnDestroy for what woke, then the object (with its children) is gone.
		internal static void destroyNow(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) destroyComponent(c);
			foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
			go.destroyed = true;
			go.isLive = false;
			objects.Remove(go);
			Transform parent = go.transform.parentTransform;
			if (parent != null) parent.children.Remove(go.transform);
		}

		static void destroyComponent(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken) {
				if (mb.enabled && mb.owner.activeFlag && mb.owner.isLive) call(mb, "OnDisable", null);
				call(mb, "OnDestroy", null);
			}
			c.destroyed = true;
			coroutines.RemoveAll(co => co.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		// Sent to every awoken script of every live object (OnApplicationQuit).
		internal static void sendToAll(string methodName)
		{
			foreach (MonoBehaviour mb in behaviours())
				if (mb.awoken && !mb.destroyed) deliver(mb, methodName, null);
		}

		internal static void sendMessage(IList<GameObject> targets, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets) {
				if (go.destroyed || !go.isLive || !go.activeFlag) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && deliver((MonoBehaviour)c, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Calls a method of that name taking no argument or one (the value converted to its type).
		static bool deliver(MonoBehaviour target, string methodName, object value)
		{
			MethodInfo chosen = null;
			foreach (MethodInfo m in findMethods(target.GetType(), methodName)) {
				int n = m.GetParameters().Length;
				if (chosen == null || (n == 1) == (value != null)) chosen = m;
				if ((n == 1) == (value != null)) break;
			}
			if (chosen == null) return false;
			object[] args = null;
			if (chosen.GetParameters().Length == 1) {
				object converted;
				Type pt = chosen.GetParameters()[0].ParameterType;
				if (!convert(value, pt, out converted)) {
					Debug.LogError("Failed to call function " + methodName + " of class " + target.GetType().Name + "\nCalling function " + methodName + " with the wrong parameter type.");
					return true;
				}
				args = new object[] { converted };
			}
			invoke(target, chosen, args);
			return true;
		}

		internal static bool convert(object value, Type type, out object result)
		{
			result = null;
			if (value == null) { if (type.IsValueType) result = Activator.CreateInstance(type); return true; }
			if (type.IsInstanceOfType(value)) { result = value; return true; }
			if (!(value is IConvertible) || !(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))) return false;
			try {
				object v = value;
				bool integral = type.IsEnum || (type.IsPrimitive && type != typeof(float) && type != typeof(double) && type != typeof(bool) && type != typeof(char));
				if (integral && (v is float || v is double || v is decimal)) v = Math.Truncate(Convert.ToDouble(v, CultureInfo.InvariantCulture));
				result = type.IsEnum ? Enum.ToObject(type, Convert.ToInt64(v, CultureInfo.InvariantCulture)) : Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
				return true;
			} catch (Exception) {
				return false;
			}
		}

		// Calls the most derived method of that name with that many arguments, any visibility.
		internal static object call(Component target, string methodName, object[] args)
		{
			int n = args == null ? 0 : args.Length;
			foreach (MethodInfo m in findMethods(target.GetType(), methodName))
				if (m.GetParameters().Length == n) return invoke(target, m, args);
			return null;
		}

		static object invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { logException(e.InnerException); }
			return null;
		}

		internal static void logException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// Methods of that name taking at most one argument, most derived first; cached per type.
		static MethodInfo[] findMethods(Type type, string methodName)
		{
			string key = type.AssemblyQualifiedName + ":" + methodName;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		internal static void reset()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				go.isLive = false;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			pendingDestroys.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingLevel = null;
		}
	}

	// The host's side: only the example and the tests call these.
	public static class Host
	{
		public static float frameTime = 1f / 30f; // stand-in host hook
		public static bool quitCalled; // stand-in host hook
		public static readonly List<string> logs = new List<string>(); // stand-in host hook

		// Every object goes (DontDestroyOnLoad ones too) without lifecycle calls; time, input, pending
		// loads, logs and quitCalled are cleared; registered scenes stay; PlayerPrefs are read again.
		public static void reset() // stand-in host hook
		{
			Engine.reset();
			Time.reset();
			Input.reset();
			Resources.cache.Clear();
			Application.loadedLevelName = "";
			quitCalled = false;
			logs.Clear();
			PlayerPrefs.load();
		}

		public static void setDataPath(string dir) // stand-in host hook
		{
			Application.persistentDataPath = dir;
			PlayerPrefs.load();
		}

		public static void setScreenSize(int width, int height) // stand-in host hook
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void registerScene(string name, Action build) { Engine.scenes[name] = build; } // stand-in host hook

		// A game object that never runs and is never found; Instantiate makes live copies. Children
		// parented to it (before they get their components) become part of the prefab.
		public static GameObject prefab(string name) // stand-in host hook
		{
			GameObject go = new GameObject(name, false);
			go.isPrefab = true;
			return go;
		}

		public static void step() { Engine.step(); } // stand-in host hook

		public static void run(int frames) { for (int i = 0; i < frames; i++) Engine.step(); } // stand-in host hook

		public static void runSeconds(float seconds) // stand-in host hook
		{
			run((int)Math.Ceiling(seconds / frameTime - 1e-4));
		}

		public static void mouseDown(Vector2 screenPos) { Input.queue(0, screenPos); } // stand-in host hook
		public static void mouseMove(Vector2 screenPos) { Input.queue(1, screenPos); } // stand-in host hook
		public static void mouseUp(Vector2 screenPos) { Input.queue(2, screenPos); } // stand-in host hook

		public static void tap(Vector2 screenPos) // stand-in host hook
		{
			mouseDown(screenPos);
			step();
			mouseUp(screenPos);
			step();
		}

		public static void type(string text) { Input.typed += text; } // stand-in host hook
	}
}
