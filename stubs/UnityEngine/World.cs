// Stand-in for the engine's player loop: the one world of objects, waking scripts as objects
// become active, the frame loop with a simulated clock, coroutines, messages and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyqueue = new List<Object>();
		internal static float time, deltatime = 0.05f;
		internal static int frame;
		internal static bool running;

		internal static void Clear()
		{
			objects = new List<GameObject>();
			destroyqueue = new List<Object>();
			time = 0; frame = 0; running = false;
		}

		const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
					list.AddRange(b.GetMethods(AllInstance | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
				methods[(t, name)] = found = list.ToArray();
			}
			return found;
		}

		// Calls a message method on one script; one returning IEnumerator runs as a coroutine.
		internal static bool Call(MonoBehaviour m, string name, object arg = null, bool hasarg = false)
		{
			MethodInfo[] ms = Methods(m.GetType(), name);
			MethodInfo method = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && hasarg && (arg == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
				?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (method == null) return false;
			object result;
			try { result = method.Invoke(m, method.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			// Any message that returns IEnumerator becomes a coroutine here, while Unity runs only
			// some messages, such as Start, as coroutines, and not Awake.
			if (result is IEnumerator routine) m.StartCoroutine(routine);
			return true;
		}

		internal static void Send(GameObject go, string name, object arg, bool hasarg)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
				if (!m.destroyed) Call(m, name, arg, hasarg);
		}

		// Wakes a component whose object is active: Awake once, then OnEnable.
		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour m) || m.destroyed) return;
			if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
		}

		// Brings the tree's scripts in line with its active state; a scene being built wakes nothing yet.
		internal static void Activated(GameObject go)
		{
			if (!running) return;
			bool now = go.activeInHierarchy;
			if (now != go.wasactive)
			{
				go.wasactive = now;
				foreach (Component c in go.components.ToArray())
					if (now) Wake(c);
					else if (c is MonoBehaviour m && m.awoken)
					{
						foreach (Coroutine r in m.coroutines) r.done = true;
						if (m.enabled) Call(m, "OnDisable");
					}
			}
			foreach (Transform child in go.transform.children.ToArray()) Activated(child.gameObject);
		}

		static IEnumerable<MonoBehaviour> Live() =>
			objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray()).Where(m => !m.destroyed);

		/// <summary>
		/// Only Start, Update, coroutines, Animator ticks, LateUpdate and destruction run here;
		/// Unity's loop also has FixedUpdate, physics and OnGUI.
		/// </summary>
		internal static void Step()
		{
			time += deltatime;
			frame++;
			foreach (MonoBehaviour m in Live().ToArray())
				if (!m.started && m.enabled && m.gameObject.activeInHierarchy && !m.destroyed) { m.started = true; Call(m, "Start"); }
			foreach (MonoBehaviour m in Live().ToArray())
				if (m.started && m.enabled && m.gameObject.activeInHierarchy && !m.destroyed) Call(m, "Update");
			RunCoroutines(false);
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy)
					foreach (Animator a in o.components.OfType<Animator>().ToArray())
						if (a.enabled && !a.destroyed) a.Tick(deltatime);
			foreach (MonoBehaviour m in Live().ToArray())
				if (m.started && m.enabled && m.gameObject.activeInHierarchy && !m.destroyed) Call(m, "LateUpdate");
			RunCoroutines(true);
			foreach (Object o in destroyqueue.ToArray()) DestroyNow(o);
			destroyqueue.Clear();
		}

		static void RunCoroutines(bool endofframe)
		{
			foreach (MonoBehaviour m in Live().ToArray())
			{
				foreach (Coroutine c in m.coroutines.ToArray())
					if (c.Ready(endofframe)) c.Advance();
				m.coroutines.RemoveAll(c => c.done);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool wasactive = go.wasactive;
				foreach (Component c in go.components.ToArray()) if (wasactive || !(c is MonoBehaviour)) DestroyComponent(c, wasactive);
				go.destroyed = true;
				go.transform.parentref?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c) { DestroyComponent(c, c.gameObject.wasactive); c.gameObject.components.Remove(c); }
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c, bool wasactive)
		{
			if (c is MonoBehaviour m && m.awoken && wasactive)
			{
				foreach (Coroutine r in m.coroutines) r.done = true;
				if (m.enabled) Call(m, "OnDisable");
				Call(m, "OnDestroy");
			}
			c.destroyed = true;
		}
	}

	// The frame loop as the example and the tests drive it; the game's scripts never call it.
	public static class EngineLoop
	{
		public static float DeltaTime => World.deltatime;
		public static float Time => World.time;
		public static bool QuitRequested;

		// Starts an empty world.
		public static void Reset()
		{
			World.Clear();
			Input.Clear();
			QuitRequested = false;
		}

		// Activates a scene's root objects, built inactive with their fields set: every Awake sees them.
		public static void Activate(params GameObject[] roots)
		{
			World.running = true;
			// As a loaded scene: every object is there to be found before the first Awake.
			foreach (GameObject go in roots) go.activeflag = true;
			foreach (GameObject go in roots) World.Activated(go);
		}

		public static void Step() { World.Step(); Input.EndFrame(); }

		public static void Run(float seconds)
		{
			float end = World.time + seconds - World.deltatime * 0.5f;
			do Step(); while (World.time < end && !QuitRequested);
		}

		public static IEnumerable<GameObject> Objects => World.objects.ToArray();
	}
}
