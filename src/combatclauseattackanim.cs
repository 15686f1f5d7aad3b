using UnityEngine;


public class combatclauseattackanim:combatclause
{

public int iattackanim;

public float frotatetweak;

public combatclauseattackanim()
{
}

/// <summary>
/// Turns the attacker toward its current attack target with zero delay.
/// </summary>
public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
#line 7
charactercombatmovement movemanager = (attacker.gameObject).GetComponent<charactercombatmovement>();
#line 8
movemanager.turntoface(attacker.combatscript.tattacktarget,0f);
#line 10
print("SUCCESS! THE CLAUSE SUBTYPE combatclauseattackanim HAS FIRED!");
}
}
