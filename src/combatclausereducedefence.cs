/*
 * Clause that calls moddefence on the target with idefencepenalty, -1 by default, on AddBane and
 * with its negation on RemoveBane.
 */
using UnityEngine;


public class combatclausereducedefence:combatclause
{

public int idefencepenalty = -1;

public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
if(type == ClauseTypes.AddBane)
{
target.moddefence(idefencepenalty);
}

if(type == ClauseTypes.RemoveBane)
{
target.moddefence(-idefencepenalty);
}
}
}
