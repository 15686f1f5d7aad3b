// Stand-in for the engine's Animator: parameters, and states that the scene defines, each
// entered when its parameter condition holds, with a length in seconds and state behaviours;
// MatchTarget, and a fixed walking speed forward while "movement" is set (the walk clip's root motion).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		internal StateMachineBehaviour Copy() => (StateMachineBehaviour)MemberwiseClone();
	}

	public struct AnimatorStateInfo
	{
		public string name;
		public float length;
		public float normalizedTime;
		public bool IsName(string n) => name == n;
	}

	// A state of the scene's animator: a looping state is left when its condition fails,
	// a one-shot state when it has played its length, for its next state or whichever state holds.
	public class AnimatorState
	{
		public string name;
		public float length = 1f;
		public bool loop;
		public Func<Animator, bool> when;
		public string next;
		public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
	}

	public enum AvatarTarget { Root, Body, LeftFoot, RightFoot, LeftHand, RightHand }

	public struct MatchTargetWeightMask
	{
		public Vector3 positionXYZWeight;
		public float rotationWeight;
		public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight)
		{
			this.positionXYZWeight = positionXYZWeight; this.rotationWeight = rotationWeight;
		}
	}

	public class Animator : Behaviour
	{
		public List<AnimatorState> states = new List<AnimatorState>();	// the first is the default state
		public float walkspeed = 2f;
		const float transitiontime = 0.1f;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		AnimatorState current;
		float statetime, transitionleft;
		bool matching;
		Vector3 matchfrom, matchto, matchweight;
		Quaternion matchfromrot, matchtorot;
		float matchrotweight, matchstart, matchend;

		internal override void ResetEngineState(GameObject go)
		{
			base.ResetEngineState(go);
			parameters = new Dictionary<string, object>(parameters);
			states = states.Select(s => new AnimatorState { name = s.name, length = s.length, loop = s.loop, when = s.when, next = s.next,
				behaviours = s.behaviours.Select(b => b.Copy()).ToArray() }).ToList();
			current = null; matching = false;
		}

		/// <summary>
		/// A parameter never set, or set as another type, reads as its default here. Unity also
		/// warns about a parameter that the controller lacks, and its setters don't add one, as
		/// these do.
		/// </summary>
		T Get<T>(string n) => parameters.TryGetValue(n, out object v) && v is T t ? t : default(T);
		public bool GetBool(string name) => Get<bool>(name);
		public int GetInteger(string name) => Get<int>(name);
		public float GetFloat(string name) => Get<float>(name);
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;

		/// <summary>
		/// The layer index is ignored here, and behaviours always get layer 0, unlike Unity, which
		/// reports the given layer.
		/// </summary>
		public bool IsInTransition(int layerIndex) => transitionleft > 0;
		public string CurrentState => current?.name;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info();
		AnimatorStateInfo Info() => new AnimatorStateInfo { name = current?.name, length = current?.length ?? 0, normalizedTime = current == null ? 0 : statetime / current.length };

		public T[] GetBehaviours<T>() where T : StateMachineBehaviour => states.SelectMany(s => s.behaviours).OfType<T>().ToArray();

		// Moves the transform to the target between the two normalized times of the current state.
		public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime)
		{
			matching = true;
			matchfrom = transform.position; matchfromrot = transform.rotation;
			matchto = matchPosition; matchtorot = matchRotation;
			matchweight = weightMask.positionXYZWeight; matchrotweight = weightMask.rotationWeight;
			matchstart = startNormalizedTime; matchend = targetNormalizedTime;
		}

		internal void Tick(float dt)
		{
			if (current == null) { if (states.Count > 0) Enter(states[0]); return; }
			statetime += dt;
			transitionleft -= dt;
			if (GetBool("movement"))
			{
				Vector3 f = transform.forward; f.y = 0;
				transform.position += f.normalized * walkspeed * dt;
			}
			AnimatorStateInfo info = Info();
			if (matching)
			{
				float t = matchend <= matchstart ? 1f : Mathf.Clamp01((info.normalizedTime - matchstart) / (matchend - matchstart));
				Vector3 p = Vector3.Lerp(matchfrom, matchto, t), now = transform.position;
				transform.position = new Vector3(Mathf.Lerp(now.x, p.x, matchweight.x), Mathf.Lerp(now.y, p.y, matchweight.y), Mathf.Lerp(now.z, p.z, matchweight.z));
				if (matchrotweight > 0) transform.rotation = Quaternion.Slerp(matchfromrot, matchtorot, t * matchrotweight);
				if (t >= 1f) matching = false;
			}
			foreach (StateMachineBehaviour b in current.behaviours.ToArray()) b.OnStateUpdate(this, info, 0);
			AnimatorState target = null;
			bool finished = current.loop ? current.when != null && !current.when(this) : info.normalizedTime >= 1f;
			if (finished)
				target = states.FirstOrDefault(s => s.name == current.next) ?? states.FirstOrDefault(s => s != current && s.when != null && s.when(this)) ?? states[0];
			else if (current.loop)
				target = states.FirstOrDefault(s => s != current && s.when != null && s.when(this));
			if (target != null) Enter(target);
		}

		void Enter(AnimatorState s)
		{
			// The left state's exits run before the new state's entries, all within this call. In
			// Unity, exit comes when the blend ends, after the new state's OnStateEnter.
			AnimatorState left = current;
			if (left != null)
				foreach (StateMachineBehaviour b in left.behaviours.ToArray()) b.OnStateExit(this, Info(), 0);
			current = s; statetime = 0; transitionleft = left == null ? 0 : transitiontime; matching = false;
			foreach (StateMachineBehaviour b in s.behaviours.ToArray()) b.OnStateEnter(this, Info(), 0);
		}
	}
}
