using UnityEngine;


/// <summary>
/// Ends the attack when the animator leaves this state, clears the "attack" flag and tells the
/// combat master.
/// </summary>
public class attackends : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    combatmaster combatscript;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Looked up by name each entry; when the object is missing combatscript stays as before,
        // and OnStateExit then uses it anyway.
        GameObject omaster = GameObject.Find("C1 Combat Master");
        if (omaster)
        {
            combatscript = omaster.GetComponent<combatmaster>();
        }

    }


    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("attack", false);
        combatscript.waitforattackover();

    }

}
