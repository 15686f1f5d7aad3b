/*
 * Fires a clause only when the current phase matches a listed phase or Any, and the clause type
 * matches a listed type or Any. Subclasses override fireclause to act.
 */
using UnityEngine;

public class combatclause : MonoBehaviour
{
    public ClauseTypes[] thisclausestype = new ClauseTypes[1];
    public Combatphase[] phases = new Combatphase[1];

    public void checkclause(ClauseTypes type, charactercombatsheet target, charactercombatsheet attacker, Combatphase currentphase)
    {
        bool bphase = false;
        bool btype = false;
        
        // The loops do not stop at the first match. An empty array leaves its flag false, so the
        // clause never fires.
        for (int i = 0; i < phases.Length; i++)
        {
            if (currentphase == phases[i] || phases[i] == Combatphase.Any)
            {
                bphase = true;
            }
        }
        
        for (int i = 0; i < thisclausestype.Length; i++)
        {
            if (type == thisclausestype[i] || thisclausestype[i] == ClauseTypes.Any)
            {
                btype = true;
            }
        }
        
        if (bphase && btype)
        {
            fireclause ( target, attacker, currentphase, type);
        }
    }

    /// <summary>
    /// The base version only logs an error.
    /// </summary>
    public virtual void fireclause(charactercombatsheet target,charactercombatsheet attacker, Combatphase currentphase, ClauseTypes type)
    {
        Debug.Log("ERROR: subtype should be firing instead!<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<");
    }


}
