using UnityEngine;
using Gamelogic.Grids;

public class aoemeleesweep : combataoe
{
	public override PointyHexPoint[] aoe (combatgridmain thisgrid, int irange, PointyHexPoint attacker, PointyHexPoint target, bool baseaoerangetype, bool bboosted)
	{
		// The result is the target and the two attacker neighbours beside it, none of them
		// checked on the grid.
		PointyHexPoint[] aoeresult = new PointyHexPoint[3];
		
		// When the range type differs from branged, the target is replaced by the fakemelee result
		// before the shape is built.
		if (baseaoerangetype != branged) 
		{
			target = fakemelee (attacker, target);
		}
		
		aoeresult [0] = target;
	
		// If the target is not adjacent, no branch runs and the target stands alone.
		if (target == attacker + PointyHexPoint.NorthEast)
		{
			aoeresult [1] = target + PointyHexPoint.West;
			aoeresult [2] = target + PointyHexPoint.SouthEast;
		}
		
		if (target == attacker + PointyHexPoint.East)
		{
			aoeresult [1] = target + PointyHexPoint.NorthWest;
			aoeresult [2] = target + PointyHexPoint.SouthWest;
		}
		
		if (target == attacker + PointyHexPoint.SouthEast)
		{
			aoeresult [1] = target + PointyHexPoint.NorthEast;
			aoeresult [2] = target + PointyHexPoint.West;
		}
		
		if (target == attacker + PointyHexPoint.SouthWest)
		{
			aoeresult [1] = target + PointyHexPoint.NorthWest;
			aoeresult [2] = target + PointyHexPoint.East;
		}
		
		if (target == attacker + PointyHexPoint.West)
		{
			aoeresult [1] = target + PointyHexPoint.NorthEast;
			aoeresult [2] = target + PointyHexPoint.SouthEast;
		}
		
		if (target == attacker + PointyHexPoint.NorthWest)
		{
			aoeresult [1] = target + PointyHexPoint.East;
			aoeresult [2] = target + PointyHexPoint.SouthWest;
		}
		if (target.DistanceFrom(attacker) != 1) System.Array.Resize(ref aoeresult, 1);
	
		return aoeresult;	
	}
}
