using UnityEngine;


/// <summary>
/// A clause that applies a bane or boon once its phase, clause type and target rules all pass.
/// </summary>
public class combatclauseaddbane:combatclause
{

public banedata banetoinflict;

public bool Boon;

public TargetTypes[] BaneTargets = new TargetTypes[5];

public combatclauseaddbane()
{
}

/// <summary>
/// Returns true and fires only when all three checks pass.
/// </summary>
public bool checkclause(ClauseTypes type,charactercombatsheet target,charactercombatsheet attacker,charactercombatsheet primarytarget,Combatphase currentphase,bool bplusattacker)
{
#line 9
bool btypecheck = false;
#line 10
bool bsyntaxcheck = false;
#line 11
bool bphasecheck = false;

#line 13
int i3 = 0;
#line 13
int iDESTMAX3 = phases.Length;
#line 13
// Any listed phase matching, or a listed Any, passes; an empty phases array always fails.
for(; i3 < iDESTMAX3; i3++)
{
#line 15
if(currentphase == phases[i3] || phases[i3] == Combatphase.Any)
{
#line 17
bphasecheck = true;
}
}

#line 20
int i = 0;
#line 20
int iDESTMAX = thisclausestype.Length;
#line 20
// Same rule for clause types: a listed Any matches every type.
for(; i < iDESTMAX; i++)
{
#line 22
if(type == thisclausestype[i] || thisclausestype[i] == ClauseTypes.Any)
{
#line 24
btypecheck = true;
}
}

#line 27
int i2 = 0;
#line 27
int iDESTMAX2 = BaneTargets.Length;
#line 27
// Every target rule must pass; the loop stops at the first failure. An empty BaneTargets array
// leaves the check false, so the clause never fires.
for(; i2 < iDESTMAX2; i2++)
{
#line 29
bsyntaxcheck = checksyntax(target,attacker,primarytarget,BaneTargets[i2],type,bplusattacker);
#line 30
if(bsyntaxcheck == false)
{
#line 32
break;
}
}

#line 35
if(bphasecheck == true && btypecheck == true && bsyntaxcheck == true)
{
#line 37
fireclause(target,attacker,currentphase,type);
#line 38
return true;
}
else
{
#line 41
return false;
}
}

/// <summary>
/// Checks one target rule against this target; two independent flags are both required.
/// </summary>
private bool checksyntax(charactercombatsheet target,charactercombatsheet attacker,charactercombatsheet primarytarget,TargetTypes banetargettype,ClauseTypes type,bool bplusattacker)
{
#line 47
bool bprimarytargetcheck = true;
#line 48
bool bgoodnesscheck = true;

#line 50
if(banetargettype == TargetTypes.Primarytarget && target != primarytarget)
{
#line 52
bprimarytargetcheck = false;
}

#line 55
// With bplusattacker set, the attacker itself does not satisfy AttackerinAOE.
if(bplusattacker == true && target == attacker && banetargettype == TargetTypes.AttackerinAOE)
{
#line 57
bprimarytargetcheck = false;
}

#line 60
// Without bplusattacker, the attacker does not satisfy AttackerOutsideAOE.
if(bplusattacker == false && target == attacker && banetargettype == TargetTypes.AttackerOutsideAOE)
{
#line 62
bprimarytargetcheck = false;
}

#line 65
if(target != attacker && banetargettype == TargetTypes.Onlyattacker)
{
#line 67
bprimarytargetcheck = false;
}

#line 70
// Allies are the same side as the attacker, excluding the attacker itself.
if(banetargettype == TargetTypes.AlliesOnly)
{
#line 72
if(attacker.bispc != target.bispc || target == attacker)
{
#line 74
bgoodnesscheck = false;
}
}

#line 77
// Foes are compared by the bispc side flag only.
if(banetargettype == TargetTypes.FoesOnly)
{
#line 79
if(attacker.bispc == target.bispc)
{
#line 81
bgoodnesscheck = false;
}
}

#line 84
if(bprimarytargetcheck == true && bgoodnesscheck == true)
{
#line 86
return true;
}
else
{
#line 89
return false;
}
}

/// <summary>
/// A null target applies the bane to the attacker instead.
/// </summary>
public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
#line 94
charactercombatsheet ochar = null;

#line 96
if(target != null)
{
#line 98
ochar = target;
}
else
{
#line 101
ochar = attacker;
}

#line 104
// During ChooseAttack the bane is only previewed, not applied.
if(currentphase == Combatphase.ChooseAttack)
{
#line 106
ochar.combatscript.previewbane(ochar,banetoinflict);
}

#line 109
// Applied for real in Attackgo, or in Any, the phase value passed when applying outside an attack.
if(currentphase == Combatphase.Attackgo || currentphase == Combatphase.Any)
{
#line 111
ochar.copabane(banetoinflict);
}
}

/// <summary>
/// Same checks as checkclause but never fires, so AI can test a clause without side effects.
/// </summary>
public bool AIcheckclause(ClauseTypes type,charactercombatsheet target,charactercombatsheet attacker,charactercombatsheet primarytarget,Combatphase currentphase,bool bplusattacker)
{
#line 115
bool btypecheck = false;
#line 116
bool bsyntaxcheck = false;
#line 117
bool bphasecheck = false;

#line 119
int i3 = 0;
#line 119
int iDESTMAX3 = phases.Length;
#line 119
for(; i3 < iDESTMAX3; i3++)
{
#line 121
if(currentphase == phases[i3] || phases[i3] == Combatphase.Any)
{
#line 123
bphasecheck = true;
}
}

#line 126
int i = 0;
#line 126
int iDESTMAX = thisclausestype.Length;
#line 126
for(; i < iDESTMAX; i++)
{
#line 128
if(type == thisclausestype[i] || thisclausestype[i] == ClauseTypes.Any)
{
#line 130
btypecheck = true;
}
}

#line 133
int i2 = 0;
#line 133
int iDESTMAX2 = BaneTargets.Length;
#line 133
for(; i2 < iDESTMAX2; i2++)
{
#line 135
bsyntaxcheck = checksyntax(target,attacker,primarytarget,BaneTargets[i2],type,bplusattacker);
#line 136
if(bsyntaxcheck == false)
{
#line 138
break;
}
}

#line 141
if(bphasecheck == true && btypecheck == true && bsyntaxcheck == true)
{
#line 143
return true;
}
else
{
#line 146
return false;
}
}
}
