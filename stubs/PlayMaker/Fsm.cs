// Stand-in for PlayMaker's runtime: an Fsm of named states, each running its actions in order on
// entry and moving on by event (its own transitions or the global ones); FINISHED fires once every
// action of the state has finished. Scenes build the graphs in code, as PlayMaker's editor would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		readonly Dictionary<string, FsmState> states = new Dictionary<string, FsmState>();
		readonly Dictionary<string, string> globaltransitions = new Dictionary<string, string>();
		int entries, settled;

		public GameObject GameObject { get; internal set; }
		// The state entered when the FSM starts; the first state added unless set.
		public string StartState { get; set; }
		public FsmState ActiveState { get; private set; }
		public string ActiveStateName => ActiveState == null ? "" : ActiveState.Name;

		public FsmState AddState(string name, params FsmStateAction[] actions)
		{
			var state = new FsmState(name, actions);
			states[name] = state;
			StartState ??= name;
			// As the editor leaves them: every variable field of an action holds a variable.
			foreach (FsmStateAction a in actions)
				foreach (FieldInfo f in a.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (typeof(NamedVariable).IsAssignableFrom(f.FieldType) && f.GetValue(a) == null)
						f.SetValue(a, Activator.CreateInstance(f.FieldType));
			return state;
		}

		public FsmState GetState(string name) => states[name];

		// An event that moves the machine to the state from whatever state it is in.
		public void AddGlobalTransition(string eventName, string toState) => globaltransitions[eventName] = toState;

		internal void Start()
		{
			if (StartState != null) SetState(StartState);
		}

		// Global transitions first, then the active state's own; an event with neither is ignored.
		public void Event(string fsmEventName)
		{
			if (ActiveState == null || fsmEventName == null) return;
			if (globaltransitions.TryGetValue(fsmEventName, out string to) || ActiveState.transitions.TryGetValue(fsmEventName, out to))
				SetState(to);
		}

		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null) Event(fsmEvent.Name);
		}

		// Enters the state now. An action that moves the machine stops the rest of the state's actions.
		public void SetState(string stateName)
		{
			FsmState state = states[stateName];
			ActiveState = state;
			int entry = ++entries;
			foreach (FsmStateAction a in state.Actions)
			{
				a.Fsm = this; a.Owner = GameObject; a.entry = entry; a.Finished = false;
			}
			foreach (FsmStateAction a in state.Actions)
			{
				a.OnEnter();
				if (entries != entry) return;
			}
			settled = entry;
			CheckFinished();
		}

		internal void ActionFinished(FsmStateAction a)
		{
			if (a.entry == entries && settled == entries) CheckFinished();
		}

		void CheckFinished()
		{
			if (ActiveState.Actions.All(a => a.Finished)) Event("FINISHED");
		}
	}

	public class FsmState
	{
		internal readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
		public string Name { get; }
		public FsmStateAction[] Actions { get; }

		public FsmState(string name, FsmStateAction[] actions) { Name = name; Actions = actions; }

		public FsmState AddTransition(string eventName, string toState)
		{
			transitions[eventName] = toState;
			return this;
		}
	}

	public class FsmEvent
	{
		public string Name { get; }
		public FsmEvent(string name) { Name = name; }
	}

	public class FsmStateAction
	{
		internal int entry;
		public Fsm Fsm { get; internal set; }
		public GameObject Owner { get; internal set; }
		public bool Finished { get; internal set; }

		public virtual void OnEnter() { }

		// Done for this entry of its state; FINISHED fires when every action of the state is.
		public void Finish()
		{
			Finished = true;
			Fsm.ActionFinished(this);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public string Category { get; }
		public ActionCategoryAttribute(string category) { Category = category; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TooltipAttribute : Attribute
	{
		public string Text { get; }
		public TooltipAttribute(string text) { Text = text; }
	}
}
