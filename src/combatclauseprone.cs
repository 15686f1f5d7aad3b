/*
 * Clause that sets the target prone on AddBane and clears it on RemoveBane through the target's
 * charactercombatmovement; other types only log.
 */
using UnityEngine;


public class combatclauseprone:combatclause
{

public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
if(type == ClauseTypes.AddBane)
{
// The movement component is fetched inside each branch, so other clause types skip the lookup.
charactercombatmovement movemanager = target.gameObject.GetComponent<charactercombatmovement>();
movemanager.prone(true);
}

if(type == ClauseTypes.RemoveBane)
{
charactercombatmovement movemanager = target.gameObject.GetComponent<charactercombatmovement>();
movemanager.prone(false);
}

print("SUCCESS! THE CLAUSE SUBTYPE combatclausereducedefence HAS FIRED!");
}
}
