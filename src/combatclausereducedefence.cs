using UnityEngine;


public class combatclausereducedefence:combatclause
{

/// <summary>
/// Default -1: AddBane lowers defence by 1, RemoveBane raises it by 1.
/// </summary>
public int idefencepenalty = -1;

public combatclausereducedefence()
{
}

public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
#line 9
if(type == ClauseTypes.AddBane)
{
#line 11
target.moddefence(idefencepenalty);
}

#line 14
if(type == ClauseTypes.RemoveBane)
{
#line 16
target.moddefence(-(idefencepenalty));
}
}
}
