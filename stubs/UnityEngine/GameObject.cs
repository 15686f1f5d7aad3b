// Stand-in for the engine's GameObject: name, tag, layer, active flag, a Transform and
// components; Find by name and tag, SendMessage, SetActive waking the scripts it activates.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeflag = true;
		internal bool wasactive;		// activeInHierarchy as the world last saw it
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.ResetEngineState(this);
			components.Add(t);
			World.objects.Add(this);
			wasactive = World.running;	// made by a running script: active from the start

		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeflag;
		public bool activeInHierarchy => activeflag && !destroyed && (transform.parentref == null || transform.parentref.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeflag = value;
			World.Activated(this);
		}

		public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();

		// This object first, then its children, active ones only unless asked.
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(transform, includeInactive, found);
			return found.ToArray();
		}
		static void Collect<T>(Transform t, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			found.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children) Collect(child, includeInactive, found);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.ResetEngineState(this);
			components.Add(c);
			if (wasactive) World.Wake(c);
			return c;
		}

		// Calls the named method on every script of an active object; a coroutine method is started.
		public void SendMessage(string methodName) => World.Send(this, methodName, null, false);
		public void SendMessage(string methodName, object value) => World.Send(this, methodName, value, true);

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.TrimStart('/').Split('/', 2);
				foreach (GameObject root in World.objects.ToArray())
					if (root.transform.parentref == null && root.name == parts[0] && root.activeInHierarchy)
					{
						Transform t = root.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return World.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) => World.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => World.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}
}
