using UnityEngine;

public class combatmove : combatpower
{
    public bool BonusMove;
    //how far away it can move
    public int ispeed;
    //minimum jump range
    public int iskiprange;
    //what tiles can be an end point
    public Gridtypes[] accessablegrids = new Gridtypes[5];
    //look at gridtype array.  animationbytypearray follows gridtype array with animation for this gridtype
    public int[] AnimByGridType = new int[1];
    public Movetypes[] MoveTypesByGrid = new Movetypes[1];
    //tiles that lead to a reaction
	public Gridtypes[] reactiongrids = new Gridtypes[0];
    //clauses that may follow this
	public combatclause[] clauselist = new combatclause[0];
    public FightingStyles[] attackstyles = new FightingStyles[0];
    public movesfx[] MoveSfxByStyle = new movesfx[0];

    /// <summary>
    /// MoveSfxByStyle runs parallel to attackstyles. An unmatched style falls back to entry 0, so
    /// at least one entry is required.
    /// </summary>
    public movesfx findsfxbystyle(FightingStyles attackerstyle)
    {
        for (int i = 0; i <attackstyles.Length; i++)
        {
            if (attackerstyle == attackstyles[i])
            {
                return MoveSfxByStyle[i];
            }
        }
        return MoveSfxByStyle[0];
    }


}
