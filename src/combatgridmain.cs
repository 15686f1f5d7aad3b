/*
 * Runs a pointy-hex combat grid. It reacts to cell hover and click events in the movement and
 * attack phases, previews paths, attack areas and forced-movement results by changing cell types
 * and colours, and hands confirmed moves and attacks to the combat master and the move manager.
 * Each cell's state is its gridcellscript.gridtype, and its colour is refreshed from that type
 * through combatscript.gridcolor, so anything changed on hover has to be recomputed and undone on
 * exit. Path and spread searches go through algomod with access callbacks defined here. Those
 * callbacks read the move, attack and booster currently held on combatscript, so the AI coroutines
 * set combatscript.currentmove or currentattack before each search they run. The AI coroutines
 * gather candidate stop and attack cells over several frames and pass them to managecombatAI.
 */
using Gamelogic.Grids;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class combatgridmain : GridBehaviour<PointyHexPoint>
{
    private int imovetypeslength;
    public combatmaster combatscript;
    public managecombatmoves combatmovescript;
    public managecombatAI combataiscript;
    public fowcallbacksmod losscript;
    private bool baccessingspecial;
    private Movetypes[] movetypespath = new Movetypes[50];
    /// <summary>
    /// Thirteen colour slots read by gridcolor. Slot 0 is the fallback for any type without its own
    /// slot, and AllyOccupied, Actor and ActorThreatened share slot 6.
    /// </summary>
    public UnityEngine.Color[] gridcolors = new UnityEngine.Color[13];
    public Gridtypes[] nostackgrids = new Gridtypes[5];

    /// <summary>
    /// Looks up the combat master and fog objects by name. If either object is not found, the
    /// matching references keep whatever the inspector assigned.
    /// </summary>
    void Awake()
    {
        GameObject masterObj = GameObject.Find("C1 Combat Master");
        if (masterObj)
        {
            combatscript = masterObj.GetComponent<combatmaster>();
            combatmovescript = masterObj.GetComponent<managecombatmoves>();
            combataiscript = masterObj.GetComponent<managecombatAI>();
        }

        GameObject fogobj = GameObject.Find("FogOfWar");
        if (fogobj)
        {
            losscript = fogobj.GetComponent<fowcallbacksmod>();
        }
    }

    /// <summary>
    /// Called with bisover true when the pointer enters a cell and false when it leaves. Nothing
    /// happens unless combatmaster.bcontrolson is set. In the three movement phases a path preview
    /// is drawn only when the cell is within the mover's allowance, the selected object is the
    /// active mover and the cell is of a walkable type. In ChooseAttack the attack area is
    /// previewed instead.
    /// </summary>
    public void mouseovercell(bool bisover, int icoord1, int icoord2, gridcellscript thiscell)
    {
        if (combatmaster.bcontrolson)
        {
            //movement phase//
            if (combatmaster.cphase == Combatphase.ChooseMovement || combatmaster.cphase == Combatphase.Movementgo
                || combatmaster.cphase == Combatphase.MoveAfterAttack)
            {
                // Passing true makes the distance gate use the move allowance from setmove rather
                // than the attack reach.
                if (checkmouseover(icoord1, icoord2, true))
                {
                    if (walkmaster.oselectedobject == walkmaster.oactivemover)
                    {
                        if (thiscell.gridtype == Gridtypes.Threatenedbutlast
                            || thiscell.gridtype == Gridtypes.Threatened
                            || thiscell.gridtype == Gridtypes.Open
                            || thiscell.gridtype == Gridtypes.Zone
                            || thiscell.gridtype == Gridtypes.Door)
                        {
                            // A hovered Threatened cell is relabelled Threatenedbutlast before the
                            // path is built. When hexpath has to cut a long path, it keeps it only
                            // if the new last cell is Open or Threatenedbutlast, so without this
                            // relabel a threatened destination at the end of a cut path would be
                            // refused.
                            if (thiscell.gridtype == Gridtypes.Threatened && bisover)
                            {
                                thiscell.gridtype = Gridtypes.Threatenedbutlast;
                            }
                            movemouseover(bisover, icoord1, icoord2);
                            // The cell is only restored on exit (bisover false), type and colour. A
                            // hovered cell keeps Threatenedbutlast until the mouse leaves it.
                            if (thiscell.gridtype == Gridtypes.Threatenedbutlast && !bisover)
                            {
                                thiscell.gridtype = Gridtypes.Threatened;
                                Grid[new Gamelogic.Grids.PointyHexPoint(icoord1, icoord2)].Color = combatscript.gridcolor(Gridtypes.Threatened);
                            }
                        }
                    }
                }
            }

            //attack phase//
            if (combatmaster.cphase == Combatphase.ChooseAttack)
            {
                // Passing false makes the distance gate use the attack reach, which is at least 5
                // and otherwise the attack's range.
                if (checkmouseover(icoord1, icoord2, false)
                    && walkmaster.oselectedobject == walkmaster.oactivemover)
                {
                    attackmouseover(bisover, icoord1, icoord2, thiscell);
                }
            }
        }
    }

    /// <summary>
    /// Clicks on the current combatant's own home cell are ignored in every phase. In a movement
    /// phase the master is told that the move is under way, and then the path is built and started.
    /// In ChooseAttack the hover preview is cleared first and the attack is then committed.
    /// </summary>
    public void cellclickedon(int icoord1, int icoord2, gridcellscript thiscell)
    {
        bool bnothomecell = true;
        if (thiscell == combatscript.currentcombatant.GetComponent<charactercombatmovement>().homegrid)
        {
            bnothomecell = false;
        }

        //movement phase cells//        
        if (bnothomecell)
        {
            if (combatmaster.cphase == Combatphase.ChooseMovement || combatmaster.cphase == Combatphase.Movementgo
                || combatmaster.cphase == Combatphase.MoveAfterAttack)
            {
                if (walkmaster.oselectedobject == walkmaster.oactivemover)
                {
                    // movegoing is called before the path is checked, so it runs even when hexpath
                    // later finds no path and movemouseclick does nothing.
                    combatscript.movegoing();
                    // The same temporary relabel as on hover lets a threatened destination pass
                    // the last-cell check in hexpath. The type is put back right after the move is
                    // issued.
                    if (thiscell.gridtype == Gridtypes.Threatened)
                    {
                        thiscell.gridtype = Gridtypes.Threatenedbutlast;
                    }
                    movemouseclick(icoord1, icoord2);
                    if (thiscell.gridtype == Gridtypes.Threatenedbutlast)
                    {
                        thiscell.gridtype = Gridtypes.Threatened;
                    }
                }
            }
        }
        //attack cells//
        if (bnothomecell && combatmaster.cphase == Combatphase.ChooseAttack
            && walkmaster.oselectedobject == walkmaster.oactivemover)
        {
            // Calling the exit branch first restores the colours of the area, zone and
            // forced-movement cells and reverts the forced-movement types, before attackgo takes
            // over.
            attackmouseover(false, icoord1, icoord2, thiscell);
            attackmouseclick(icoord1, icoord2, thiscell);
        }
    }
    
    /// <summary>
    /// Wraps hexFMaoe and turns each returned point into its gridcellscript, in the same order. It
    /// returns null when neither the attack nor the booster has a forced-movement entry at index 0.
    /// The cell-type marking that hexFMaoe performs for bisover happens here as well.
    /// </summary>
    public gridcellscript[] gridFMaoe(int icoord1, int icoord2, gridcellscript thiscell, charactercombatmovement[] targets, bool bisover)
    {
        Gamelogic.Grids.PointyHexPoint[] tempFMhexs = hexFMaoe(icoord1, icoord2,thiscell,targets,bisover);
        if(tempFMhexs == null)
        {
            return null;
        }
        gridcellscript[] tempFMcells = new gridcellscript[tempFMhexs.Length];
        for (int i = 0; i < tempFMcells.Length; i++)
        {
            tempFMcells[i] = Grid[tempFMhexs[i]].GetComponent<gridcellscript>();
        }
        return tempFMcells;
    }

    /// <summary>
    /// Works out forced movement for the given targets. It returns one point per processed target:
    /// the destination when a forced move applies, or the target's own home cell otherwise. The
    /// first pass relabels each pushed target's home cell as an FM ally or foe type on hover, or
    /// back on exit. The second pass walks each push. Because of that order, a push ending on
    /// another pushed target's cell finds it already marked and turns it into an
    /// FMDestinationcurrently type.
    /// </summary>
    public Gamelogic.Grids.PointyHexPoint[] hexFMaoe(int icoord1, int icoord2, gridcellscript thiscell, charactercombatmovement[] targets, bool bisover)
    {
        // Only index 0 of AttackFMByStyle decides whether any forced movement exists, and both the
        // attack's and the booster's entries are consulted.
        if (combatscript.currentattack.AttackFMByStyle[0] == null &&
            combatscript.currentbooster.AttackFMByStyle[0] == null)
        {
            return null;
        }
        combatattack thisattack = combatscript.currentattack;
        int ifinalrange = thisattack.irange;
        charactercombatmovement mcm = combatscript.currentcombatant.GetComponent<charactercombatmovement>();

        Gamelogic.Grids.PointyHexPoint enactorhexpoint = new Gamelogic.Grids.PointyHexPoint(mcm.currentgrid.icoord1, mcm.currentgrid.icoord2);
        Gamelogic.Grids.PointyHexPoint eattackertargethex = new Gamelogic.Grids.PointyHexPoint(icoord1, icoord2);
        // A melee attack aimed beyond its range is redirected to the attacker's neighbour nearest
        // the aimed cell. thiscell is replaced with that neighbour, so pushes from the aim point
        // start there. Example: range 1 and a click 3 cells away gives an adjacent cell at
        // distance 1.
        int irange = eattackertargethex.DistanceFrom(enactorhexpoint);
        if (!thisattack.attackaoe.branged && irange > ifinalrange)
        {
            eattackertargethex = findmeleefromranged(enactorhexpoint, eattackertargethex);
            thiscell = Grid[eattackertargethex].GetComponent<gridcellscript>();
            irange = eattackertargethex.DistanceFrom(enactorhexpoint);
        }
        // ptarget, the first listed target, is passed to every clause check as the main target. It
        // stays null when the list is empty or its first entry is a destroyed object.
        charactercombatsheet ptarget = null;
        if (targets.Length > 0 && targets[0])
        {
            ptarget = targets[0].GetComponent<charactercombatsheet>();
        }

        // Sized for every target. The array is cut to the number of entries actually filled before
        // it is returned.
        Gamelogic.Grids.PointyHexPoint[] ehexcells = new Gamelogic.Grids.PointyHexPoint[targets.Length];
        // -mark group of foes sent in combatmaster script as you go along, so as to not cycle through and mark before going along
        int itargetsadded = 0;

        for (int i = 0; i < targets.Length; i++)
        {
            charactercombatsheet thistarget = targets[i].GetComponent<charactercombatsheet>();

            // The first dead target ends the marking pass, so living targets listed after it keep
            // their home types in this pass.
            if (thistarget.bisdead)
            {
                break;
            }
            // The index-0 style clause is tested for this target, using the attack's clause when
            // it exists and the booster's otherwise. The result is passed to findFMSFXbystyle and
            // picks which forced-movement entry applies.
            bool bhaspushbyattackerORdefender = false;
            if (combatscript.currentattack.AttackFMByStyle[0] != null)//attackclause
            {
                bhaspushbyattackerORdefender = combatscript.currentattack.AttackFMByStyle[0].checkclause(ClauseTypes.ForcedMovement, thistarget, combatscript.currentcombatant, ptarget, combatmaster.cphase);
            }
            else//boosterclause)
            {
                bhaspushbyattackerORdefender = combatscript.currentbooster.AttackFMByStyle[0].checkclause(ClauseTypes.ForcedMovement, thistarget, combatscript.currentcombatant, ptarget, combatmaster.cphase);
            }
            int ifmrange = 0;
            attackforcedmovement thisFM = null;

            // When the attack has a matching entry, that entry gives the push distance, and a
            // matching booster entry adds one. Example: attack range 2 plus a booster entry gives
            // 3. If only the booster matches, its own range is used.
            if (combatscript.currentattack.findFMSFXbystyle(combatscript.currentcombatant.FightingStyle, bhaspushbyattackerORdefender) != null)//attack
            {
                thisFM = combatscript.currentattack.findFMSFXbystyle(combatscript.currentcombatant.FightingStyle, bhaspushbyattackerORdefender);
                ifmrange = thisFM.iFMrange;
                if (combatscript.currentbooster.findFMSFXbystyle(combatscript.currentcombatant.FightingStyle, bhaspushbyattackerORdefender) != null)
                {
                    ifmrange++;
                }
            }
            else if (combatscript.currentbooster.findFMSFXbystyle(combatscript.currentcombatant.FightingStyle, bhaspushbyattackerORdefender) != null)
            {
                thisFM = combatscript.currentbooster.findFMSFXbystyle(combatscript.currentcombatant.FightingStyle, bhaspushbyattackerORdefender);
                ifmrange = thisFM.iFMrange;
            }
            else
            {
                thisFM = null;
            }
            // -search for clause
            if (thisFM != null &&
                thisFM.checkclause(ClauseTypes.ForcedMovement, thistarget, combatscript.currentcombatant, ptarget, combatmaster.cphase))
            {
                gridcellscript grabhomegrid = thistarget.GetComponent<charactercombatmovement>().homegrid;
                // Ally versus foe is decided by comparing the pusher's bispc flag with the bispc
                // flag of whoever stands in the target's home cell.
                if (combatscript.currentcombatant.bispc == grabhomegrid.whosingrid.GetComponent<charactercombatsheet>().bispc)
                {
                    if (bisover)
                    {
                        grabhomegrid.gridtype = Gridtypes.FMallyOccupied;
                    }
                    else
                    {
                        grabhomegrid.gridtype = Gridtypes.AllyOccupied;
                    }
                }
                else
                {
                    if (bisover)
                    {
                        grabhomegrid.gridtype = Gridtypes.FMFoeOccupied;
                    }
                    else
                    {
                        grabhomegrid.gridtype = Gridtypes.FoeOccupied;
                    }
                }
            }
        }
        // Second pass: find and mark each destination. It runs over all targets, including any
        // after a dead one, but for a body that has already left its cell.
        for (int i = 0; i < targets.Length; i++)
        {
            charactercombatsheet thistarget = targets[i].GetComponent<charactercombatsheet>();
            // A target without a home cell is skipped before the counter moves. The returned array
            // is then shorter and no longer lines up index by index with targets.
            if (targets[i].homegrid == null) continue;
            // The clause and distance selection repeats the first pass exactly, so both passes
            // agree on which targets are pushed.
            bool bhaspushbyattackerORdefender = false;
            if (combatscript.currentattack.AttackFMByStyle[0] != null)//attackclause
            {
                bhaspushbyattackerORdefender = combatscript.currentattack.AttackFMByStyle[0].checkclause(ClauseTypes.ForcedMovement, thistarget, combatscript.currentcombatant, ptarget, combatmaster.cphase);
            }
            else//boosterclause)
            {
                bhaspushbyattackerORdefender = combatscript.currentbooster.AttackFMByStyle[0].checkclause(ClauseTypes.ForcedMovement, thistarget, combatscript.currentcombatant, ptarget, combatmaster.cphase);
            }
            int ifmrange = 0;
            attackforcedmovement thisFM = null;

            if (combatscript.currentattack.findFMSFXbystyle(combatscript.currentcombatant.FightingStyle, bhaspushbyattackerORdefender) != null)//attack
            {
                thisFM = combatscript.currentattack.findFMSFXbystyle(combatscript.currentcombatant.FightingStyle, bhaspushbyattackerORdefender);
                ifmrange = thisFM.iFMrange;
                if (combatscript.currentbooster.findFMSFXbystyle(combatscript.currentcombatant.FightingStyle, bhaspushbyattackerORdefender) != null)
                {
                    ifmrange++;
                }
            }
            else if (combatscript.currentbooster.findFMSFXbystyle(combatscript.currentcombatant.FightingStyle, bhaspushbyattackerORdefender) != null)
            {
                thisFM = combatscript.currentbooster.findFMSFXbystyle(combatscript.currentcombatant.FightingStyle, bhaspushbyattackerORdefender);
                ifmrange = thisFM.iFMrange;
            }
            else
            {
                thisFM = null;
            }
            // -search for clause
            if (thisFM != null &&
                thisFM.checkclause(ClauseTypes.ForcedMovement, thistarget, combatscript.currentcombatant, ptarget, combatmaster.cphase))
            {
                // FMdestination finds where the push ends. A target that cannot move at all gets
                // its own home cell back. On hover that cell is already FMFoeOccupied or
                // FMallyOccupied, so it becomes the matching FMDestinationcurrently type.
                gridcellscript destcell = FMdestination(targets[i], thiscell, thisFM, ifmrange, bisover);
                // On hover each plain or FM-occupied type maps to its FMDestination form, and on
                // exit it maps back. None of the produced types matches a later test in the same
                // chain, so a cell changes at most once per call.
                if (bisover)
                {
                    if (destcell.gridtype == Gridtypes.Open)
                    {
                        destcell.gridtype = Gridtypes.FMDestinationOpen;
                    }
                    if (destcell.gridtype == Gridtypes.Threatened)
                    {
                        destcell.gridtype = Gridtypes.FMDestinationThreatened;
                    }
                    if (destcell.gridtype == Gridtypes.FMFoeOccupied)
                    {
                        destcell.gridtype = Gridtypes.FMDestinationcurrentlyfoeoccupied;
                    }
                    if (destcell.gridtype == Gridtypes.FMallyOccupied)
                    {
                        destcell.gridtype = Gridtypes.FMDestinationcurrentlyallyoccupied;
                    }
                }
                if (!bisover)
                {
                    if (destcell.gridtype == Gridtypes.FMDestinationOpen)
                    {
                        destcell.gridtype = Gridtypes.Open;
                    }
                    if (destcell.gridtype == Gridtypes.FMDestinationThreatened)
                    {
                        destcell.gridtype = Gridtypes.Threatened;
                    }
                    if (destcell.gridtype == Gridtypes.FMDestinationcurrentlyfoeoccupied)
                    {
                        destcell.gridtype = Gridtypes.FoeOccupied;
                    }
                    if (destcell.gridtype == Gridtypes.FMDestinationcurrentlyallyoccupied)
                    {
                        destcell.gridtype = Gridtypes.AllyOccupied;
                    }
                }
                // The destination point is recorded whether or not its type matched one of the
                // mappings above.
                ehexcells[itargetsadded] = new Gamelogic.Grids.PointyHexPoint(destcell.icoord1, destcell.icoord2);
            }
            else
            {
                ehexcells[itargetsadded] = new Gamelogic.Grids.PointyHexPoint(targets[i].homegrid.icoord1, targets[i].homegrid.icoord2);
            }
            itargetsadded++;
        }
        // itargetsadded reaches targets.Length here unless a body had left its cell.
        System.Array.Resize(ref ehexcells, itargetsadded);
        return ehexcells;
    }

    /// <summary>
    /// The push origin is the attacker's home cell when the entry pushes from the attacker, or when
    /// the aim cell is the target's own cell. Otherwise the origin is the aim cell, so an area push
    /// radiates from its centre. The heading is the origin's neighbour step that lies nearest the
    /// target, and FMpath slides the target that way.
    /// </summary>
    public gridcellscript FMdestination(charactercombatmovement target, gridcellscript attacktargetcell, attackforcedmovement thisfm, int ifinalrange, bool bisover)
    {
        gridcellscript mcell = combatscript.currentcombatant.GetComponent<charactercombatmovement>().homegrid;
        combatattack thisattack = combatscript.currentattack;

        Gamelogic.Grids.PointyHexPoint enactorhexpoint;
        if (thisfm.bpushfromattacker || attacktargetcell == target.homegrid)
        {
            enactorhexpoint = new Gamelogic.Grids.PointyHexPoint(mcell.icoord1, mcell.icoord2);
        }
        else
        {
            enactorhexpoint = new Gamelogic.Grids.PointyHexPoint(attacktargetcell.icoord1, attacktargetcell.icoord2);
        }
        Gamelogic.Grids.PointyHexPoint etargethexpoint = new Gamelogic.Grids.PointyHexPoint(target.homegrid.icoord1, target.homegrid.icoord2);

        // -calculate the neighbor of the pusher which is closest to the target, the push heads in that direction
        IEnumerable<Gamelogic.Grids.PointyHexPoint> neighbors = enactorhexpoint.GetNeighbors();
        Gamelogic.Grids.PointyHexPoint[] neighborsarray = neighbors.ToArray();
        Gamelogic.Grids.PointyHexPoint nexthextotarget = enactorhexpoint;
        int idistance = 999;
        // The loop assumes six neighbours. Only a strictly smaller distance replaces the current
        // pick, so on a tie the first neighbour in GetNeighbors order wins. Example: a target two
        // cells due east of the origin makes the East neighbour nearest, so the push heads East.
        for (var i = 0; i < 6; i++)
        {
            int ichecking = neighborsarray[i].DistanceFrom(etargethexpoint);
            if (ichecking < idistance)
            {
                idistance = ichecking;
                nexthextotarget = neighborsarray[i];
            }
        }
        gridcellscript destinationcell = null;
        // Each branch maps one neighbour offset to the same heading for FMpath. If no branch
        // matches, the method returns null.
        if (nexthextotarget == enactorhexpoint + Gamelogic.Grids.PointyHexPoint.NorthEast)
        {
            destinationcell = FMpath(etargethexpoint, Gamelogic.Grids.PointyHexPoint.NorthEast, ForcedMoveTypes.Push, ifinalrange, bisover);
        }
        if (nexthextotarget == enactorhexpoint + Gamelogic.Grids.PointyHexPoint.East)
        {
            destinationcell = FMpath(etargethexpoint, Gamelogic.Grids.PointyHexPoint.East, ForcedMoveTypes.Push, ifinalrange, bisover);
        }
        if (nexthextotarget == enactorhexpoint + Gamelogic.Grids.PointyHexPoint.SouthEast)
        {
            destinationcell = FMpath(etargethexpoint, Gamelogic.Grids.PointyHexPoint.SouthEast, ForcedMoveTypes.Push, ifinalrange, bisover);
        }
        if (nexthextotarget == enactorhexpoint + Gamelogic.Grids.PointyHexPoint.SouthWest)
        {
            destinationcell = FMpath(etargethexpoint, Gamelogic.Grids.PointyHexPoint.SouthWest, ForcedMoveTypes.Push, ifinalrange, bisover);
        }
        if (nexthextotarget == enactorhexpoint + Gamelogic.Grids.PointyHexPoint.West)
        {
            destinationcell = FMpath(etargethexpoint, Gamelogic.Grids.PointyHexPoint.West, ForcedMoveTypes.Push, ifinalrange, bisover);
        }
        if (nexthextotarget == enactorhexpoint + Gamelogic.Grids.PointyHexPoint.NorthWest)
        {
            destinationcell = FMpath(etargethexpoint, Gamelogic.Grids.PointyHexPoint.NorthWest, ForcedMoveTypes.Push, ifinalrange, bisover);
        }
        return destinationcell;
    }

    //a light version of the movement, one where the grids cant be higher up or contain an obstacle
    public gridcellscript FMpath(Gamelogic.Grids.PointyHexPoint targetstart, Gamelogic.Grids.PointyHexPoint heading, ForcedMoveTypes FMtype, int ifinalrange, bool bisover)
    {
        int i = 0;
        combatattack thisattack = combatscript.currentattack;
        Gamelogic.Grids.PointyHexPoint hexpathoption = targetstart;

        for (; i < ifinalrange; i++)
        {
            Gamelogic.Grids.PointyHexPoint nexthex = hexpathoption + heading;
            // A point outside the grid has no cell, and that ends the slide at the edge.
            if (!Grid[nexthex])
            {
                break;
            }
            gridcellscript tocell = Grid[nexthex].GetComponent<gridcellscript>();
            gridcellscript fromcell = Grid[hexpathoption].GetComponent<gridcellscript>();
            if (tocell.icoord1 == 0 && tocell.icoord2 == 1)
            {
                UnityEngine.MonoBehaviour.print(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>TESTING THE RIGHT CELLLLLLL, TYPE:" + tocell.gridtype);
            }
            // The step is measured as the from height minus the to height, so going downhill gives
            // a positive value. altitudecheck turns that step and the destination type into a type
            // that must also appear in the forced-move access list.
            float fheightstep = fromcell.fgridheight - tocell.fgridheight;
            Gridtypes ichosengridvalue = combatmovescript.altitudecheck(fheightstep, tocell.gridtype);

            if (checkaccess(tocell.gridtype, AccessCheckTypes.ForcedMove) &&
                checkaccess(ichosengridvalue, AccessCheckTypes.ForcedMove))
            {
                hexpathoption = nexthex;
            }
            else
            {
                // On exit, cells still carrying an FMDestination type from the hover pass are let
                // through. This lets the exit walk reach the same cell as the hover walk so that
                // cell can be restored, even when the FM types are not in the forced-move list.
                if (!bisover && (tocell.gridtype == Gridtypes.FMDestinationOpen
                                || tocell.gridtype == Gridtypes.FMDestinationThreatened
                                || tocell.gridtype == Gridtypes.FMDestinationcurrentlyfoeoccupied
                                || tocell.gridtype == Gridtypes.FMDestinationcurrentlyallyoccupied))
                {
                    hexpathoption = nexthex;
                    continue;
                }
                else
                {
                    break;
                }
            }
        }
        return Grid[hexpathoption].GetComponent<gridcellscript>();
    }

    /// <summary>
    /// Returns the cells that an attack aimed at the given cell would cover from the current
    /// combatant's cell. It returns null when the possibly redirected aim point is out of range,
    /// the originally clicked cell is Impassable, the fog line-of-sight check fails, or a melee
    /// attack fails the height check. With bzoneaoe false the attack's own area is used; otherwise
    /// a zone area is chosen.
    /// </summary>
    public Gamelogic.Grids.PointyHexPoint[] hexaoe(int icoord1, int icoord2, gridcellscript thiscell, bool bzoneaoe)
    {
        combatattack thisattack = combatscript.currentattack;
        int ifinalrange = thisattack.irange;
        charactercombatmovement mcm = combatscript.currentcombatant.GetComponent<charactercombatmovement>();

        Gamelogic.Grids.PointyHexPoint enactorhexpoint = new Gamelogic.Grids.PointyHexPoint(mcm.currentgrid.icoord1, mcm.currentgrid.icoord2);
        Gamelogic.Grids.PointyHexPoint eattackertargethex = new Gamelogic.Grids.PointyHexPoint(icoord1, icoord2);
        int irange = eattackertargethex.DistanceFrom(enactorhexpoint);
        // Melee redirection works as in hexFMaoe, but here the clicked cell stays the one tested
        // for Impassable.
        if (!thisattack.attackaoe.branged && irange > ifinalrange)
        {
            eattackertargethex = findmeleefromranged(enactorhexpoint, eattackertargethex);
            irange = eattackertargethex.DistanceFrom(enactorhexpoint);
        }
        Transform atk = Grid[enactorhexpoint].transform;
        Transform thecellxform = Grid[eattackertargethex].transform;
        if (irange <= ifinalrange && thiscell.gridtype != Gridtypes.Impassable &&
            losscript.checkvisfromtransforms(atk, thecellxform, true)
            && meleeheightcheck(thisattack, Grid[eattackertargethex].GetComponent<gridcellscript>(), mcm.currentgrid)
            )
        {
            Gamelogic.Grids.PointyHexPoint[] ehexcells;
            if (!bzoneaoe)//attack aoe
            {
                // The booster's bboostaoe flag is passed on as the last aoe argument.
                if (!combatscript.currentbooster.bboostaoe)
                {
                    ehexcells = thisattack.attackaoe.aoe(this, ifinalrange, enactorhexpoint, eattackertargethex, thisattack.attackaoe.branged, false);
                }
                else
                {
                    ehexcells = thisattack.attackaoe.aoe(this, ifinalrange, enactorhexpoint, eattackertargethex, thisattack.attackaoe.branged, true);
                }
            }
            else if (combatscript.currentattack.attackzone != null && combatscript.currentattack.attackzone.optionalzoneaoe != null && combatscript.currentbooster.attackzone == null)
            {
                ehexcells = thisattack.attackzone.optionalzoneaoe.aoe(this, ifinalrange, enactorhexpoint, eattackertargethex, thisattack.attackaoe.branged, false);
            }
            else if ((combatscript.currentattack.attackzone == null || combatscript.currentattack.attackzone.optionalzoneaoe == null) &&
                     combatscript.currentbooster.attackzone != null)
            {
                ehexcells = combatscript.currentbooster.attackzone.optionalzoneaoe.aoe(this, ifinalrange, enactorhexpoint, eattackertargethex, thisattack.attackaoe.branged, false);
            }
            else
            {
                ehexcells = thisattack.attackzone.optionalzoneaoe.aoe(this, ifinalrange, enactorhexpoint, eattackertargethex, thisattack.attackaoe.branged, true);
            }
            return ehexcells;// grabs an array of the cellcoords it found in its attackaoe range
        }
        return null;
    }

    /// <summary>
    /// Returns the attacker's neighbour nearest rangedtargethex, or the attacker's own point if no
    /// neighbour is strictly nearer. Example: with a target four cells west, the west neighbour at
    /// distance 3 wins.
    /// </summary>
    public Gamelogic.Grids.PointyHexPoint findmeleefromranged(Gamelogic.Grids.PointyHexPoint attacker, Gamelogic.Grids.PointyHexPoint rangedtargethex)
    {
        IEnumerable<Gamelogic.Grids.PointyHexPoint> neighbors = attacker.GetNeighbors();
        Gamelogic.Grids.PointyHexPoint[] neighborsarray = neighbors.ToArray();
        // -for a ranged yet melee powerhex, instead of highlighting outwards from the attacker, start highlighting inwards from the target(so it cant get past the first tile)
        Gamelogic.Grids.PointyHexPoint nearestmelee = attacker;
        for (var i = 0; i < 6; i++)
        {
            if (neighborsarray[i].DistanceFrom(rangedtargethex) < nearestmelee.DistanceFrom(rangedtargethex))
            {
                nearestmelee = neighborsarray[i];
            }
        }
        return nearestmelee;
    }

    /// <summary>
    /// Resets each living combatant's home cell to Open and applies Open to its neighbours whose
    /// height differs by less than 1.0. gridstate leaves cells outside its changeable list
    /// untouched, so terrain such as Fence or Door keeps its type.
    /// </summary>
    public void clearhexthreat()
    {
        UnityEngine.MonoBehaviour.print("CLEARHEXTHREAT FIRING");
        for (int i = 0; i < combatscript.initiativeorder.Length; i++)
        {
            if (!combatscript.initiativeorder[i].bisdead)
            {
                gridcellscript thegrid = combatscript.initiativeorder[i].gameObject.GetComponent<charactercombatmovement>().homegrid;
                Gamelogic.Grids.PointyHexPoint thepoint = new Gamelogic.Grids.PointyHexPoint(thegrid.icoord1, thegrid.icoord2);
                gridstate(Gridtypes.Open, thepoint);
                changegridhalo(Gridtypes.Open, thepoint);
            }
        }
    }

    /// <summary>
    /// Through gridstate, a Threatened cell becomes ActorThreatened rather than plain Actor.
    /// </summary>
    public void occupygrid(int icoord1, int icoord2, gridcellscript thiscell)
    {
        Gamelogic.Grids.PointyHexPoint thepoint = new Gamelogic.Grids.PointyHexPoint(icoord1, icoord2);
        gridstate(Gridtypes.Actor, thepoint);
    }

    public void clearhomegrid(int icoord1, int icoord2, gridcellscript thiscell)
    {
        Gamelogic.Grids.PointyHexPoint thepoint = new Gamelogic.Grids.PointyHexPoint(icoord1, icoord2);
        gridstate(Gridtypes.Open, thepoint);
    }

    /// <summary>
    /// Relabels every living combatant's home cell relative to the active mover. Foes become
    /// FoeOccupied, and a threatening foe also puts a Threatened halo on its same-level neighbours.
    /// The mover's cell becomes Actor and other allies' cells become AllyOccupied. gridstate's
    /// merge rules make the result independent of initiative order: a halo never overwrites an
    /// occupied cell, and an occupant written after a halo replaces it, except that an Actor merges
    /// into ActorThreatened.
    /// </summary>
    public void sethexthreat()
    {
        for (int i = 0; i < combatscript.initiativeorder.Length; i++)
        {
            if (!combatscript.initiativeorder[i].bisdead)
            {
                gridcellscript thegrid = combatscript.initiativeorder[i].gameObject.GetComponent<charactercombatmovement>().homegrid;
                Gamelogic.Grids.PointyHexPoint thepoint = new Gamelogic.Grids.PointyHexPoint(thegrid.icoord1, thegrid.icoord2);
                // -check which combatant is which, if its the player, call it an ally facing
                if (walkmaster.oactivemover.GetComponent<charactercombatsheet>().bispc != combatscript.initiativeorder[i].bispc)
                {
                    gridstate(Gridtypes.FoeOccupied, thepoint);
                    if (combatscript.initiativeorder[i].bisthreatening)
                    {
                        changegridhalo(Gridtypes.Threatened, thepoint);
                    }
                }
                else
                {
                    if (walkmaster.oactivemover == combatscript.initiativeorder[i].gameObject)
                    {
                        gridstate(Gridtypes.Actor, thepoint);
                    }
                    else
                    {
                        gridstate(Gridtypes.AllyOccupied, thepoint);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies newtype to each neighbour whose height differs from the origin by less than 1.0, and
    /// leaves the origin cell itself alone. Example: with the origin at 2.0, a neighbour at 2.5
    /// changes but one at 3.0 does not.
    /// </summary>
    public void changegridhalo(Gridtypes newtype, Gamelogic.Grids.PointyHexPoint originpoint)
    {
        IEnumerable<Gamelogic.Grids.PointyHexPoint> neighbors = originpoint.GetNeighbors();
        Gamelogic.Grids.PointyHexPoint[] neighborsarray = neighbors.ToArray();
        gridcellscript origincell = Grid[originpoint].GetComponent<gridcellscript>();
        for (int i = 0; i < neighborsarray.Length; i++)
        {
            if (neighborsarray != null && Grid[neighborsarray[i]] != null)
            {
                gridcellscript thiscell = Grid[neighborsarray[i]].GetComponent<gridcellscript>();
                float fheightgap = Math.Abs(thiscell.fgridheight - origincell.fgridheight);
                if (fheightgap < 1.0f)
                {
                    gridstate(newtype, neighborsarray[i]);
                }
            }

        }
    }

    /// <summary>
    /// Actor and Threatened merge into ActorThreatened in either order, so a threatened actor keeps
    /// both meanings. Threatened or Threatenedbutlast never replaces AllyOccupied, FoeOccupied or
    /// ActorThreatened.
    /// Every other listed type is overwritten, and the cell colour always follows its new type.
    /// </summary>
    public void gridstate(Gridtypes newtype, Gamelogic.Grids.PointyHexPoint point)
    {
        if (!(Grid[point] == null))
        {
            gridcellscript thiscell = Grid[point].GetComponent<gridcellscript>();
            // Types outside whatgridscanchange's list, such as Fence, Chasm, Door or Zone, are
            // never altered here.
            if (whatgridscanchange(thiscell.gridtype))
            {
                if ((thiscell.gridtype == Gridtypes.Actor && newtype == Gridtypes.Threatened)
                    || (thiscell.gridtype == Gridtypes.Threatened && newtype == Gridtypes.Actor))
                {
                    thiscell.gridtype = Gridtypes.ActorThreatened;
                    Grid[point].Color = combatscript.gridcolor(Gridtypes.ActorThreatened);
                }
                else if ((newtype != Gridtypes.Threatened && newtype != Gridtypes.Threatenedbutlast)
                         || (thiscell.gridtype != Gridtypes.AllyOccupied && thiscell.gridtype != Gridtypes.FoeOccupied && thiscell.gridtype != Gridtypes.ActorThreatened))
                {
                    thiscell.gridtype = newtype;
                    Grid[point].Color = combatscript.gridcolor(newtype);
                }
            }
        }
    }

    /// <summary>
    /// Returns true only for the occupied, open, threatened and forced-movement types. gridstate
    /// consults it before any change.
    /// </summary>
    public bool whatgridscanchange(Gridtypes checktype)
    {
        //barrier to keep move/occupied grids from accidentally changing unless its a repeat(threatened and threatened)
        if (checktype == Gridtypes.Actor || checktype == Gridtypes.ActorThreatened 
                 || checktype == Gridtypes.AllyOccupied || checktype == Gridtypes.FoeOccupied 
                 || checktype == Gridtypes.Open || checktype == Gridtypes.Threatened 
                 || checktype == Gridtypes.Threatenedbutlast || checktype == Gridtypes.FMallyOccupied 
                 || checktype == Gridtypes.FMFoeOccupied || checktype == Gridtypes.FMDestinationOpen 
                 || checktype == Gridtypes.FMDestinationThreatened || checktype == Gridtypes.FMDestinationcurrentlyallyoccupied 
                 || checktype == Gridtypes.FMDestinationcurrentlyfoeoccupied)
        {
            return true;
        }
        return false;        
    }

    /// <summary>
    /// On hover the area is painted blue and its occupants are collected. The zone is painted cyan,
    /// and when there are occupants the forced-movement results are painted magenta. Later colours
    /// win where cells overlap. The master is then asked for an attack preview. On exit the same
    /// cells are recomputed, recoloured from their types and their FM types reverted, so the
    /// current attack, booster and combatant must stay the same between hover and exit.
    /// </summary>
    public void attackmouseover(bool bisover, int icoord1, int icoord2, gridcellscript thiscell)
    {
        Gamelogic.Grids.PointyHexPoint[] ehexcells = hexaoe(icoord1, icoord2, thiscell, false);
        if (ehexcells != null)
        {
            if (bisover)
            {
                // Sized for every area cell. Only cells with an occupant fill it, and the array is
                // trimmed to that count before use.
                charactercombatmovement[] temptargets = new charactercombatmovement[ehexcells.Length];
                int itargetsadded = 0;
                for (int i = 0; i < ehexcells.Length; i++)
                {
                    Grid[ehexcells[i]].Color = Color.blue;
                    gridcellscript thegridcell = Grid[ehexcells[i]].GetComponent<gridcellscript>();
                    if (thegridcell.whosingrid != null)
                    {
                        temptargets[itargetsadded] = thegridcell.whosingrid;
                        itargetsadded++;
                    }
                }
                if ((combatscript.currentattack.attackzone != null && combatscript.currentattack.attackzone.optionalzoneaoe != null)
                    || (combatscript.currentattack.attackzone == null && combatscript.currentbooster.attackzone!= null 
                        && combatscript.currentbooster.attackzone.optionalzoneaoe != null))
                {
                    Gamelogic.Grids.PointyHexPoint[] ezonecells = hexaoe(icoord1, icoord2, thiscell, true);
                    for (int i = 0; i < ezonecells.Length; i++)
                    {
                        Grid[ezonecells[i]].Color = Color.cyan;
                    }
                }

                // Forced movement and previews run only when the area holds at least one occupant.
                // Any occupant counts, allies and the attacker included.
                if (itargetsadded > 0)
                {
                    Array.Resize(ref temptargets, itargetsadded);

                    if (combatscript.currentattack.AttackFMByStyle[0] != null || combatscript.currentbooster.AttackFMByStyle[0] != null)
                    {
                        // hexFMaoe also relabels cells here as a side effect. The returned points
                        // are destinations or unmoved home cells.
                        Gamelogic.Grids.PointyHexPoint[] tempFMhexs = hexFMaoe(icoord1, icoord2, thiscell, temptargets, bisover);

                        for (int i = 0; tempFMhexs != null && i < tempFMhexs.Length; i++)
                        {
                            Grid[tempFMhexs[i]].Color = Color.magenta;
                        }
                    }
                    combatscript.previewattack(temptargets);
                }
            }
            else
            {
                charactercombatmovement[] temptargets = new charactercombatmovement[ehexcells.Length];

                int itargetsadded = 0;
                for (int i = 0; i < ehexcells.Length; i++)
				{
                    Gridtypes thisgridtype = Grid[ehexcells[i]].GetComponent<gridcellscript>().gridtype;
					Grid[ehexcells[i]].Color = combatscript.gridcolor(thisgridtype);
                    if (Grid[ehexcells[i]].GetComponent<gridcellscript>().whosingrid != null)
                    {
                        temptargets[itargetsadded] = Grid[ehexcells[i]].GetComponent<gridcellscript>().whosingrid;
                        itargetsadded++;
                    }
                }
                if ((combatscript.currentattack.attackzone != null && combatscript.currentattack.attackzone.optionalzoneaoe != null)
                    || (combatscript.currentattack.attackzone == null && combatscript.currentbooster.attackzone!= null 
                        && combatscript.currentbooster.attackzone.optionalzoneaoe != null))
                {
                    Gamelogic.Grids.PointyHexPoint[] ezonecells = hexaoe(icoord1, icoord2, thiscell, true);
                    for (int i = 0; i < ezonecells.Length; i++)
                    {
                        Gridtypes thisgridtype = Grid[ezonecells[i]].GetComponent<gridcellscript>().gridtype;
                        Grid[ezonecells[i]].Color = combatscript.gridcolor(thisgridtype);
                    }
                }
                if (itargetsadded > 0)
                {
                    Array.Resize(ref temptargets, itargetsadded);

                    // The exit branch calls hexFMaoe without checking for forced-movement entries
                    // itself. hexFMaoe returns null in that case, and the loop guard handles that.
                    Gamelogic.Grids.PointyHexPoint[] tempFMhexs = hexFMaoe(icoord1, icoord2, thiscell, temptargets, bisover);

                    for (int i = 0; tempFMhexs != null && i < tempFMhexs.Length; i++)
                    {
                        Gridtypes thisgridtype = Grid[tempFMhexs[i]].GetComponent<gridcellscript>().gridtype;
                        Grid[tempFMhexs[i]].Color = combatscript.gridcolor(thisgridtype);
                    }
                    // Previews are cleared for every target and also for the attacking combatant.
                    combatscript.clearattackpreviews(temptargets);
                    charactercombatmovement thecombatant = combatscript.currentcombatant.GetComponent<charactercombatmovement>();
                    combatscript.clearattackpreview(thecombatant);
                }
            }
        }
    }

    /// <summary>
    /// Collects the occupants of the attack area and the cells it affects, then passes both to
    /// attackgo with the clicked cell's transform as the arrow end. When a zone area exists, the
    /// affected-cell list is replaced by the zone's cells, while targets still come from the attack
    /// area. An area with no occupants still launches the attack, with an empty target array.
    /// </summary>
    public void attackmouseclick(int icoord1, int icoord2, gridcellscript thiscell)
    {
        Gamelogic.Grids.PointyHexPoint[] ehexcells = hexaoe(icoord1, icoord2, thiscell, false);
        if (ehexcells != null)
        {
            charactercombatmovement[] temptargets = new charactercombatmovement[ehexcells.Length];
            gridcellscript[] tempAoEcell = new gridcellscript[ehexcells.Length];
            int itargetsadded = 0;
            for (int i = 0; i < ehexcells.Length; i++)
            {
                tempAoEcell[i] = Grid[ehexcells[i]].GetComponent<gridcellscript>();
                if (Grid[ehexcells[i]].GetComponent<gridcellscript>().whosingrid != null)
                {
                    temptargets[itargetsadded] = Grid[ehexcells[i]].GetComponent<gridcellscript>().whosingrid;
                    itargetsadded++;
                }
            }
            if ((combatscript.currentattack.attackzone != null && combatscript.currentattack.attackzone.optionalzoneaoe != null)
                    || (combatscript.currentattack.attackzone == null && combatscript.currentbooster.attackzone!= null 
                        && combatscript.currentbooster.attackzone.optionalzoneaoe != null))
            {
                Gamelogic.Grids.PointyHexPoint[] ezonecells = hexaoe(icoord1, icoord2, thiscell, true);
                tempAoEcell = new gridcellscript[ezonecells.Length];
                for (int i = 0; i < ezonecells.Length; i++)
                {
                    tempAoEcell[i] = Grid[ezonecells[i]].GetComponent<gridcellscript>();
                }
            }
            Array.Resize(ref temptargets, itargetsadded);

            Gamelogic.Grids.PointyHexPoint endarrowhex = new Gamelogic.Grids.PointyHexPoint(thiscell.icoord1, thiscell.icoord2);
            combatscript.attackgo(temptargets, Grid[endarrowhex].transform, thiscell, tempAoEcell);
        }
    }

    /// <summary>
    /// Returns true only when both points are on the grid and their cell heights are exactly equal
    /// as floats.
    /// </summary>
    public bool checkaoeloe(Gamelogic.Grids.PointyHexPoint fromhex, Gamelogic.Grids.PointyHexPoint tohex)
    {
        bool bislevel = true;

        if (Grid.Contains(fromhex) == false || Grid.Contains(tohex) == false)
        {
            return false;
        }
        Transform original = Grid[fromhex].transform;

        // -checks if there is a height difference
        if (Grid[fromhex].GetComponent<gridcellscript>().fgridheight != Grid[tohex].GetComponent<gridcellscript>().fgridheight)
        {
            bislevel = false;
        }
        else
        {
            bislevel = true;
        }

        if (bislevel)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A cheap distance check from the current combatant's home cell, done before any path or area
    /// work. Movement uses setmove's allowance. An attack uses 5, or its range if that is larger.
    /// Example: range 3 gives 5, so a cell 6 away fails, while range 8 lets it pass.
    /// </summary>
    public bool checkmouseover(int icoord1, int icoord2, bool bismoveaction)
    {
        Gamelogic.Grids.PointyHexPoint towards = new Gamelogic.Grids.PointyHexPoint(icoord1, icoord2);
        gridcellscript grabhomegrid = combatscript.currentcombatant.GetComponent<charactercombatmovement>().homegrid;
        Gamelogic.Grids.PointyHexPoint fromtop = new Gamelogic.Grids.PointyHexPoint(grabhomegrid.icoord1, grabhomegrid.icoord2);
        int destinationdistance;
        if (bismoveaction)
        {
            destinationdistance = combatscript.setmove();
        }
        else if (combatscript.currentattack.irange <= 5)
        {
            destinationdistance = 5;
        }
        else
        {
            destinationdistance = combatscript.currentattack.irange;
        }
        if (towards.DistanceFrom(fromtop) > destinationdistance)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Painting starts at index 1, so the first path point, the mover's own start cell, keeps its
    /// colour. A null path leaves all colours as they are.
    /// </summary>
    private void movemouseover(bool bisover, int icoord1, int icoord2)
    {
        Gamelogic.Grids.PointyHexPoint[] pointpath = hexpath(icoord1, icoord2);
        if (pointpath != null)
        {
            if (bisover)
            {
                for (int i = 1; i < pointpath.Length; i++)
                {
                    Grid[pointpath[i]].Color = Color.blue;
                }
            }
            else
            {
                for (int i = 1; i < pointpath.Length; i++)
                {
                    Gridtypes thisgridtype = Grid[pointpath[i]].GetComponent<gridcellscript>().gridtype;
                    Grid[pointpath[i]].Color = combatscript.gridcolor(thisgridtype);
                }
            }
        }
    }

    /// <summary>
    /// Builds the list of cell transforms along the whole path, start included, restores each
    /// cell's colour from its type and hands the list with the mover to movego. A null path does
    /// nothing.
    /// </summary>
    public void movemouseclick(int icoord1, int icoord2)
    {
        Gamelogic.Grids.PointyHexPoint[] pointpath = hexpath(icoord1, icoord2);
        if (pointpath != null)
        {
            Transform[] enewlocation = new Transform[pointpath.Length];
            charactercombatmovement tempbasics = walkmaster.oactivemover.GetComponent<charactercombatmovement>();
            for (int i = 0; i < pointpath.Length; i++)
            {
                enewlocation[i] = Grid[pointpath[i]].transform;
                Gridtypes thisgridtype = Grid[pointpath[i]].GetComponent<gridcellscript>().gridtype;
                Grid[pointpath[i]].Color = combatscript.gridcolor(thisgridtype);
            }
            combatmovescript.movego(enewlocation,tempbasics);
        }
    }

    /// <summary>
    /// Searches with algomod.AStar from the active mover's home cell to the chosen cell. It uses
    /// hex distance as the heuristic, a unit step cost, CheckMoveAccessibility per step,
    /// checkaccessbypath, and setmove() as the limit. A null search result is passed on as null.
    /// </summary>
    public Gamelogic.Grids.PointyHexPoint[] hexpath(int icoord1, int icoord2)
    {
        Gamelogic.Grids.PointyHexPoint desiredgrid = new Gamelogic.Grids.PointyHexPoint(icoord1, icoord2);
        charactercombatmovement tempbasics = walkmaster.oactivemover.GetComponent<charactercombatmovement>();
        Gamelogic.Grids.PointyHexPoint currenthex = new Gamelogic.Grids.PointyHexPoint(tempbasics.homegrid.icoord1, tempbasics.homegrid.icoord2);
        //get array of steps from current point to next point as a path, cut down to the moves left
        int imoveoption = combatscript.setmove();
        IEnumerable<Gamelogic.Grids.PointyHexPoint> path = algomod.AStar
        <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, currenthex, desiredgrid, (p, q) => p.DistanceFrom(q), CheckMoveAccessibility, checkaccessbypath, (p, q) => 1f, imoveoption);
        Gamelogic.Grids.PointyHexPoint[] pathanalysis;
        if (path != null)
        {
            pathanalysis = path.ToArray();
        }
        else
        {
            pathanalysis = null;
        }
        gridcellscript lastaccesscell = null;
        // A path longer than imovesleft + 1 points is cut. Example: 3 moves left and a 6-point
        // path keep 4 points, the start plus three steps. A cut path is dropped entirely unless
        // its new last cell is Open or Threatenedbutlast.
        if (pathanalysis != null && pathanalysis.Length > combatscript.imovesleft + 1)
        {
            Array.Resize(ref pathanalysis, combatscript.imovesleft + 1);
            lastaccesscell = Grid[pathanalysis[pathanalysis.Length - 1]].gameObject.GetComponent<gridcellscript>();
        }
        if (lastaccesscell != null)
        {
            if (lastaccesscell.gridtype != Gridtypes.Open && lastaccesscell.gridtype != Gridtypes.Threatenedbutlast)
            {
                pathanalysis = null;
            }
        }
        return pathanalysis;
    }

    /// <summary>
    /// Decides whether the step from thispoint to nextpoint is allowed, given the path so far. If
    /// the step into thispoint or the step itself has a transition other than Skip, the result
    /// follows from that directly. Otherwise the step counts Skip transitions back along a straight
    /// line, adjusted by the height change, and fails once the count exceeds the current move's
    /// iskiprange. It succeeds when a transition other than Skip is met within the limit, or when
    /// the path runs out.
    /// </summary>
    public bool checkaccessbypath(Gamelogic.Grids.PointyHexPoint beginningpoint, Gamelogic.Grids.PointyHexPoint thispoint, Gamelogic.Grids.PointyHexPoint nextpoint, Gamelogic.Grids.PointyHexPoint[] pathtodate)
    {
        int ichecknumberbynextgridtype = 1;
        gridcellscript tocell = Grid[nextpoint].GetComponent<gridcellscript>();
        gridcellscript fromcell = Grid[thispoint].GetComponent<gridcellscript>();
        gridcellscript beforecell;
        // With fewer than two path entries, the cell before thispoint is taken to be the search's
        // starting point.
        if (pathtodate.Length < 2)
        {
            beforecell = Grid[beginningpoint].GetComponent<gridcellscript>();
        }
        else
        {
            beforecell = Grid[pathtodate[pathtodate.Length - 2]].GetComponent<gridcellscript>();
        }
        int iinitialaccess;
        int iprestransitionaccess;
        Movetypes oaccessdone;
        Movetypes oprestransitiondone;
        combatmovescript.transitionvalue(fromcell, tocell, out oaccessdone, out iinitialaccess);
        combatmovescript.transitionvalue(beforecell, fromcell, out oprestransitiondone, out iprestransitionaccess);

        // Either non-Skip case returns true at once. Only a non-Skip current step with a Skip
        // previous step falls through, and it lowers the count from 1 to 0.
        if (oprestransitiondone != Movetypes.Skip && oaccessdone != Movetypes.Skip)
        {
            return true;
        }
        else if (oprestransitiondone != Movetypes.Skip)
        {
            return true;
        }
        else if (oaccessdone != Movetypes.Skip)
        {
            ichecknumberbynextgridtype--;
        }

        float fheightstep = fromcell.fgridheight - tocell.fgridheight;
        Gridtypes ichosengridvalue = combatmovescript.altitudecheck(fheightstep, tocell.gridtype);
        // The count moves with the height class: RiseTwo adds one, RiseThree sets it to 2, and
        // each drop class subtracts one, two or three. Example: a Skip step that drops two levels
        // starts at 1 - 2 = -1, leaving more room under iskiprange.
        if (ichosengridvalue == Gridtypes.RiseTwo)
        {
            // for land and sky-current - land:+2 and lower, sky:+1 and lower, below this are ground jumps not regular moves, special move checks should analyze below this
            ichecknumberbynextgridtype++;
        }
        else if (ichosengridvalue == Gridtypes.RiseThree)
        {
            // at sky-current, only sky specials can do this
            ichecknumberbynextgridtype = 2;
        }
        else if (ichosengridvalue == Gridtypes.Dropone)
        {

            ichecknumberbynextgridtype--;
        }
        else if (ichosengridvalue == Gridtypes.Droptwo)
        {
            // for land at current use lesser negs as mandatory moves, like jump down or fly movement down, at sky -3 is a normal move as we cant Jump up at that level
            ichecknumberbynextgridtype = ichecknumberbynextgridtype - 2;
        }
        else if (ichosengridvalue == Gridtypes.DropThree)
        {
            ichecknumberbynextgridtype = ichecknumberbynextgridtype - 3;

        }
        Gamelogic.Grids.PointyHexPoint npoint = nextpoint;
        Gamelogic.Grids.PointyHexPoint ndirection = nextpoint - thispoint;
        Gamelogic.Grids.PointyHexPoint reversecheck = nextpoint;
        int iskiprange = combatscript.currentmove.iskiprange;
        Movetypes ochecktypedone;
        gridcellscript checkstepbyonecell;

        bool ignoreinitialaccess = false;
        // Each pass first checks the count from the previous pass, then steps back one cell. The
        // increment made on the final pass is never checked, so a path that runs out ends in true.
        // Example with iskiprange 2: the count goes 1, then 2 after a Skip, then a non-Skip sets
        // ignoreinitialaccess and the next pass returns true. A further Skip instead would make it
        // 3 and return false.
        for (int i = pathtodate.Length - 1; i >= 0; i--)
        {
            if (ignoreinitialaccess && (ichecknumberbynextgridtype <= iskiprange))
            {
                return true;
            }

            if (ichecknumberbynextgridtype > iskiprange)
            {
				return false;
			}
            npoint = pathtodate[i];
            // -if the path stops running in a straight line back from the next point, abort mission
            reversecheck = reversecheck - ndirection;
            // On the first pass reversecheck equals thispoint, so pathtodate's last entry has to
            // be thispoint. Any bend in the line back from nextpoint rejects the step.
            if (reversecheck != npoint)
            {
                return false;
            }
            checkstepbyonecell = Grid[pathtodate[i]].GetComponent<gridcellscript>();
            if (i < 1)
            {
                beforecell = Grid[beginningpoint].GetComponent<gridcellscript>();
            }
            else
            {
                beforecell = Grid[pathtodate[i - 1]].GetComponent<gridcellscript>();
            }
            // The transition is read from each path cell back towards the cell before it, the
            // reverse of the forward direction used above.
            combatmovescript.transitionvalue(checkstepbyonecell, beforecell, out ochecktypedone, out iinitialaccess);

            if (ochecktypedone != Movetypes.Skip)
            {
                ignoreinitialaccess = true;
            }
            else
            {
                ichecknumberbynextgridtype++;
            }
        }

        return true;
    }

    /// <summary>
    /// Spread check for AI range searches using the Move list. Threatened cells always pass.
    /// </summary>
    private bool CheckAISpreadMoveAccessibility(Gamelogic.Grids.TileCell thiscell, Gamelogic.Grids.TileCell nextcell)
    {
        return CheckSpreadAccessibility(thiscell, nextcell, AccessCheckTypes.Move, false); 
    }

    /// <summary>
    /// A step between unstackable cells is rejected first. blastcell then switches
    /// CheckAccessibility to its final-cell rules only when nextpoint is the search's goal.
    /// </summary>
    private bool CheckMoveAccessibility(Gamelogic.Grids.PointyHexPoint thispoint, Gamelogic.Grids.PointyHexPoint nextpoint, Gamelogic.Grids.PointyHexPoint finalpoint, Gamelogic.Grids.PointyHexPoint[] pathtodate)
    {
        if (checkforunstackablehexes(thispoint, nextpoint))
        {
            return false;
        }
        bool blastcell = false;
        if (nextpoint == finalpoint)
        {
            blastcell = true;
        }

        return CheckAccessibility(Grid[thispoint], Grid[nextpoint], AccessCheckTypes.Move, blastcell, false);
    }

    /// <summary>
    /// Same as CheckMoveAccessibility, but uses the AI search list and lets the goal be a
    /// FoeOccupied cell.
    /// </summary>
    private bool CheckAISearchAccessibility(Gamelogic.Grids.PointyHexPoint thispoint, Gamelogic.Grids.PointyHexPoint nextpoint, Gamelogic.Grids.PointyHexPoint finalpoint, Gamelogic.Grids.PointyHexPoint[] pathtodate)
    {
        if (checkforunstackablehexes(thispoint, nextpoint))
        {
            return false;
        }
        bool blastcell = false;
        if (nextpoint == finalpoint)
        {
            blastcell = true;
        }
        return CheckAccessibility(Grid[thispoint], Grid[nextpoint], AccessCheckTypes.AiSearch, blastcell, true);
    }

    /// <summary>
    /// Identical to the player move check, including the final-cell rules.
    /// </summary>
    private bool CheckAIMoveAccessibility(Gamelogic.Grids.PointyHexPoint thispoint, Gamelogic.Grids.PointyHexPoint nextpoint, Gamelogic.Grids.PointyHexPoint finalpoint, Gamelogic.Grids.PointyHexPoint[] pathtodate)
    {
        if (checkforunstackablehexes(thispoint, nextpoint))
        {
            return false;
        }

        bool blastcell = false;
        if (nextpoint == finalpoint)
        {
            blastcell = true;
        }
        return CheckAccessibility(Grid[thispoint], Grid[nextpoint], AccessCheckTypes.Move, blastcell, false);
    }

    /// <summary>
    /// The Move list with FoeOccupied allowed as the goal, so the second leg of an AI approach can
    /// end on the target's own cell.
    /// </summary>
    private bool CheckAIwackysecondmoveaccessability(Gamelogic.Grids.PointyHexPoint thispoint, Gamelogic.Grids.PointyHexPoint nextpoint, Gamelogic.Grids.PointyHexPoint finalpoint, Gamelogic.Grids.PointyHexPoint[] pathtodate)
    {
        if (checkforunstackablehexes(thispoint, nextpoint))
        {
            return false;
        }

        bool blastcell = false;
        if (nextpoint == finalpoint)
        {
            blastcell = true;
        }
        return CheckAccessibility(Grid[thispoint], Grid[nextpoint], AccessCheckTypes.Move, blastcell, true);
    }

    private bool CheckFMAccessibility(Gamelogic.Grids.TileCell thiscell, Gamelogic.Grids.TileCell nextcell, Gamelogic.Grids.TileCell finalcell, Gamelogic.Grids.TileCell[] pathtodate)
    {
        return CheckAccessibility(thiscell, nextcell, AccessCheckTypes.ForcedMove, false, false);
    }

    private bool CheckFMAccessibility(Gamelogic.Grids.TileCell thiscell, Gamelogic.Grids.TileCell nextcell)
    {
        return CheckAccessibility(thiscell, nextcell, AccessCheckTypes.ForcedMove, false, false);
    }
    
    private bool CheckAIAttAccessibility(Gamelogic.Grids.TileCell thiscell, Gamelogic.Grids.TileCell nextcell, Gamelogic.Grids.TileCell finalcell, Gamelogic.Grids.TileCell[] pathtodate)
    {
        bool blastcell = false;
        if (nextcell == finalcell)
        {
            blastcell = true;
        }
        return CheckAccessibility(thiscell, nextcell, AccessCheckTypes.AiAttack, blastcell, false);
    }

    /// <summary>
    /// Step check for spreading an attack's reach, using the AI attack list without final-cell
    /// rules.
    /// </summary>
    private bool CheckAIAttAccessibility(Gamelogic.Grids.TileCell thiscell, Gamelogic.Grids.TileCell nextcell)
    {
        return CheckAccessibility(thiscell, nextcell, AccessCheckTypes.AiAttack, false, false);
    }

    /// <summary>
    /// The destination's own type and its height-adjusted type from altitudecheck must both be in
    /// the list for thischecktype. A Threatened or Threatenedbutlast destination passes both tests
    /// whatever the list says.
    /// </summary>
    private bool CheckSpreadAccessibility(Gamelogic.Grids.TileCell thiscell, Gamelogic.Grids.TileCell nextcell, AccessCheckTypes thischecktype,bool bignorefoeoccupied)
    {
        bool baccess1 = false;
        bool baccess2 = false;
        gridcellscript typechecker1 = thiscell.GetComponent<gridcellscript>();
        gridcellscript typechecker2 = nextcell.GetComponent<gridcellscript>();

        baccess1 = checkaccess(typechecker2.gridtype, thischecktype);

        if (typechecker2.gridtype == Gridtypes.Threatened || typechecker2.gridtype == Gridtypes.Threatenedbutlast)
        {
            baccess1 = true;
        }

        float fheightstep = typechecker1.fgridheight - typechecker2.fgridheight;
        Gridtypes ichosengridvalue = combatmovescript.altitudecheck(fheightstep, typechecker2.gridtype);

        baccess2 = checkaccess(ichosengridvalue, thischecktype);

        if (typechecker2.gridtype == Gridtypes.Threatened || typechecker2.gridtype == Gridtypes.Threatenedbutlast)
        {
            baccess2 = true;
        }

        if (baccess1 && baccess2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Two tests must pass: one on the destination's own type and one on the type altitudecheck
    /// gives for the height step. A non-final step just looks both up in the list for
    /// thischecktype. For the final step, the first test passes only for Threatened,
    /// Threatenedbutlast, an allowed Door or Open, or FoeOccupied when bignorefoeoccupied is set.
    /// So an AllyOccupied or Zone cell can be crossed if it is listed, but never ended on.
    /// </summary>
    private bool CheckAccessibility(Gamelogic.Grids.TileCell thiscell, Gamelogic.Grids.TileCell nextcell, AccessCheckTypes thischecktype, bool blastcell, bool bignorefoeoccupied)
    {
        bool baccess1 = false;
        bool baccess2 = false;
        gridcellscript typechecker1 = thiscell.GetComponent<gridcellscript>();
        gridcellscript typechecker2 = nextcell.GetComponent<gridcellscript>();

        baccess1 = checkaccess(typechecker2.gridtype, thischecktype);
        if (blastcell)
        {
            if (typechecker2.gridtype == Gridtypes.Threatened || typechecker2.gridtype == Gridtypes.Threatenedbutlast ||
                        ((typechecker2.gridtype == Gridtypes.Door) && checkaccess(typechecker2.gridtype, thischecktype)) ||
                        (typechecker2.gridtype == Gridtypes.Open && checkaccess(typechecker2.gridtype, thischecktype)) ||
                        (bignorefoeoccupied  && typechecker2.gridtype == Gridtypes.FoeOccupied))
            {
                baccess1 = true;
            }
            else
            {
                baccess1 = false;
            }
        }

        float fheightstep = typechecker1.fgridheight - typechecker2.fgridheight;
        Gridtypes ichosengridvalue = combatmovescript.altitudecheck(fheightstep, typechecker2.gridtype);

        // At the final step the adjusted type is accepted in the same cases, with Door and Open
        // still checked against the list by the cell's own type. Otherwise the adjusted type falls
        // back to the list lookup.
        if (blastcell && (ichosengridvalue == Gridtypes.Threatened || ichosengridvalue == Gridtypes.Threatenedbutlast ||
                        ((typechecker2.gridtype == Gridtypes.Door) && checkaccess(typechecker2.gridtype, thischecktype)) ||
                        (ichosengridvalue == Gridtypes.Open && checkaccess(typechecker2.gridtype, thischecktype)) ||
                        (bignorefoeoccupied && typechecker2.gridtype == Gridtypes.FoeOccupied)))
        {
            baccess2 = true;
        }
        else
        {
            baccess2 = checkaccess(ichosengridvalue, thischecktype);
        }
        if (baccess1 && baccess2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// A linear membership test of the type against the list chosen by thischecktype. Any check
    /// type other than Move, ForcedMove or AiAttack uses AIsearchpathgrids, and an empty list
    /// allows nothing. The Move list comes from combatscript.currentmove, so changing currentmove
    /// changes what every move search may cross.
    /// </summary>
    public bool checkaccess(Gridtypes gridtypetocheck, AccessCheckTypes thischecktype)
    {
        int i = 0;
        bool baccess = false;

        Gridtypes[] allowedgrids;
        if (thischecktype == AccessCheckTypes.Move)
        {
            allowedgrids = combatscript.currentmove.accessablegrids;
        }
        else if (thischecktype == AccessCheckTypes.ForcedMove)
        {
            allowedgrids = combatscript.FMaccessablegrids;
        }
        else if (thischecktype == AccessCheckTypes.AiAttack)
        {
            allowedgrids = combatscript.AIAttaccessablegrids;
        }
        else
        {
            allowedgrids = combatscript.AIsearchpathgrids;
        }

        for (; i < allowedgrids.Length; i++)
        {
            if (gridtypetocheck == allowedgrids[i])
            {
                baccess = true;
                break;
            }
        }
        return baccess;
    }
    
    /// <summary>
    /// Object-typed overload passed as the stacking rule to GetPointsInRange. Unboxing throws if
    /// anything other than PointyHexPoint values arrive.
    /// </summary>
    public bool checkforunstackablehexes(object currentpoint, object neighborpoint)
    {
        Gamelogic.Grids.PointyHexPoint thiscurrentpoint;
        thiscurrentpoint = new Gamelogic.Grids.PointyHexPoint();

        Gamelogic.Grids.PointyHexPoint theneighborpoint;
        theneighborpoint = new Gamelogic.Grids.PointyHexPoint();

        thiscurrentpoint = (Gamelogic.Grids.PointyHexPoint)currentpoint;
        theneighborpoint = (Gamelogic.Grids.PointyHexPoint)neighborpoint;

        gridcellscript current = Grid[thiscurrentpoint].gameObject.GetComponent<gridcellscript>();
        gridcellscript neighbor = Grid[theneighborpoint].gameObject.GetComponent<gridcellscript>();
        return checkforunstackablegrids(current, neighbor);
    }
    public bool checkforunstackablehexes(Gamelogic.Grids.PointyHexPoint thispoint, Gamelogic.Grids.PointyHexPoint otherpoint)
    {
        gridcellscript thiscell = Grid[thispoint].gameObject.GetComponent<gridcellscript>();
        gridcellscript othercell = Grid[otherpoint].gameObject.GetComponent<gridcellscript>();

        return checkforunstackablegrids(thiscell, othercell);
    }

    /// <summary>
    /// True means movement between the two cells is blocked. Two cells that are each Open, Actor or
    /// ActorThreatened are always fine. A Fence beside any other type is blocked, another Fence
    /// included. A Fence beside one of those three is blocked when the heights differ by 1.0 or
    /// more. Example: a Fence at 1.0 beside Open at 1.5 passes, beside Open at 2.0 is blocked, and
    /// beside a Door is blocked at any height. Pairs without a Fence are allowed.
    /// </summary>
    private bool checkforunstackablegrids(gridcellscript thisgridscript, gridcellscript othergridscript)
    {
        if ((thisgridscript.gridtype == Gridtypes.Open || thisgridscript.gridtype == Gridtypes.Actor || thisgridscript.gridtype == Gridtypes.ActorThreatened) &&
             (othergridscript.gridtype == Gridtypes.Open || othergridscript.gridtype == Gridtypes.Actor || othergridscript.gridtype == Gridtypes.ActorThreatened))
        {
            return false;
        }

        if (thisgridscript.gridtype == Gridtypes.Fence && (othergridscript.gridtype != Gridtypes.Open && othergridscript.gridtype != Gridtypes.Actor 
                                                           && othergridscript.gridtype != Gridtypes.ActorThreatened)
            || othergridscript.gridtype == Gridtypes.Fence && (thisgridscript.gridtype != Gridtypes.Open && thisgridscript.gridtype != Gridtypes.Actor
                                                               && thisgridscript.gridtype != Gridtypes.ActorThreatened))
        {
            return true;
        }


        if (thisgridscript.gridtype == Gridtypes.Fence || othergridscript.gridtype == Gridtypes.Fence)
        {
            if (Mathf.Abs(thisgridscript.fgridheight - othergridscript.fgridheight) >= 1.0f)
            {
                return true;
            }
        }

        return false;
    }

    private float funnythingy(Gamelogic.Grids.PointyHexPoint p1, Gamelogic.Grids.PointyHexPoint p2)
    {
        return 100f;
    }

    /// <summary>
    /// Uses this component's own gridcolor and gridcolors, unlike most of the class, which colours
    /// through combatscript.gridcolor.
    /// </summary>
    public void colorcell(int icoord1, int icoord2)
    {
        Gamelogic.Grids.PointyHexPoint desiredgrid = new Gamelogic.Grids.PointyHexPoint(icoord1, icoord2);
        Gridtypes typeofcell = Grid[desiredgrid].GetComponent<gridcellscript>().gridtype;
        Grid[desiredgrid].Color = gridcolor(typeofcell);
    }

    /// <summary>
    /// Only Chasm, Fence, Impassable, Open and Zone cells take the Cleared colour, and the cell's
    /// type stays unchanged.
    /// </summary>
    public void clearcell(int icoord1, int icoord2)
    {
        Gamelogic.Grids.PointyHexPoint desiredgrid = new Gamelogic.Grids.PointyHexPoint(icoord1, icoord2);
        Gridtypes typeofcell = Grid[desiredgrid].GetComponent<gridcellscript>().gridtype;
        if (typeofcell == Gridtypes.Chasm || typeofcell == Gridtypes.Fence || typeofcell == Gridtypes.Impassable || typeofcell == Gridtypes.Open
            || typeofcell == Gridtypes.Zone)
        {
            Grid[desiredgrid].Color = gridcolor(Gridtypes.Cleared);
        }
    }

    /// <summary>
    /// Maps a type to a slot in gridcolors. At most one test matches, so their order has no effect,
    /// and unlisted types such as Open keep slot 0.
    /// </summary>
    public UnityEngine.Color gridcolor(Gridtypes gridtype)
    {
        UnityEngine.Color newcolor = gridcolors[0];
        if (gridtype == Gridtypes.FoeOccupied)
        {
            newcolor = gridcolors[1];
        }
        if (gridtype == Gridtypes.AllyOccupied)
        {
            newcolor = gridcolors[6];
        }
        if (gridtype == Gridtypes.Threatened)
        {
            newcolor = gridcolors[2];
        }
        if (gridtype == Gridtypes.Threatenedbutlast)
        {
            newcolor = gridcolors[3];
        }
        if (gridtype == Gridtypes.Chasm)
        {
            newcolor = gridcolors[4];
        }
        if (gridtype == Gridtypes.Fence)
        {
            newcolor = gridcolors[5];
        }
        if (gridtype == Gridtypes.Actor || gridtype == Gridtypes.ActorThreatened)
        {
            newcolor = gridcolors[6];
        }
        if (gridtype == Gridtypes.Zone)
        {
            newcolor = gridcolors[7];
        }
        if (gridtype == Gridtypes.Door)
        {
            newcolor = gridcolors[8];
        }
        if (gridtype == Gridtypes.Impassable)
        {
            newcolor = gridcolors[9];
        }
        if (gridtype == Gridtypes.Cleared)
        {
            newcolor = gridcolors[10];
        }
        if (gridtype == Gridtypes.Hazard)
        {
            newcolor = gridcolors[11];
        }
        if (gridtype == Gridtypes.Barrier)
        {
            newcolor = gridcolors[12];
        }
        return newcolor;
    }

    /// <summary>
    /// Reports whether some player character could be reached this turn. The nearest one, by hex
    /// distance from the current combatant's cell, is compared with the combatant's longest attack
    /// range plus its fastest move speed. Example: nearest at 7 with range 3 and speed 4 gives
    /// true, while nearest at 8 gives false.
    /// </summary>
    public bool AIfindfoes()
    {
        int i = 0;
        int ichecking = 99;
        gridcellscript mygrid = combatscript.currentcombatant.GetComponent<charactercombatmovement>().homegrid;
        Gamelogic.Grids.PointyHexPoint myhex = new Gamelogic.Grids.PointyHexPoint(mygrid.icoord1, mygrid.icoord2);
        // The scan stops at the first empty opcs entry. With no entries the distance stays 99.
        for (; i < combatscript.walkscript.opcs.Length && combatscript.walkscript.opcs[i]; i++)
        {
            gridcellscript enemygrid = combatscript.walkscript.opcs[i].GetComponent<charactercombatmovement>().homegrid;
            Gamelogic.Grids.PointyHexPoint enemyhex = new Gamelogic.Grids.PointyHexPoint(enemygrid.icoord1, enemygrid.icoord2);
            int idistance = enemyhex.DistanceFrom(myhex);
            if (idistance < ichecking)
            {
                ichecking = idistance;
            }
        }
        charactercombatsheet mysheet = combatscript.currentcombatant.GetComponent<charactercombatsheet>();
        int imaxrange = 0;
        for (i = 0; i < mysheet.attacks.Length; i++)
        {
            combatattack thisattack = mysheet.attacks[i] as combatattack;
            if (thisattack.irange > imaxrange)
            {
                imaxrange = thisattack.irange;
            }
        }
        int imaxspeed = 0;
        for (i = 0; i < mysheet.moves.Length; i++)
        {
            combatmove thismove = mysheet.moves[i] as combatmove;
            if (thismove.ispeed > imaxspeed)
            {
                imaxspeed = thismove.ispeed;
            }
        }
        if (ichecking <= (imaxrange + imaxspeed))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A coroutine that spreads its work over frames with yield return null. It finds the cells
    /// reachable with currentmove, and the cells within the attack's range of the target, where
    /// nopenopenope blocks no pair. It keeps each cell that is in both sets, sees the target, is
    /// not Threatened unless the attack is usable in melee, and has an A* path from the start. The
    /// results go to AIcollateattacks. combatscript.currentmove and currentattack are overwritten
    /// along the way.
    /// </summary>
    public IEnumerator AIcheckattackcombo(gridcellscript moveorigincell, gridcellscript attacktargetcell, combatattack currentattack, combatmove currentmove)
    {
        Gamelogic.Grids.PointyHexPoint cell1 = new Gamelogic.Grids.PointyHexPoint(moveorigincell.icoord1, moveorigincell.icoord2);
        Gamelogic.Grids.PointyHexPoint cell2 = new Gamelogic.Grids.PointyHexPoint(attacktargetcell.icoord1, attacktargetcell.icoord2);
        yield return null;
        combatscript.currentmove = currentmove;
        int imovedistance = combatscript.setmove(currentmove);
        IEnumerable<Gamelogic.Grids.PointyHexPoint> walkablecells = algomod.GetPointsInRange
        <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, cell1, CheckAISpreadMoveAccessibility
                                                                   , checkforunstackablehexes, (p, q) => 1, imovedistance);
        Gamelogic.Grids.PointyHexPoint[] walkablecellsarray = walkablecells.ToArray();
        yield return null;
        combatscript.currentattack = currentattack;
        IEnumerable<Gamelogic.Grids.PointyHexPoint> targetableinaoe = algomod.GetPointsInRange
        <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, cell2, CheckAIAttAccessibility
                                                                   , nopenopenope, (p, q) => 1, currentattack.irange);
        Gamelogic.Grids.PointyHexPoint[] targetableinaoearray = targetableinaoe.ToArray();
        yield return null;
        // One entry at most for each walkable cell. staynear always holds the target cell, paired
        // with each attack cell found.
        gridcellscript[] staynear = new gridcellscript[walkablecellsarray.Length];
        gridcellscript[] attackfrom = new gridcellscript[walkablecellsarray.Length];
        int iwalkablecellsarraycheck = 0;
        int itargetableinaoearraycheck = 0;
        int iindexmoveupdate = 0;
        // The inner index is declared outside and reset after each outer pass, so every reachable
        // cell is compared with every attack cell. The work grows with the product of the two
        // counts.
        for (; iwalkablecellsarraycheck < walkablecellsarray.Length; iwalkablecellsarraycheck++)
        {
            yield return null;
            for (; itargetableinaoearraycheck < targetableinaoearray.Length; itargetableinaoearraycheck++)
            {
                if (walkablecellsarray[iwalkablecellsarraycheck] == targetableinaoearray[itargetableinaoearraycheck])
                {
                    Transform thishextransform = Grid[targetableinaoearray[itargetableinaoearraycheck]].transform;
                    Transform atktransform2 = Grid[cell2].transform;
                    gridcellscript attackcell = thishextransform.GetComponent<gridcellscript>();
                    // Line of sight is tested from the candidate cell to the target cell, with
                    // false passed as the last flag.
                    if (losscript.checkvisfromtransforms(thishextransform, atktransform2, false))
                    {
                        if (currentattack.buseinmelee || attackcell.gridtype != Gridtypes.Threatened)
                        {
                            combatscript.currentmove = currentmove;
                            // currentmove is set again before the search, so the Move access list
                            // matches this move.
                            IEnumerable<Gamelogic.Grids.PointyHexPoint> pathtotarget = algomod.AStar
                            <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, cell1, targetableinaoearray[itargetableinaoearraycheck],
                                                                                       (p, q) => p.DistanceFrom(q), CheckMoveAccessibility, checkaccessbypath, (p, q) => 1f, imovedistance);
                            if (pathtotarget != null)
                            {
                                attackfrom[iindexmoveupdate] = attackcell;
                                staynear[iindexmoveupdate] = attacktargetcell;
                                iindexmoveupdate++;
                            }
                        }
                    }
                }
            }
            itargetableinaoearraycheck = 0;
        }
        yield return null;
        Array.Resize(ref attackfrom, iindexmoveupdate);
        Array.Resize(ref staynear, iindexmoveupdate);
        StartCoroutine(combataiscript.AIcollateattacks(staynear, attackfrom, currentattack, currentmove));
    }

    /// <summary>
    /// Returns the occupants of the area that an attack from attackorigincell aimed at thiscell
    /// would cover, in area order. An area without occupants gives an empty array. It returns null
    /// when the aim fails the range, sight or height checks.
    /// </summary>
    public charactercombatmovement[] aiscopetargets(gridcellscript thiscell, gridcellscript attackorigincell, combatattack thisattack)
    {
        Gamelogic.Grids.PointyHexPoint[] ehexcells = hexAIaoe(thiscell.icoord1, thiscell.icoord2, thiscell, attackorigincell, false, thisattack);
        if (ehexcells != null)
        {
            charactercombatmovement[] temptargets = new charactercombatmovement[ehexcells.Length];
            int itargetsadded = 0;
            for (int i = 0; i < ehexcells.Length; i++)
            {
                gridcellscript thegridcell = Grid[ehexcells[i]].GetComponent<gridcellscript>();
                if (thegridcell.whosingrid != null)
                {
                    temptargets[itargetsadded] = thegridcell.whosingrid;
                    itargetsadded++;
                }
            }
            Array.Resize(ref temptargets, itargetsadded);
            return temptargets;
        }
        return null;
    }

    /// <summary>
    /// True when the area of an attack aimed at actualtargetcell from attackorigincell includes
    /// maintargetscell. This lets an aim at one cell be judged by whether it still catches the main
    /// target.
    /// </summary>
    public bool aicheckformaintarget(gridcellscript attackorigincell, gridcellscript maintargetscell, gridcellscript actualtargetcell, combatattack currentattack)
    {
        Gamelogic.Grids.PointyHexPoint[] ehexcells = hexAIaoe(actualtargetcell.icoord1, actualtargetcell.icoord2, actualtargetcell, attackorigincell, false, currentattack);
        if (ehexcells != null)
        {
            charactercombatmovement[] temptargets = new charactercombatmovement[ehexcells.Length];
            for (int i = 0; i < ehexcells.Length; i++)
            {
                gridcellscript thegridcell = Grid[ehexcells[i]].GetComponent<gridcellscript>();
                if (thegridcell != null && thegridcell == maintargetscell)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Stacking rule that reports no pair as blocked, so only the access check limits the attack
    /// spread it is passed to.
    /// </summary>
    public bool nopenopenope(object currentpoint, object neighborpoint)
    {
        return false;
    }

    /// <summary>
    /// Works like hexaoe, but uses a given attacker cell and attack and passes false to the sight
    /// check. The booster still comes from combatscript.currentbooster.
    /// </summary>
    public Gamelogic.Grids.PointyHexPoint[] hexAIaoe(int icoord1, int icoord2, gridcellscript thiscell, gridcellscript attackergrid, bool bzoneaoe, combatattack thisattack)
    {
        int ifinalrange = thisattack.irange;
        Gamelogic.Grids.PointyHexPoint enactorhexpoint = new Gamelogic.Grids.PointyHexPoint(attackergrid.icoord1, attackergrid.icoord2);
        Gamelogic.Grids.PointyHexPoint eattackertargethex = new Gamelogic.Grids.PointyHexPoint(icoord1, icoord2);
        int irange = eattackertargethex.DistanceFrom(enactorhexpoint);
        if (!thisattack.attackaoe.branged && irange > ifinalrange)
        {
            eattackertargethex = findmeleefromranged(enactorhexpoint, eattackertargethex);
            irange = eattackertargethex.DistanceFrom(enactorhexpoint);
            // Unlike hexaoe, a redirected melee aim also widens ifinalrange by one, for both the
            // range test and the area. Example: range 1 aimed 4 away is redirected 1 away and uses
            // area range 2.
            ifinalrange++;
        }
        Transform atk = Grid[enactorhexpoint].transform;
        Transform thecellxform = Grid[eattackertargethex].transform;
        // -out of zone's range and los check
        if (irange <= ifinalrange 
            && thiscell.gridtype != Gridtypes.Impassable 
            && losscript.checkvisfromtransforms(atk, thecellxform, false)
            && meleeheightcheck(thisattack, Grid[eattackertargethex].GetComponent<gridcellscript>(), attackergrid)
            )
        {
            Gamelogic.Grids.PointyHexPoint[] ehexcells;
            if (!bzoneaoe)//attack aoe
            {
                if (!combatscript.currentbooster.bboostaoe)
                {
                    ehexcells = thisattack.attackaoe.aoe(this, ifinalrange, enactorhexpoint, eattackertargethex, thisattack.attackaoe.branged, false);
                }
                else
                {
                    ehexcells = thisattack.attackaoe.aoe(this, ifinalrange, enactorhexpoint, eattackertargethex, thisattack.attackaoe.branged, true);
                }
            }
            else if (thisattack.attackzone != null && thisattack.attackzone.optionalzoneaoe != null && combatscript.currentbooster.attackzone == null)
            {
                ehexcells = thisattack.attackzone.optionalzoneaoe.aoe(this, ifinalrange, enactorhexpoint, eattackertargethex, thisattack.attackaoe.branged, false);
            }
            else if ((thisattack.attackzone == null || thisattack.attackzone.optionalzoneaoe == null) &&
                     combatscript.currentbooster.attackzone != null)
            {
                ehexcells = combatscript.currentbooster.attackzone.optionalzoneaoe.aoe(this, ifinalrange, enactorhexpoint, eattackertargethex, thisattack.attackaoe.branged, false);
            }
            else
            {
                ehexcells = thisattack.attackzone.optionalzoneaoe.aoe(this, ifinalrange, enactorhexpoint, eattackertargethex, thisattack.attackaoe.branged, true);
            }
            return ehexcells;// grabs an array of the cellcoords it found in its attackaoe range
        }
        return null;
    }

    /// <summary>
    /// Plans a two-move approach to a melee target. Cells reachable with the first move are
    /// intersected with cells that can walk to the target within a widened radius. For each shared
    /// cell it needs an A* path from the start with move 1, then takes a path from that cell to the
    /// target with move 2 and scans it back for a stop. Each entry holds the intermediate cell, the
    /// attack stop or null, and a distance. The results go to AIcollatemoves.
    /// </summary>
    public IEnumerator AIcheckmeleeapproach(gridcellscript moveorigincell, gridcellscript attacktargetcell,
                                            combatmove currentmove1, combatmove currentmove2)
    {
        Gamelogic.Grids.PointyHexPoint cell1 = new Gamelogic.Grids.PointyHexPoint(moveorigincell.icoord1, moveorigincell.icoord2);
        Gamelogic.Grids.PointyHexPoint cell2 = new Gamelogic.Grids.PointyHexPoint(attacktargetcell.icoord1, attacktargetcell.icoord2);
        yield return null;
        combatscript.currentmove = currentmove1;
        int imovedistance = combatscript.setmove(currentmove1);
        IEnumerable<Gamelogic.Grids.PointyHexPoint> walkablecells = algomod.GetPointsInRange
        <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, cell1,
                                                                   CheckAISpreadMoveAccessibility, checkforunstackablehexes, (p, q) => 1, imovedistance);
        Gamelogic.Grids.PointyHexPoint[] walkablecellsarray = walkablecells.ToArray();
        yield return null;
        combatscript.currentmove = currentmove2;
        // The second-leg radius starts at speed + 5. When the target lies beyond both setmove
        // allowances together, it grows by another 5 plus the shortfall. Example: speed 4,
        // allowances 4 + 4 = 8 and distance 12 give 9 + 5 + 4 = 18.
        int imovedistance2 = currentmove2.ispeed + 5;
        int idist = cell1.DistanceFrom(cell2);
        int iadjustedrange = combatscript.setmove(currentmove1) + combatscript.setmove(currentmove2);
        int iaddnextones = 5;
        if (idist > iadjustedrange)
        {
            imovedistance2 += iaddnextones + (idist - iadjustedrange);
        }
        Gamelogic.Grids.PointyHexPoint opointtocheck = new Gamelogic.Grids.PointyHexPoint(attacktargetcell.icoord1, attacktargetcell.icoord2);
        IEnumerable<Gamelogic.Grids.PointyHexPoint> walkableneighborcells = algomod.GetPointsInRange
        <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, opointtocheck,
                                                                   CheckAISpreadMoveAccessibility, checkforunstackablehexes, (p, q) => 1, imovedistance2);
        Gamelogic.Grids.PointyHexPoint[] walkableneighborcellsarray = walkableneighborcells.ToArray();
        yield return null;
        // One entry at most for each walkable cell. idistances is passed on unresized, so only its
        // first iwalkableneighborcellsarraycheck entries are meaningful.
        gridcellscript[] staynear = new gridcellscript[walkablecellsarray.Length];
        gridcellscript[] attackfrom = new gridcellscript[walkablecellsarray.Length];
        int[] idistances = new int[walkablecellsarray.Length];
        int iwalkablecellsarraycheck = 0;
        int iwalkablecellsarraycheckagainst = 0;
        int iwalkableneighborcellsarraycheck = 0;
        for (; iwalkablecellsarraycheck < walkablecellsarray.Length; iwalkablecellsarraycheck++)
        {
            yield return null;
            for (; iwalkablecellsarraycheckagainst < walkableneighborcellsarray.Length; iwalkablecellsarraycheckagainst++)
            {
                if (walkablecellsarray[iwalkablecellsarraycheck] == walkableneighborcellsarray[iwalkablecellsarraycheckagainst])
                {
                    yield return null;
                    combatscript.currentmove = currentmove1;
                    IEnumerable<Gamelogic.Grids.PointyHexPoint> pathtotarget = algomod.AStar
                    <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, cell1,
                                                                               walkableneighborcellsarray[iwalkablecellsarraycheckagainst], (p, q) => p.DistanceFrom(q), CheckAIMoveAccessibility, checkaccessbypath,
                                                                               (p, q) => 1f, imovedistance);
                    yield return null;
                    combatscript.currentmove = currentmove2;
                    gridcellscript secondmovecell = Grid[walkableneighborcellsarray[iwalkablecellsarraycheckagainst]].transform.GetComponent<gridcellscript>();
                    IEnumerable<Gamelogic.Grids.PointyHexPoint> pathfromcell = algomod.AStar
                    <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, walkableneighborcellsarray[iwalkablecellsarraycheckagainst],
                                                                               opointtocheck, (p, q) => p.DistanceFrom(q), CheckAIwackysecondmoveaccessability, checkaccessbypath,
                                                                               (p, q) => 1f, imovedistance2);
                    Gamelogic.Grids.PointyHexPoint[] pathfromcellarray;
                    Gamelogic.Grids.PointyHexPoint lastcheckedhex;
                    if (pathfromcell != null)
                    {
                        pathfromcellarray = pathfromcell.ToArray();
                        lastcheckedhex = pathfromcellarray[pathfromcellarray.Length - 1];
                    }
                    else
                    {
                        pathfromcellarray = null;
                        lastcheckedhex = new Gamelogic.Grids.PointyHexPoint();
                    }
                    int icounter = 1;
                    bool bfoundit = false;
                    // The real second-move range from the intermediate cell, kept apart from the
                    // widened radius that every second-leg search above uses.
                    int isecondmoverange = combatscript.setmove(currentmove2, secondmovecell);
                    int idivvy = 0;
                    // The backward scan starts at index idivvy - 1, using the second move's
                    // allowance from the intermediate cell, or the whole path if that is shorter.
                    // Example: allowance 3 on a 6-point path checks indexes 2, 1, 0, and a 2-point
                    // path checks 1, 0.
                    if (pathfromcell != null && isecondmoverange < pathfromcellarray.Length)
                    {
                        idivvy = isecondmoverange;
                    }
                    else if (pathfromcell != null)
                    {
                        idivvy = pathfromcellarray.Length;
                    }
                    while (pathtotarget != null && pathfromcell != null && icounter <= idivvy && !bfoundit)
                    {
                        lastcheckedhex = pathfromcellarray[idivvy - icounter];
                        gridcellscript thistypecell = Grid[lastcheckedhex].GetComponent<gridcellscript>();
                        // The melee approach accepts Open or Threatened stops, while the ranged
                        // version accepts only Open.
                        if (thistypecell.gridtype == Gridtypes.Open || thistypecell.gridtype == Gridtypes.Threatened)
                        {
                            bfoundit = true;
                        }
                        icounter++;
                    }
                    // Entries are written at the output index even when the first leg failed. The
                    // index only advances on a found first leg, so such writes are overwritten by
                    // the next match.
                    if (pathtotarget != null)
                    {
                        staynear[iwalkableneighborcellsarraycheck] = Grid[walkableneighborcellsarray[iwalkablecellsarraycheckagainst]].transform.GetComponent<gridcellscript>();
                    }
                    else
                    {
                        staynear[iwalkableneighborcellsarraycheck] = null;
                    }
                    // With a stop found, the distance is measured from that stop to the target.
                    // Otherwise it is measured from the intermediate cell, and attackfrom stays
                    // null.
                    if (pathtotarget != null && pathfromcell != null && bfoundit)
                    {
                        attackfrom[iwalkableneighborcellsarraycheck] = Grid[lastcheckedhex].transform.GetComponent<gridcellscript>();
                        idistances[iwalkableneighborcellsarraycheck] = lastcheckedhex.DistanceFrom(cell2);
                    }
                    else
                    {
                        attackfrom[iwalkableneighborcellsarraycheck] = null;
                        idistances[iwalkableneighborcellsarraycheck] = walkableneighborcellsarray[iwalkablecellsarraycheckagainst].DistanceFrom(cell2);
                    }
                    if (pathtotarget != null)
                    {
                        iwalkableneighborcellsarraycheck++;
                    }
                }
            }
            iwalkablecellsarraycheckagainst = 0;
        }
        yield return null;
        Array.Resize(ref staynear, iwalkableneighborcellsarraycheck);
        Array.Resize(ref attackfrom, iwalkableneighborcellsarraycheck);
        combataiscript.AIcollatemoves(staynear, attackfrom, currentmove1, currentmove2, idistances);
    }

    //	===============================================================================================
    public IEnumerator AIcheckrangedapproach(gridcellscript moveorigincell, gridcellscript attacktargetcell,
                                             combatmove currentmove1, combatmove currentmove2)
    {
        // Follows the melee approach, but the widened spread starts at the target cell, only Open
        // cells count as stops, and the outer loop yields only on matches.
        Gamelogic.Grids.PointyHexPoint cell1 = new Gamelogic.Grids.PointyHexPoint(moveorigincell.icoord1, moveorigincell.icoord2);
        Gamelogic.Grids.PointyHexPoint cell2 = new Gamelogic.Grids.PointyHexPoint(attacktargetcell.icoord1, attacktargetcell.icoord2);
        yield return null;
        int imovedistance = combatscript.setmove(currentmove1);
        combatscript.currentmove = currentmove1;
        IEnumerable<Gamelogic.Grids.PointyHexPoint> walkablecells = algomod.GetPointsInRange
        <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, cell1, CheckAISpreadMoveAccessibility, checkforunstackablehexes, (p, q) => 1, imovedistance);
        Gamelogic.Grids.PointyHexPoint[] walkablecellsarray = walkablecells.ToArray();
        yield return null;
        combatscript.currentmove = currentmove2;
        int imovedistance2 = currentmove2.ispeed + 5;
        int idist = cell1.DistanceFrom(cell2);
        int iadjustedrange = combatscript.setmove(currentmove1) + combatscript.setmove(currentmove2);
        int iaddnextones = 5;
        if (idist > iadjustedrange)
        {
            imovedistance2 += iaddnextones + (idist - iadjustedrange);
        }
        IEnumerable<Gamelogic.Grids.PointyHexPoint> walkableneighborcells = algomod.GetPointsInRange
        <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, cell2, CheckAISpreadMoveAccessibility, checkforunstackablehexes, (p, q) => 1, imovedistance2);
        Gamelogic.Grids.PointyHexPoint[] walkableneighborcellsarray = walkableneighborcells.ToArray();
        yield return null;
        // One entry at most for each walkable cell.
        gridcellscript[] staynear = new gridcellscript[walkablecellsarray.Length];
        gridcellscript[] attackfrom = new gridcellscript[walkablecellsarray.Length];
        int[] idistances = new int[walkablecellsarray.Length];
        int iwalkablecellsarraycheck = 0;
        int iwalkablecellsarraycheckagainst = 0;
        int iwalkableneighborcellsarraycheck = 0;
        for (; iwalkablecellsarraycheck < walkablecellsarray.Length; iwalkablecellsarraycheck++)
        {
            for (; iwalkablecellsarraycheckagainst < walkableneighborcellsarray.Length; iwalkablecellsarraycheckagainst++)
            {
                if (walkablecellsarray[iwalkablecellsarraycheck] == walkableneighborcellsarray[iwalkablecellsarraycheckagainst])
                {
                    yield return null;
                    combatscript.currentmove = currentmove1;
                    IEnumerable<Gamelogic.Grids.PointyHexPoint> pathtotarget = algomod.AStar
                    <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, cell1,
                                                                               walkableneighborcellsarray[iwalkablecellsarraycheckagainst], (p, q) => p.DistanceFrom(q), CheckAIMoveAccessibility, checkaccessbypath,
                                                                               (p, q) => 1f, imovedistance);
                    yield return null;
                    combatscript.currentmove = currentmove2;
                    gridcellscript secondmovecell = Grid[walkableneighborcellsarray[iwalkablecellsarraycheckagainst]].transform.GetComponent<gridcellscript>();
                    IEnumerable<Gamelogic.Grids.PointyHexPoint> pathfromcell = algomod.AStar
                    <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, walkableneighborcellsarray[iwalkablecellsarraycheckagainst],
                                                                               cell2, (p, q) => p.DistanceFrom(q), CheckAIwackysecondmoveaccessability, checkaccessbypath,
                                                                               (p, q) => 1f, imovedistance2);
                    Gamelogic.Grids.PointyHexPoint[] pathfromcellarray;
                    Gamelogic.Grids.PointyHexPoint lastcheckedhex;
                    if (pathfromcell != null)
                    {
                        pathfromcellarray = pathfromcell.ToArray();
                        lastcheckedhex = pathfromcellarray[pathfromcellarray.Length - 1];
                    }
                    else
                    {
                        pathfromcellarray = null;
                        lastcheckedhex = new Gamelogic.Grids.PointyHexPoint();
                    }
                    int icounter = 1;
                    bool bfoundit = false;
                    // The real second-move allowance from the intermediate cell, kept apart from
                    // the widened search radius.
                    int isecondmoverange = combatscript.setmove(currentmove2, secondmovecell);
                    int idivvy = 0;
                    if (pathfromcell != null && isecondmoverange < pathfromcellarray.Length)
                    {
                        idivvy = isecondmoverange;
                    }
                    else if (pathfromcell != null)
                    {
                        idivvy = pathfromcellarray.Length;
                    }
                    while (pathtotarget != null && pathfromcell != null && icounter <= idivvy && !bfoundit)
                    {
                        lastcheckedhex = pathfromcellarray[idivvy - icounter];
                        gridcellscript thistypecell = Grid[lastcheckedhex].GetComponent<gridcellscript>();
                        // Threatened cells are rejected as stops here, unlike in the melee
                        // approach.
                        if (thistypecell.gridtype == Gridtypes.Open)
                        {
                            bfoundit = true;
                        }
                        icounter++;
                    }
                    if (pathtotarget != null)
                    {
                        staynear[iwalkableneighborcellsarraycheck] = Grid[walkableneighborcellsarray[iwalkablecellsarraycheckagainst]].transform.GetComponent<gridcellscript>();
                    }
                    else
                    {
                        staynear[iwalkableneighborcellsarraycheck] = null;
                    }
                    if (pathtotarget != null && pathfromcell != null && bfoundit)
                    {
                        attackfrom[iwalkableneighborcellsarraycheck] = Grid[lastcheckedhex].transform.GetComponent<gridcellscript>();
                        idistances[iwalkableneighborcellsarraycheck] = lastcheckedhex.DistanceFrom(cell2);
                    }
                    else
                    {
                        attackfrom[iwalkableneighborcellsarraycheck] = null;
                        idistances[iwalkableneighborcellsarraycheck] = walkableneighborcellsarray[iwalkablecellsarraycheckagainst].DistanceFrom(cell2);
                    }
                    if (pathtotarget != null)
                    {
                        iwalkableneighborcellsarraycheck++;
                    }
                }
            }
            iwalkablecellsarraycheckagainst = 0;
        }
        yield return null;
        Array.Resize(ref staynear, iwalkableneighborcellsarraycheck);
        Array.Resize(ref attackfrom, iwalkableneighborcellsarraycheck);
        combataiscript.AIcollatemoves(staynear, attackfrom, currentmove1, currentmove2, idistances);
    }

    //	================================================================================================
    public IEnumerator AIchecksearches(gridcellscript moveorigincell, gridcellscript attacktargetcell,
                                       combatmove currentmove1, combatmove currentmove2)
    {
        Gamelogic.Grids.PointyHexPoint cell1 = new Gamelogic.Grids.PointyHexPoint(moveorigincell.icoord1, moveorigincell.icoord2);
        Gamelogic.Grids.PointyHexPoint cell2 = new Gamelogic.Grids.PointyHexPoint(attacktargetcell.icoord1, attacktargetcell.icoord2);
        Gamelogic.Grids.PointyHexPoint cell3 = new Gamelogic.Grids.PointyHexPoint();
        Gamelogic.Grids.PointyHexPoint cell4 = new Gamelogic.Grids.PointyHexPoint();
        gridcellscript staynear = null;
        gridcellscript attackfrom = null;
        int idistance = 999;
        yield return null;
        combatscript.currentmove = currentmove1;
        IEnumerable<Gamelogic.Grids.PointyHexPoint> pathtotarget = algomod.AStar
        <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, cell1, cell2,
                                                                   (p, q) => p.DistanceFrom(q), CheckAISearchAccessibility, checkaccessbypath, (p, q) => 1f, 99);
        if (pathtotarget != null)
        {
            yield return null;
            // The path actually used comes from the AI move check, which can differ from the
            // search route or be missing.
            IEnumerable<Gamelogic.Grids.PointyHexPoint> pathtotargetnotroutefromlast = algomod.AStar
            <Gamelogic.Grids.TileCell, Gamelogic.Grids.PointyHexPoint>(Grid, cell1, cell2,
                                                                       (p, q) => p.DistanceFrom(q), CheckAIMoveAccessibility, checkaccessbypath, (p, q) => 1f, 99);
            if (pathtotargetnotroutefromlast != null)
            {
                Gamelogic.Grids.PointyHexPoint[] pathtotargetarray;
                pathtotargetarray = pathtotargetnotroutefromlast.ToArray();
                int imovedistance = combatscript.setmove(currentmove1);
                int idivvy;
                // Example: allowance 4 on a 10-point path starts the scan at index 4, and on a
                // 3-point path at index 2, the last.
                if (imovedistance < pathtotargetarray.Length)
                {
                    idivvy = imovedistance;
                }
                else
                {
                    idivvy = pathtotargetarray.Length - 1;
                }
                int icounter = 0;
                bool bfoundit = false;
                while (icounter <= idivvy && !bfoundit)
                {
                    cell3 = pathtotargetarray[idivvy - icounter];
                    gridcellscript thistypecell = Grid[cell3].GetComponent<gridcellscript>();
                    if (thistypecell.gridtype == Gridtypes.Open || thistypecell.gridtype == Gridtypes.Threatened)
                    {
                        bfoundit = true;
                    }
                    icounter ++;
                }
                // The first scan's stop index is recovered from the counter. The second scan
                // starts one allowance further on and is capped at the last index. Example: a
                // first stop at 4 with allowance 4 starts the second scan at 8. If no cell
                // qualified, the first stop is index 0, the path start.
                int ifirststopindex = idivvy - icounter + 1;
                idivvy = ifirststopindex + imovedistance;
                if (idivvy > pathtotargetarray.Length - 1)
                {
                    idivvy = pathtotargetarray.Length - 1;
                }
                bfoundit = false;
                icounter = 0;
                while (icounter <= idivvy && !bfoundit)
                {
                    cell4 = pathtotargetarray[idivvy - icounter];
                    gridcellscript thistypecell = Grid[cell4].GetComponent<gridcellscript>();
                    if (thistypecell.gridtype == Gridtypes.Open || thistypecell.gridtype == Gridtypes.Threatened)
                    {
                        bfoundit = true;
                    }
                    icounter ++;
                }
                staynear = Grid[cell3].GetComponent<gridcellscript>();
                attackfrom = Grid[cell4].GetComponent<gridcellscript>();
                idistance = cell4.DistanceFrom(cell2);
            }
        }
        combataiscript.AIcollatemove(staynear, attackfrom, currentmove1, currentmove1, idistance);
    }

    /// <summary>
    /// Counts neighbouring cells held by a character whose bispc flag is set, whoever asks.
    /// </summary>
    public int foesadjacent(gridcellscript celltocheck)
    {
        Gamelogic.Grids.PointyHexPoint thepoint = new Gamelogic.Grids.PointyHexPoint(celltocheck.icoord1, celltocheck.icoord2);
        IEnumerable<Gamelogic.Grids.PointyHexPoint> neighbors = Grid.GetAllNeighbors(thepoint);
        Gamelogic.Grids.PointyHexPoint[] neighborsarray = neighbors.ToArray();
        int i = 0;
        int itotal = 0;
        for (; i < neighborsarray.Length; i++)
        {
            gridcellscript neighborgrid = Grid[neighborsarray[i]].transform.GetComponent<gridcellscript>();
            if (neighborgrid.whosingrid != null)
            {
                if (neighborgrid.whosingrid.GetComponent<charactercombatsheet>().bispc)
                {
                    itotal++;
                }
            }
        }
        return itotal;
    }

    /// <summary>
    /// Non-melee attacks always pass. For melee, the step is target height minus attacker height,
    /// the reverse sign of the path checks, and it goes to altitudecheck with the attacker cell's
    /// type. The check passes only when altitudecheck returns that same type, so any step it maps
    /// to another type blocks the melee attack.
    /// </summary>
    public bool meleeheightcheck(combatattack thisattack, gridcellscript meleetargetcell, gridcellscript meleeattackercell)
    {
        if (!thisattack.buseinmelee)
        {
            return true;
        }
        float fheightstep = meleetargetcell.fgridheight - meleeattackercell.fgridheight;
        Gridtypes ichosengridvalue = combatmovescript.altitudecheck(fheightstep, meleeattackercell.gridtype);
        if (ichosengridvalue == meleeattackercell.gridtype)
        {
            return true;
        }
        return false;
    }
}
