using UnityEngine;

//sits on the npc whose fsm holds a conversation, so its actions can find the dialogue master
public class convodeets : MonoBehaviour {

	public statemachinedialogue masterscript;
}
