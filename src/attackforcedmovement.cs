/*
 * Decides whether a forced-movement clause applies to a target and, if it does, fires it.
 * checkclause requires three things: the current phase must match an entry in phases, the clause
 * type must match an entry in thisclausestype (either may be Any), and every FMTargets entry must
 * pass checksyntax. Firing happens inside checkclause, so a true return means fireclause has
 * already run. checksyntax combines the identity rules (primary target, attacker, null) with the
 * side rules (allies or foes, by comparing bispc).
 */
using UnityEngine;

public class attackforcedmovement : combatclause 
{

    public bool bpushfromattacker;
    public ForcedMoveTypes fmovetype;
    public int iFMrange;
    public attackhitfx fmhitfx;
    public int iFManim = 30;
    /// <summary>
    /// Starts with five entries. All of them must pass checksyntax for the clause to fire.
    /// </summary>
    public TargetTypes[] FMTargets = new TargetTypes[5];


    public bool checkclause(ClauseTypes type, charactercombatsheet target, charactercombatsheet attacker, charactercombatsheet primarytarget, Combatphase currentphase)
    {

        bool bOK = false;
        bool bOK2 = false;
        bool bOK3 = false;

        // One matching entry is enough. If phases is empty, bOK stays false and the clause never
        // fires.
        for (int ipp = 0; ipp < phases.Length; ++ipp)
        {
            if (currentphase == phases[ipp] || phases[ipp] == Combatphase.Any)
            {
                bOK = true;
            }
        }
        for (int ipp = 0; ipp < thisclausestype.Length; ++ipp)
        {
            if (type == thisclausestype[ipp] || thisclausestype[ipp] == ClauseTypes.Any)
            {
                bOK2 = true;
            }
        }
        // Every entry in FMTargets must pass; the loop stops at the first failure.
        for (int i = 0; i < FMTargets.Length; ++i)
        {
            // If FMTargets is empty, the loop never runs and bOK3 stays false, so the clause
            // cannot fire.
            bOK3 = checksyntax(target, attacker, primarytarget, FMTargets[i], type);
            if (!bOK3) break;
        }



        if (bOK && bOK2 && bOK3)
        {


            fireclause(target, attacker, currentphase, type);

            return true;
        }
        else return false;
    }

    public override void fireclause(charactercombatsheet target, charactercombatsheet attacker, Combatphase currentphase, ClauseTypes type)
    {
        charactercombatsheet odrawinfluencefromthischar;

        if (target != null)
        {
            odrawinfluencefromthischar = target;
        }
        else
        {
            odrawinfluencefromthischar = attacker;
        }


        if (currentphase == Combatphase.ChooseAttack)
        {

        }


        if (currentphase == Combatphase.Attackgo)
        {

        }


    }
    /// <summary>
    /// Starts from pass and only ever clears flags. For example, with FoesOnly where attacker and
    /// target both have bispc true, bOK3 becomes false and the result is false.
    /// </summary>
    public bool checksyntax(charactercombatsheet target, charactercombatsheet attacker, charactercombatsheet primarytarget , TargetTypes banetargettype, ClauseTypes type)
    {
        bool bOK2 = true;
        bool bOK3 = true;

        if (banetargettype == TargetTypes.Primarytarget)
        {
            
            // Primarytarget requires the target to be the same object as primarytarget.
            if (target != primarytarget)
            {
                bOK2 = false;
            }
        }
        // The attacker acting as its own target passes only under AttackerinAOE.
        if (target == attacker && banetargettype != TargetTypes.AttackerinAOE)
        {
            bOK2 = false;
        }
        // A null target passes only under AttackerOutsideAOE.
        if (target == null && banetargettype != TargetTypes.AttackerOutsideAOE)
        {
            bOK2 = false;
        }
        // A null target has no side; it already failed above.
        if (banetargettype == TargetTypes.AlliesOnly && target != null)
        {
            if (attacker.bispc != target.bispc)
            {
                bOK3 = false;
            }
        }
        if (banetargettype == TargetTypes.FoesOnly && target != null)
        {
            if (attacker.bispc == target.bispc)
            {
                bOK3 = false;
            }
        }




        

        
        if (bOK2 && bOK3)
        {
            return true;
        }
        else return false;

    }

}
