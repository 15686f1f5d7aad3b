using UnityEngine;

/// <summary>
/// Calls the move manager twice during the animation, first to open the gate and then to touch
/// down, each at its own normalized time.
/// </summary>
public class breachportal : StateMachineBehaviour
{
    public float fopentime;
    public float fend;
    managecombatmoves movemanager;
    bool bgo, bgo2;



    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        movemanager = animator.gameObject.GetComponent<charactercombatmovement>().combatmovescript;
        // Both flags are reset on entry so each call happens once per pass through the state.
        bgo = true;
        bgo2 = true;
        

    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       

        if (bgo && stateInfo.normalizedTime >= fopentime)
        {
           movemanager.opengatego();
            bgo = false;
        }

        if (bgo2 && stateInfo.normalizedTime >= fend)
        {
            movemanager.touchdown();
            bgo2 = false;
        }


    }
  
}
