/*
 * Attack power data: damage and crit values, range, area, zone and move, banes to inflict, the
 * target types for primary and secondary damage, and effects chosen by the attacker's fighting
 * style.
 */
using UnityEngine;


public class combatattack:combatpower
{

public int iprimarydmg;

public int iprimarycritfactor;

public int isecondarydmg;

public int isecondarycritfactor;

public bool buseinmelee;

public bool bstrikefromattacker;

public int irange;

public combataoe attackaoe;

public combatzonescript attackzone;

public combatmove attackmove;

public combatclauseaddbane[] banelist = new combatclauseaddbane[5];

public TargetTypes[] PrimaryDmgTargets = new TargetTypes[5];

public TargetTypes[] SecondaryDmgTargets = new TargetTypes[5];

public FightingStyles[] attackstyles = new FightingStyles[1];

public attacksfx[] AttackSfxByStyle = new attacksfx[1];

public attackforcedmovement[] AttackFMByStyle = new attackforcedmovement[1];

public attackforcedmovement[] SecondaryAttackFMByStyle = new attackforcedmovement[1];

/// <summary>
/// Searches attackstyles for the attacker's style and returns the effect at the same index, so the
/// two arrays are paired by position; with no match it falls back to the first effect.
/// </summary>
public attacksfx findsfxbystyle(FightingStyles attackerstyle)
{
{
int i = 0;
int iDESTMAX = attackstyles.Length;
for(; i < iDESTMAX; i++)
{
if(attackerstyle == attackstyles[i])
{
return AttackSfxByStyle[i];
}
}
}
return AttackSfxByStyle[0];
}

/// <summary>
/// Loops over AttackFMByStyle's length but compares against attackstyles at each index, returning
/// the primary or secondary entry at the matching position.
/// </summary>
public attackforcedmovement findFMSFXbystyle(FightingStyles attackerstyle,bool bisprimarytarget)
{
{
int i = 0;
int iDESTMAX = AttackFMByStyle.Length;
for(; i < iDESTMAX; i++)
{
if(attackerstyle == attackstyles[i])
{
if(bisprimarytarget == true)
{
return AttackFMByStyle[i];
}
else
{
return SecondaryAttackFMByStyle[i];
}
}
}
}
// With no style match, only a primary target gets the first forced movement and only when it is
// set; a secondary target gets null here.
if(AttackFMByStyle.Length > 0 && AttackFMByStyle[0] != null && bisprimarytarget == true)
{
if(bisprimarytarget == true)
{
return AttackFMByStyle[0];
}
else
{
return SecondaryAttackFMByStyle[0];
}
}
else
{
return null;
}
}
}
