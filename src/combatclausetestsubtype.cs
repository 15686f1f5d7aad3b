/*
 * Clause subtype whose fireclause does nothing; it only holds a string field.
 */
using UnityEngine;


public class combatclausetestsubtype:combatclause
{

public string sshabadu;

public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
}
}
