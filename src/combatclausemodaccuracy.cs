using UnityEngine;


public class combatclausemodaccuracy:combatclause
{

public int iaccuracymod;

public combatclausemodaccuracy()
{
}

/// <summary>
/// RemoveBane subtracts exactly what AddBane added.
/// </summary>
public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
#line 7
if(type == ClauseTypes.AddBane)
{
#line 9
target.modaccuracy(iaccuracymod);
}

#line 12
if(type == ClauseTypes.RemoveBane)
{
#line 14
// Negating the same amount undoes an earlier AddBane, e.g. +2 then -2.
target.modaccuracy(-(iaccuracymod));
}

#line 17
print("SUCCESS! THE CLAUSE SUBTYPE combatclausemodaccuracy HAS FIRED!");
}
}
