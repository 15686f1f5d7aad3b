/*
 * An animator state behaviour that calls combatmaster.attackfire once during each visit to the
 * state, when playback reaches fgotime. On exit it can also clear the "attack" bool and call
 * waitforattackover. The combat master is looked up by name on every entry.
 */
using UnityEngine;


public class attackevents : StateMachineBehaviour
{

    /// <summary>
    /// Compared with normalizedTime, so 0.5 fires halfway through the first play of the clip; a
    /// value above 1 waits for a later loop.
    /// </summary>
    public float fgotime;
    [HideInInspector] public bool bisfired;

    combatmaster combatscript;
    public bool AttackEndsHere = true;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameObject omaster = GameObject.Find("C1 Combat Master");
        if (omaster)
        {
            combatscript = omaster.GetComponent<combatmaster>();
        }

        // Reset on every entry so that each visit to the state can fire again.
        bisfired = false;

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Without the bisfired guard, attackfire would be called on every frame once the threshold
        // had passed.
        if (stateInfo.normalizedTime >= fgotime && !bisfired)
        {
            combatscript.attackfire();
            bisfired = true;
        }



    }


    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Turn this off on states that hand over to a later state, which then ends the attack.
        if (AttackEndsHere)
        {
            animator.SetBool("attack", false);
            combatscript.waitforattackover();
        }

    }

}
