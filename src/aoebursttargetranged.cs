/*
 * Builds the area hit by a burst centred on the target hex: the target itself plus every hex
 * within two steps of it that passes the grid's checkaoeloe test measured from the target. The six
 * neighbours and twelve second-ring hexes are visited clockwise, starting at NorthEast. Each
 * direction is followed by the hex two steps along it, then the hex between that and the next
 * direction. The result depends only on the target and that grid check, not on the attacker, range
 * or flags.
 */
using UnityEngine;
using Gamelogic.Grids;
using System;

public class aoebursttargetranged : combataoe
{
		public override PointyHexPoint[] aoe (combatgridmain thisgrid, int irange, PointyHexPoint attacker, PointyHexPoint target, bool baseaoerangetype, bool bboosted)
		{
				int count = 0;
				// Twenty slots are enough because at most nineteen are filled: the target, six
				// neighbours and twelve second-ring hexes, so count never runs past the array.
				PointyHexPoint[] aoeresult = new PointyHexPoint[20];
		
				// The target goes in without a check, so the result always holds at least one hex
				// even if every later check fails.
				aoeresult [count] = target;
				count = count + 1;
								
				// Every check uses the target as its origin, so whether a hex is hit depends on
				// the path from the impact point, not on where the attacker stands.
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.NorthEast)) {
						aoeresult [count] = target + PointyHexPoint.NorthEast;
						count = count + 1;
				}
				
				// A second-ring hex is reached by adding two direction steps; two equal steps give
				// the corner hex straight along that direction.
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.NorthEast + PointyHexPoint.NorthEast)) {
						aoeresult [count] = target + PointyHexPoint.NorthEast + PointyHexPoint.NorthEast;
						count = count + 1;
				}
				
				// Adding two adjacent directions, here NorthEast then East, gives the second-ring
				// hex that lies between two corner hexes.
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.NorthEast + PointyHexPoint.East)) {
						aoeresult [count] = target + PointyHexPoint.NorthEast + PointyHexPoint.East;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.East)) {
						aoeresult [count] = target + PointyHexPoint.East;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.East + PointyHexPoint.East)) {
						aoeresult [count] = target + PointyHexPoint.East + PointyHexPoint.East;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.East + PointyHexPoint.SouthEast)) {
						aoeresult [count] = target + PointyHexPoint.East + PointyHexPoint.SouthEast;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.SouthEast)) {
						aoeresult [count] = target + PointyHexPoint.SouthEast;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.SouthEast + PointyHexPoint.SouthEast)) {
						aoeresult [count] = target + PointyHexPoint.SouthEast + PointyHexPoint.SouthEast;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.SouthEast + PointyHexPoint.SouthWest)) {
						aoeresult [count] = target + PointyHexPoint.SouthEast + PointyHexPoint.SouthWest;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.SouthWest)) {
						aoeresult [count] = target + PointyHexPoint.SouthWest;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.SouthWest + PointyHexPoint.SouthWest)) {
						aoeresult [count] = target + PointyHexPoint.SouthWest + PointyHexPoint.SouthWest;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.SouthWest + PointyHexPoint.West)) {
						aoeresult [count] = target + PointyHexPoint.SouthWest + PointyHexPoint.West;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.West)) {
						aoeresult [count] = target + PointyHexPoint.West;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.West + PointyHexPoint.West)) {
						aoeresult [count] = target + PointyHexPoint.West + PointyHexPoint.West;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.West + PointyHexPoint.NorthWest)) {
						aoeresult [count] = target + PointyHexPoint.West + PointyHexPoint.NorthWest;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.NorthWest)) {
						aoeresult [count] = target + PointyHexPoint.NorthWest;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.NorthWest + PointyHexPoint.NorthWest)) {
						aoeresult [count] = target + PointyHexPoint.NorthWest + PointyHexPoint.NorthWest;
						count = count + 1;
				}
				
				if (thisgrid.checkaoeloe (target, target + PointyHexPoint.NorthWest + PointyHexPoint.NorthEast)) {
						aoeresult [count] = target + PointyHexPoint.NorthWest + PointyHexPoint.NorthEast;
						count = count + 1;
				}
				// Trimming to count drops the unused slots, so with ten passing checks the
				// returned array has exactly eleven entries.
				Array.Resize (ref aoeresult, count);
				return aoeresult;
		}
	
}
