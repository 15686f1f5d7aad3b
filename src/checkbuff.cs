/*
 * Splits units by comparing bispc with the attacker's: the buff check accepts units sharing the
 * attacker's value and the bane check accepts those that differ, so any unit passes exactly one of
 * the two.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon;
using HutongGames.PlayMaker;
using Gamelogic.Grids;
using GridEngineData;

public class allalliesgainbuff : gainbuffcheck
{
    public override bool getbuffed(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker)
    {
        // The attacker itself would pass if checked, as it shares its own bispc.
        if (targettocheck.bispc == attacker.bispc) {
            return true;
        }
        else {
        return false;
        }
    }
}

public class allfoescopbane : sufferbanecheck
{
    public override bool sufferbane(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker)
    {
        // Matches on bispc alone: every unit on the other side from the attacker.
        if (targettocheck.bispc != attacker.bispc) {
            return true;
        }
        else {
        return false;
        }
    }
}
