/*
 * Clause that inflicts a bane or boon on a character. checkclause tests the current phase, the
 * clause type and each BaneTargets entry against the target, and fires immediately when all pass;
 * AIcheckclause runs the same tests without firing. fireclause previews the bane during
 * ChooseAttack and applies it during Attackgo.
 */
using UnityEngine;


public class combatclauseaddbane:combatclause
{

public banedata banetoinflict;

public bool Boon;

public TargetTypes[] BaneTargets = new TargetTypes[5];

public bool checkclause(ClauseTypes type,charactercombatsheet target,charactercombatsheet attacker,charactercombatsheet primarytarget,Combatphase currentphase,bool bplusattacker)
{
bool btypecheck = false;
bool bsyntaxcheck = false;
bool bphasecheck = false;

int i3 = 0;
int iDESTMAX3 = phases.Length;
for(; i3 < iDESTMAX3; i3++)
{
// One matching phase, or any entry of Any, is enough; an empty phases array fails the check.
if(currentphase == phases[i3] || phases[i3] == Combatphase.Any)
{
bphasecheck = true;
}
}

int i = 0;
int iDESTMAX = thisclausestype.Length;
for(; i < iDESTMAX; i++)
{
if(type == thisclausestype[i] || thisclausestype[i] == ClauseTypes.Any)
{
btypecheck = true;
}
}

int i2 = 0;
int iDESTMAX2 = BaneTargets.Length;
// Every BaneTargets entry must pass and the loop stops at the first failure; with an empty array
// bsyntaxcheck stays false, so the clause never fires.
for(; i2 < iDESTMAX2; i2++)
{
bsyntaxcheck = checksyntax(target,attacker,primarytarget,BaneTargets[i2],type,bplusattacker);
if(bsyntaxcheck == false)
{
break;
}
}

if(bphasecheck == true && btypecheck == true && bsyntaxcheck == true)
{
fireclause(target,attacker,currentphase,type);
return true;
}
else
{
return false;
}
}

/// <summary>
/// Returns true unless a rule for banetargettype rejects the pair; types with no rule always pass.
/// Example: FoesOnly with a PC attacker and a PC target fails, since both bispc values match.
/// </summary>
private bool checksyntax(charactercombatsheet target,charactercombatsheet attacker,charactercombatsheet primarytarget,TargetTypes banetargettype,ClauseTypes type,bool bplusattacker)
{
bool bprimarytargetcheck = true;
bool bgoodnesscheck = true;

if(banetargettype == TargetTypes.Primarytarget && target != primarytarget)
{
bprimarytargetcheck = false;
}

// When the target is the attacker, AttackerinAOE fails if bplusattacker is true and
// AttackerOutsideAOE fails if it is false.
if(bplusattacker == true && target == attacker && banetargettype == TargetTypes.AttackerinAOE)
{
bprimarytargetcheck = false;
}

if(bplusattacker == false && target == attacker && banetargettype == TargetTypes.AttackerOutsideAOE)
{
bprimarytargetcheck = false;
}

if(target != attacker && banetargettype == TargetTypes.Onlyattacker)
{
bprimarytargetcheck = false;
}

if(banetargettype == TargetTypes.AlliesOnly)
{
// AlliesOnly needs the same bispc side and excludes the attacker itself.
if(attacker.bispc != target.bispc || target == attacker)
{
bgoodnesscheck = false;
}
}

if(banetargettype == TargetTypes.FoesOnly)
{
if(attacker.bispc == target.bispc)
{
bgoodnesscheck = false;
}
}

if(bprimarytargetcheck == true && bgoodnesscheck == true)
{
return true;
}
else
{
return false;
}
}

public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
charactercombatsheet ochar = null;

// Falls back to the attacker when no target is given.
if(target != null)
{
ochar = target;
}
else
{
ochar = attacker;
}

if(currentphase == Combatphase.ChooseAttack)
{
ochar.combatscript.previewbane(ochar,banetoinflict);
}

// Phase Any also applies the bane, while ChooseAttack only previews it.
if(currentphase == Combatphase.Attackgo || currentphase == Combatphase.Any)
{
ochar.copabane(banetoinflict);
}
}

/// <summary>
/// Same phase, type and target tests as checkclause, but it never calls fireclause, so the bane is
/// neither previewed nor applied.
/// </summary>
public bool AIcheckclause(ClauseTypes type,charactercombatsheet target,charactercombatsheet attacker,charactercombatsheet primarytarget,Combatphase currentphase,bool bplusattacker)
{
bool btypecheck = false;
bool bsyntaxcheck = false;
bool bphasecheck = false;

int i3 = 0;
int iDESTMAX3 = phases.Length;
for(; i3 < iDESTMAX3; i3++)
{
if(currentphase == phases[i3] || phases[i3] == Combatphase.Any)
{
bphasecheck = true;
}
}

int i = 0;
int iDESTMAX = thisclausestype.Length;
for(; i < iDESTMAX; i++)
{
if(type == thisclausestype[i] || thisclausestype[i] == ClauseTypes.Any)
{
btypecheck = true;
}
}

int i2 = 0;
int iDESTMAX2 = BaneTargets.Length;
for(; i2 < iDESTMAX2; i2++)
{
bsyntaxcheck = checksyntax(target,attacker,primarytarget,BaneTargets[i2],type,bplusattacker);
if(bsyntaxcheck == false)
{
break;
}
}

if(bphasecheck == true && btypecheck == true && bsyntaxcheck == true)
{
return true;
}
else
{
return false;
}
}
}
