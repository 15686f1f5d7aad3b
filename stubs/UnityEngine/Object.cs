// Stand-in for the engine's UnityEngine.Object: names, the null-equality of destroyed objects,
// Destroy at the end of the frame, Instantiate cloning a whole object tree, FindObjectOfType(s).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object's name still reads back here, while Unity throws a
		/// MissingReferenceException on it.
		/// </summary>
		public virtual string name { get => objectName; set => objectName = value; }

		static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object exists) => !IsNull(exists);
		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public override bool Equals(object o) => o is Object u ? this == u : (o == null && IsNull(this));
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => (name ?? "") + " (" + GetType().Name + ")";

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { if (obj) World.destroyqueue.Add(obj); }
		public static void DestroyObject(Object obj) => Destroy(obj);

		/// <summary>
		/// Only components are searched, so asking for GameObject gives null here, while Unity's
		/// FindObjectOfType(s) also finds active GameObjects.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in World.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object =>
			World.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject g ? g.transform : (clone as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return clone;
		}

		// Clones the object's whole tree with its components, copying their fields; references
		// into the cloned tree point at the clones. An active clone is woken at once.
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Anything other than a game object, a component, a Texture or a TextAsset comes back
			// as the same instance, while Unity's Instantiate copies any Object, a
			// ScriptableObject included.
			if (source == null) return original is Texture || original is TextAsset ? original.MemberwiseClone() as Object : original;
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, null, map);
			foreach (var pair in map)
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = source.transform.position;
			root.transform.localRotation = source.transform.rotation;
			World.Activated(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			go.tag = source.tag; go.layer = source.layer; go.activeflag = source.activeSelf; go.wasactive = false;
			map[source] = go;
			Transform t = go.transform, st = source.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (parent != null) { t.parentref = parent; parent.children.Add(t); }
			map[st] = t;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private and unserialized ones included,
				// while Unity's Instantiate carries over only serialized fields.
				var copy = (Component)c.MemberwiseClone();
				copy.ResetEngineState(go);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children.ToArray())
				CloneTree(child.gameObject, t, map);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type type = c.GetType(); type != null && type.Namespace != "UnityEngine"; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(c, Copy(f.GetValue(c), map));
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Copy(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Copy(item, map));
				return copy;
			}
			return value;
		}
	}

	// Assets the scene hands to scripts by reference.
	public class Texture : Object
	{
		public Texture() { }
		public Texture(string name) { this.name = name; }
	}
	public class Texture2D : Texture { public Texture2D(string name) : base(name) { } }
	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class ScriptableObject : Object { }

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string name, string text) { this.name = name; this.text = text; }
	}
}
