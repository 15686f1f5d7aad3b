/*
 * Supplies area-effect rules: a bane check that accepts every unit, and two shapes that map
 * attacker and target hexes to the hexes affected. The burst takes the target plus each of its six
 * neighbours that passes the grid's checkaoeloe test from the target, while the ring takes the
 * hexes around the attacker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon;
using System.Linq;
using HutongGames.PlayMaker;
using Gamelogic.Grids;
using GridEngineData;


public class alltgtscopbanes : sufferbanecheck
{
    public override bool sufferbane(charactercombatsheet targettocheck, charactercombatsheet primarytarget, charactercombatsheet attacker)
    {
        // Every unit checked suffers the bane, whichever side it is on.
        return true;
    }
}

public class aoeburstonetargetranged : combataoe
{
	public override PointyHexPoint[] aoe(combatgridmain  thisgrid, int irange, PointyHexPoint attacker, PointyHexPoint target, bool baseaoerangetype, bool bboosted)
	{
		int counter = 0;
		// At most seven hexes are written, so twenty slots never overflow; the resize below trims
		// the unused ones.
		PointyHexPoint[] outaoes = new PointyHexPoint[20];
		outaoes[counter] = target;
		counter++;

		if (thisgrid.checkaoeloe(target,(target + PointyHexPoint.NorthEast))) {
		outaoes[counter] = (target + PointyHexPoint.NorthEast);
		counter++;
		}
		if (thisgrid.checkaoeloe(target,(target + PointyHexPoint.East))) {
		outaoes[counter] = (target + PointyHexPoint.East);
		counter++;
		}
		if (thisgrid.checkaoeloe(target,(target + PointyHexPoint.SouthEast))) {
		outaoes[counter] = (target + PointyHexPoint.SouthEast);
		counter++;
		}
		if (thisgrid.checkaoeloe(target,(target + PointyHexPoint.SouthWest))) {
		outaoes[counter] = (target + PointyHexPoint.SouthWest);
		counter++;
		}
		if (thisgrid.checkaoeloe(target,(target + PointyHexPoint.West))) {
		outaoes[counter] = (target + PointyHexPoint.West);
		counter++;
		}		
		if (thisgrid.checkaoeloe(target,(target + PointyHexPoint.NorthWest))) {
		outaoes[counter] = (target + PointyHexPoint.NorthWest);
		counter++;
		}

		// Trims to the filled count, so the target plus three passing neighbours gives a length of
		// four.
		System.Array.Resize<PointyHexPoint>(ref outaoes, counter);

	return outaoes;
	}
}

public class aoering1 : combataoe
{
	public override PointyHexPoint[] aoe(combatgridmain  thisgrid, int irange, PointyHexPoint attacker, PointyHexPoint target, bool baseaoerangetype, bool bboosted)
	{
		// Centred on the attacker, not the target; irange, target and both flags are ignored.
		IEnumerable<PointyHexPoint> neighbours = attacker.GetNeighbors();

		PointyHexPoint[] outaoes = neighbours.ToArray<PointyHexPoint>();

		return outaoes;
	}
}
