/*
 * Entering this animator state turns off gravity and the collider on the animated character,
 * clears both reaction flags in favour of idle, and calls nohomegrid on its combat movement.
 */
using UnityEngine;


public class cleardeadmodel:StateMachineBehaviour
{

public override void OnStateEnter(Animator animator,AnimatorStateInfo stateInfo,int layerIndex)
{
Transform oparent = animator.transform;
oparent.GetComponent<Rigidbody>().useGravity = false;
oparent.GetComponent<Collider>().enabled = false;
animator.SetBool("reaction",false);
animator.SetBool("reactionstack",false);
animator.SetBool("idle",true);
oparent.GetComponent<charactercombatmovement>().nohomegrid();
}
}
