/*
 * Builds a cone-shaped blast from an attacker into the adjacent target hex. The target always
 * comes first. If the target is one of the attacker's six neighbours, the code also adds the two
 * hexes beside the target that are themselves neighbours of the attacker, without checking them.
 * It then adds up to three hexes on the far side of the target, each kept only if checkaoeloe from
 * the attacker allows it. If the target is not adjacent, only the target is returned.
 */
using UnityEngine;
using Gamelogic.Grids;

public class aoecloseblast : combataoe {

	public override PointyHexPoint[] aoe (combatgridmain thisgrid, int irange, PointyHexPoint attacker, PointyHexPoint target, bool baseaoerangetype, bool bboosted) 
	{
			int count = 0;
			// At most six of the twenty slots are ever filled: the target, two flanks and three
			// far-side hexes.
			PointyHexPoint[] aoeresult = new PointyHexPoint[20];
	
			// The target is stored before any direction test, so a target that is not adjacent
			// still yields a one-element result.
			aoeresult [count] = target;
			count = count + 1;
			
			// The six neighbour offsets are distinct, so at most one of these direction branches
			// can match and the counts never add up across branches.
			if(target == attacker + PointyHexPoint.NorthEast)
			{
				// For a NorthEast target, target+West is attacker+NorthWest and target+SouthEast
				// is attacker+East, so both flanks touch both the attacker and the target and are
				// always added.
				aoeresult[count] = target + PointyHexPoint.West;
				count = count + 1;

				aoeresult[count] = target + PointyHexPoint.SouthEast;
				count = count + 1;

				// Far-side hexes are checked from the attacker, not from the target, so something
				// blocking the line from the attacker's hex removes that hex from the blast.
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthWest))
				{ 
					aoeresult[count] = target + PointyHexPoint.NorthWest; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthEast))
				{ 
					aoeresult[count] = target + PointyHexPoint.NorthEast; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.East))
				{ 
					aoeresult[count] = target + PointyHexPoint.East; 
					count = count + 1;
				}
			}
			
			// Each later branch keeps the same pattern, turned one step clockwise: the two flanks
			// are the attacker's neighbours on either side of the target, and the three checked
			// hexes are the target's neighbours facing away from the attacker.
			if(target == attacker + PointyHexPoint.East)
			{
				aoeresult[count] = target + PointyHexPoint.NorthWest;				
				count = count + 1;
				aoeresult[count] = target + PointyHexPoint.SouthWest;
				count = count + 1;

				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthEast))
				{ 
					aoeresult[count] = target + PointyHexPoint.NorthEast; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.East))
				{ 
					aoeresult[count] = target + PointyHexPoint.East; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthEast))
				{ 
					aoeresult[count] = target + PointyHexPoint.SouthEast; 
					count = count + 1;
				}
			}
			
			if(target == attacker + PointyHexPoint.SouthEast)
			{
				aoeresult[count] = target + PointyHexPoint.NorthEast;
				count = count + 1;
				aoeresult[count] = target + PointyHexPoint.West;
				count = count + 1;

				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.East))
				{ 
					aoeresult[count] = target + PointyHexPoint.East; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthEast))
				{ 
					aoeresult[count] = target + PointyHexPoint.SouthEast; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthWest))
				{ 
					aoeresult[count] = target + PointyHexPoint.SouthWest; 
					count = count + 1;
				}
			}
			
			if(target == attacker + PointyHexPoint.SouthWest)
			{
				aoeresult[count] = target + PointyHexPoint.NorthWest;
				count = count + 1;
				aoeresult[count] = target + PointyHexPoint.East;
				count = count + 1;

				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.West))
				{ 
					aoeresult[count] = target + PointyHexPoint.West; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthWest))
				{ 
					aoeresult[count] = target + PointyHexPoint.SouthWest; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthEast))
				{ 
					aoeresult[count] = target + PointyHexPoint.SouthEast; 
					count = count + 1;
				}
			}
			
			if(target == attacker + PointyHexPoint.West)
			{
				aoeresult[count] = target + PointyHexPoint.NorthEast;
				count = count + 1;
				aoeresult[count] = target + PointyHexPoint.SouthEast;
				count = count + 1;

				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthWest))
				{ 
					aoeresult[count] = target + PointyHexPoint.NorthWest; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.West))
				{ 
					aoeresult[count] = target + PointyHexPoint.West; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthWest))
				{ 
					aoeresult[count] = target + PointyHexPoint.SouthWest; 
					count = count + 1;
				}
			}
			
			if(target == attacker + PointyHexPoint.NorthWest)
			{
				aoeresult[count] = target + PointyHexPoint.East;
				count = count + 1;
				aoeresult[count] = target + PointyHexPoint.SouthWest;
				count = count + 1;

				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.West))
				{ 
					aoeresult[count] = target + PointyHexPoint.West; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthWest))
				{ 
					aoeresult[count] = target + PointyHexPoint.NorthWest; 
					count = count + 1;
				}
				if(thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthEast))
				{ 
					aoeresult[count] = target + PointyHexPoint.NorthEast; 
					count = count + 1;
				}
			}
			// Trimming to count gives a length of 1 for a target that is not adjacent, and up to 6
			// for an adjacent one when all three far-side checks pass.
			System.Array.Resize(ref aoeresult,count);
			
			return aoeresult;
	}
	
}
