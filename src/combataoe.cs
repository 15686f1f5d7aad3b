/*
 * Provides hex-grid attack helpers. aoe is an overridable hook; fakemelee picks the attacker's
 * neighbour nearest a distant target; checkaltitude compares two cells' heights.
 */
using System.Linq;
using Gamelogic.Grids;
using UnityEngine;

public class combataoe : GridBehaviour<PointyHexPoint> {

    public bool branged;

    /// <summary>
    /// The base version ignores every argument and returns an array with a single unset entry, so
    /// derived classes must override it to produce a real area.
    /// </summary>
    public virtual PointyHexPoint[] aoe(combatgridmain thisgrid, int irange, PointyHexPoint attacker, PointyHexPoint target, bool baseaoerangetype, bool bboosted)
    {
        PointyHexPoint[] testAOE = new PointyHexPoint[1];
        return testAOE;
    }

    public PointyHexPoint fakemelee(PointyHexPoint attacker, PointyHexPoint rangedtargethex)
    {
        var neighbors = attacker.GetNeighbors();
        PointyHexPoint[] neighborhexes = neighbors.ToArray();
        //guilty until proven innocent, the base attack is the furthest away hex
        PointyHexPoint basemeleetargethex = attacker;
        for (int i = 0; i < neighborhexes.Length; i++)
        {
            if (neighborhexes[i].DistanceFrom(rangedtargethex) < basemeleetargethex.DistanceFrom(rangedtargethex))
            {
                basemeleetargethex = neighborhexes[i];
            }
        }
        return basemeleetargethex;
    }
    public bool checkaltitude(Transform tattackhex, Transform ttargethex)
    {
        // Heights are compared as exact floats, so any difference at all returns false.
        if (tattackhex.GetComponent<gridcellscript>().fgridheight != ttargethex.GetComponent<gridcellscript>().fgridheight)
        {
            return false;
        }
        else
        {
            return true;
        }

    }
}
