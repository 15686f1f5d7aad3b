/*
 * Clause that changes the target's accuracy through modaccuracy when a bane is added or removed;
 * other clause types change nothing but still log.
 */
using UnityEngine;


public class combatclausemodaccuracy:combatclause
{

public int iaccuracymod;

/// <summary>
/// RemoveBane subtracts exactly what AddBane added.
/// </summary>
public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
// Example: with iaccuracymod 3, AddBane passes 3 and RemoveBane passes -3.
if(type == ClauseTypes.AddBane)
{
target.modaccuracy(iaccuracymod);
}

if(type == ClauseTypes.RemoveBane)
{
target.modaccuracy(-iaccuracymod);
}

print("SUCCESS! THE CLAUSE SUBTYPE combatclausemodaccuracy HAS FIRED!");
}
}
