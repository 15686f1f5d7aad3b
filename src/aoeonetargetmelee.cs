/*
 * Returns a one-element array holding just the target, whatever the grid, attacker, range or
 * flags.
 */
using UnityEngine;
using Gamelogic.Grids;

public class aoeonetargetmelee : combataoe {
	
	public override PointyHexPoint[] aoe (combatgridmain thisgrid, int irange, PointyHexPoint attacker, PointyHexPoint target, bool baseaoerangetype, bool bboosted)
					{
			PointyHexPoint[] aoeresult = new PointyHexPoint[1];
			aoeresult[0] = target;
			return aoeresult;		
	}

}
