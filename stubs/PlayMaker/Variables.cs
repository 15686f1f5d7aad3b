// Stand-in for PlayMaker's FSM variables: typed holders of a Value, set from the raw value.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// No Name or other members here, unlike PlayMaker's NamedVariable; these holders only carry a
	/// Value.
	/// </summary>
	public abstract class NamedVariable { }

	public class FsmBool : NamedVariable
	{
		public bool Value { get; set; }
		public static implicit operator FsmBool(bool value) => new FsmBool { Value = value };
	}

	public class FsmInt : NamedVariable
	{
		public int Value { get; set; }
		public static implicit operator FsmInt(int value) => new FsmInt { Value = value };
	}

	public class FsmString : NamedVariable
	{
		public string Value { get; set; } = "";
		public static implicit operator FsmString(string value) => new FsmString { Value = value };
	}

	public class FsmGameObject : NamedVariable
	{
		public GameObject Value { get; set; }
		public static implicit operator FsmGameObject(GameObject value) => new FsmGameObject { Value = value };
	}

	public class FsmObject : NamedVariable
	{
		public Object Value { get; set; }
	}

	public class FsmTexture : FsmObject
	{
		public new Texture Value { get => base.Value as Texture; set => base.Value = value; }
		public static implicit operator FsmTexture(Texture value) => new FsmTexture { Value = value };
	}
}
