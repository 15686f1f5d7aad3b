/*
 * Clause that, when fired, turns the attacker toward its combat script's attack target through its
 * combat movement, passing 0 to turntoface, and logs that it fired.
 */
using UnityEngine;


public class combatclauseattackanim:combatclause
{

public int iattackanim;

public float frotatetweak;

public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
charactercombatmovement movemanager = attacker.gameObject.GetComponent<charactercombatmovement>();
movemanager.turntoface(attacker.combatscript.tattacktarget,0f);
print("SUCCESS! THE CLAUSE SUBTYPE combatclauseattackanim HAS FIRED!");
}
}
