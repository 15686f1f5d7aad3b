using UnityEngine;


public class combatclauseprone:combatclause
{

public combatclauseprone()
{
}

/// <summary>
/// Sets prone on add and clears it on remove; other clause types do nothing.
/// </summary>
public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
#line 8
if(type == ClauseTypes.AddBane)
{
#line 10
charactercombatmovement movemanager = (target.gameObject).GetComponent<charactercombatmovement>();
#line 11
movemanager.prone(true);
}

#line 14
if(type == ClauseTypes.RemoveBane)
{
#line 16
charactercombatmovement movemanager = (target.gameObject).GetComponent<charactercombatmovement>();
#line 17
movemanager.prone(false);
}

#line 20
print("SUCCESS! THE CLAUSE SUBTYPE combatclausereducedefence HAS FIRED!");
}
}
