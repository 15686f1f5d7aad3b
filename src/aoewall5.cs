/*
 * Computes the cells hit by a wall-shaped area attack on a pointy-top hex grid, with the attacker
 * and the target given as hex points. The target must be one of the attacker's six neighbours.
 * Each of the six direction branches offers five cells around the target: its three forward
 * neighbours (straight on, plus the cells 60 degrees either side) and one cell two steps further
 * along each side direction. Each candidate is kept only when thisgrid.checkaoeloe(attacker, cell)
 * returns true. Kept cells are packed in check order and the array is trimmed to fit; the target
 * cell itself is never included, and irange, baseaoerangetype and bboosted are not read.
 */
using Gamelogic.Grids;
using UnityEngine;


public class aoewall5 : combataoe
{



    //this is an AOE class that contains an AOE pattern shaped like a wall with indentations

    public override PointyHexPoint[] aoe(combatgridmain thisgrid, int irange, PointyHexPoint attacker, PointyHexPoint target, bool baseaoerangetype, bool bboosted)
    {
        // Serves both as the next free slot and as the running count of kept cells, so its final
        // value becomes the length of the returned array.
        int igridspot = 0;
        // Twenty slots is more than can be filled: the six direction offsets are distinct, so at
        // most one branch below matches, and each branch adds at most five cells.
        PointyHexPoint[] vfinalarray = new PointyHexPoint[20];

        // Target one step NorthEast: the wall is the target's NorthWest, NorthEast and East
        // neighbours, plus two steps NorthWest and two steps East from the target.
        if (target == attacker + PointyHexPoint.NorthEast)
        {
            // A false check drops the cell without leaving a gap, because igridspot only advances
            // when a cell is stored.
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthWest))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.NorthWest;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthEast))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.NorthEast;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.East))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.East;
                igridspot++;
            }
            // The two-step cells extend the wall outward along the side directions, giving the
            // indented shape; they are checked independently, so one can be kept even if the
            // nearer side cell was dropped.
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthWest + PointyHexPoint.NorthWest))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.NorthWest + PointyHexPoint.NorthWest;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.East + PointyHexPoint.East))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.East + PointyHexPoint.East;
                igridspot++;
            }
        }
        // Target one step East: for example, the candidates are target+NorthEast, target+East,
        // target+SouthEast, target+2 NorthEast and target+2 SouthEast, in that order.
        if (target == attacker + PointyHexPoint.East)
        {
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthEast))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.NorthEast;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.East))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.East;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthEast))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.SouthEast;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthEast + PointyHexPoint.NorthEast))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.NorthEast + PointyHexPoint.NorthEast;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthEast + PointyHexPoint.SouthEast))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.SouthEast + PointyHexPoint.SouthEast;
                igridspot++;
            }
        }
        // Target one step SouthEast: the side directions are East and SouthWest, so those are the
        // ones extended to two steps.
        if (target == attacker + PointyHexPoint.SouthEast)
        {
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.East))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.East;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthEast))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.SouthEast;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthWest))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.SouthWest;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.East + PointyHexPoint.East))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.East + PointyHexPoint.East;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthWest + PointyHexPoint.SouthWest))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.SouthWest + PointyHexPoint.SouthWest;
                igridspot++;
            }
        }
        // Target one step SouthWest: the side directions are West and SouthEast.
        if (target == attacker + PointyHexPoint.SouthWest)
        {
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.West))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.West;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthWest))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.SouthWest;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthEast))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.SouthEast;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.West + PointyHexPoint.West))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.West + PointyHexPoint.West;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthEast + PointyHexPoint.SouthEast))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.SouthEast + PointyHexPoint.SouthEast;
                igridspot++;
            }
        }

        // Target one step West: the side directions are NorthWest and SouthWest.
        if (target == attacker + PointyHexPoint.West)
        {
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthWest))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.NorthWest;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.West))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.West;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthWest))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.SouthWest;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthWest + PointyHexPoint.NorthWest))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.NorthWest + PointyHexPoint.NorthWest;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.SouthWest + PointyHexPoint.SouthWest))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.SouthWest + PointyHexPoint.SouthWest;
                igridspot++;
            }
        }



        // Target one step NorthWest: the side directions are West and NorthEast; here the
        // NorthEast two-step cell is checked before the West one.
        if (target == attacker + PointyHexPoint.NorthWest)
        {
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.West))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.West;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthWest))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.NorthWest;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthEast))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.NorthEast;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.NorthEast + PointyHexPoint.NorthEast))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.NorthEast + PointyHexPoint.NorthEast;
                igridspot++;
            }
            if (thisgrid.checkaoeloe(attacker, target + PointyHexPoint.West + PointyHexPoint.West))
            {
                vfinalarray[igridspot] = target + PointyHexPoint.West + PointyHexPoint.West;
                igridspot++;
            }
        }


        // Trims the array to the kept count. A target that is not adjacent to the attacker,
        // including one equal to the attacker, matches no branch, and the result is then an empty
        // array rather than null.
        System.Array.Resize(ref vfinalarray, igridspot);

        return vfinalarray;


    }



}
