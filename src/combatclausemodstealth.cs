using UnityEngine;


public class combatclausemodstealth:combatclause
{

/// <summary>
/// Default -1 lowers aggro while applied; removal adds 1 back.
/// </summary>
public int istealthpenalty = -1;

public combatclausemodstealth()
{
}

public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
#line 10
if(type == ClauseTypes.AddBane)
{
#line 12
target.modaggro(istealthpenalty);
}

#line 15
if(type == ClauseTypes.RemoveBane)
{
#line 17
target.modaggro(-(istealthpenalty));
}
}
}
