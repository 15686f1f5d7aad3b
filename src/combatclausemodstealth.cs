/*
 * Clause that calls modaggro on the target with istealthpenalty, -1 by default, on AddBane and
 * with its negation, +1 by default, on RemoveBane.
 */
using UnityEngine;


public class combatclausemodstealth:combatclause
{

public int istealthpenalty = -1;

public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
if(type == ClauseTypes.AddBane)
{
target.modaggro(istealthpenalty);
}

if(type == ClauseTypes.RemoveBane)
{
target.modaggro(-istealthpenalty);
}
}
}
