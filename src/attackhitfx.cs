/*
 * Chooses the particle prefab to show for an attack hit. The hit type is first mapped to a weapon
 * type taken from the attacker's charactercombatsheet. The target's creature type may then return
 * its own prefab for that weapon. If it does not, the weapon type is looked up in two parallel
 * arrays.
 */
using UnityEngine;

public class attackhitfx : MonoBehaviour {
    /// <summary>
    /// Parallel arrays: a match at index i in OptionalWeaponTypes returns ParticleByWeaponType[i].
    /// </summary>
    public WeaponTypes[] OptionalWeaponTypes = new WeaponTypes[1];
    public GameObject[] ParticleByWeaponType = new GameObject[1];
	
    public GameObject hitparticleselect (charactercombatmovement attackermv, charactercombatmovement targetmv, AttackHitTypes thisattackshittype)
    {
        

        charactercombatsheet attackersheet = attackermv.GetComponent<charactercombatsheet>();
        charactercombatsheet targetsheet = targetmv.GetComponent<charactercombatsheet>();

        // Default is kept for any hit type that is not handled below.
        WeaponTypes thisweapontype = WeaponTypes.Default;

        if (thisattackshittype == AttackHitTypes.Shield)
        {
            thisweapontype = WeaponTypes.Bash;
        }
        else if (thisattackshittype == AttackHitTypes.RightHand)
        {
            thisweapontype = attackersheet.WeaponType[0];
        }
        else if (thisattackshittype == AttackHitTypes.LeftHand)
        {
            // The second weapon is used only when the sheet lists exactly two; any other length
            // falls back to the first.
            if(attackersheet.WeaponType.Length==2)
            {
                thisweapontype = attackersheet.WeaponType[1];
            }
            else
            {
                thisweapontype = attackersheet.WeaponType[0];
            }
        }
        else if (thisattackshittype == AttackHitTypes.TwoHand)
        {
            thisweapontype = attackersheet.WeaponType[0];
        }
        else if (thisattackshittype == AttackHitTypes.Unarmed)
        {
            thisweapontype = attackersheet.WeaponType[0];
        }

        // now check exceptions based on enemy opponent's creature type
        GameObject oresvalue = targetsheet.creaturetype.creatureexception(thisweapontype);

        // A non-null prefab from the creature type takes priority over the weapon table.
        if(oresvalue)
        {
            return oresvalue;
        }
        else
        {
            return findparticlebyweapontype(thisweapontype);
        }
        

    }

    public GameObject findparticlebyweapontype(WeaponTypes thisweapontype)
    {
        for (int i = 0; i < OptionalWeaponTypes.Length; i++)
        {
            if (thisweapontype == OptionalWeaponTypes[i])
            {
                return ParticleByWeaponType[i];
            }
        }
        // No match falls back to slot 0. For example, Bash is not listed in OptionalWeaponTypes,
        // so it returns ParticleByWeaponType[0].
        return ParticleByWeaponType[0];
    }
}
