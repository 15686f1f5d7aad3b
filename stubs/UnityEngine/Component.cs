// Stand-in for the engine's Component, Behaviour and MonoBehaviour: the owning object,
// enabling, coroutines and print; the built-in components the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }

		// Fresh engine state for a new or cloned component on the given object.
		internal virtual void ResetEngineState(GameObject go) { owner = go; destroyed = false; }

		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName) => owner.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		bool isenabled = true;
		public bool enabled
		{
			get => isenabled;
			set
			{
				if (isenabled == value) return;
				isenabled = value;
				if (gameObject.wasactive && this is MonoBehaviour m) World.Call(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		internal override void ResetEngineState(GameObject go)
		{
			base.ResetEngineState(go);
			awoken = started = false;
			coroutines = new List<Coroutine>();
		}

		// Runs the routine up to its first yield now, then on from the frame loop.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.Advance();
			return c;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A running coroutine: a stack of routines (a yielded routine runs nested) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal float resumetime;
		internal bool endofframe;
		internal Coroutine waitingfor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		internal bool Ready(bool atendofframe) =>
			!done && endofframe == atendofframe && World.time >= resumetime && (waitingfor == null || waitingfor.done);

		internal void Advance()
		{
			endofframe = false; waitingfor = null;
			while (!done)
			{
				// An inactive or destroyed owner ends the coroutine silently, even on its first
				// step from StartCoroutine. Unity instead logs an error and refuses to start one
				// on an inactive object.
				if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				// WaitForFixedUpdate is not told apart from null here: both resume on a later
				// frame, not at a fixed-step update as in Unity.
				resumetime = y is WaitForSeconds w ? World.time + w.seconds : World.time + World.deltatime * 0.5f;
				endofframe = y is WaitForEndOfFrame;
				if (endofframe) resumetime = World.time;
				waitingfor = y as Coroutine;
				return;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		// Axis-aligned box around the collider's object.
		public Bounds bounds => new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale));
	}
	public class CapsuleCollider : Collider { }
	public class BoxCollider : Collider { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool receiveShadows = true;
	}

	public class Rigidbody : Component { public bool useGravity = true; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		// No sound here: playing reports what would be heard.
		public void Play() { isPlaying = clip != null; Debug.Log("Playing " + (clip ? clip.name : "nothing")); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public float aspect => (float)Screen.width / Screen.height;
		// Orthographic: viewport (0..1, 0..1) spans the camera's view around its position.
		public Vector3 ViewportToWorldPoint(Vector3 p) =>
			transform.position + transform.rotation * new Vector3((p.x - 0.5f) * 2f * orthographicSize * aspect, (p.y - 0.5f) * 2f * orthographicSize, p.z);
	}
}
