// Stand-in for PlayMaker's PlayMakerFSM component: holds an Fsm and starts it when the component starts.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	readonly Fsm fsm = new Fsm();

	public Fsm Fsm
	{
		get { fsm.GameObject = gameObject; return fsm; }
	}

	private void Start() => Fsm.Start();
}
