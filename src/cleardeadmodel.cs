using UnityEngine;


/// <summary>
/// State behaviour run when a character enters its dead state, so the body no longer falls,
/// collides or holds a grid square.
/// </summary>
public class cleardeadmodel:StateMachineBehaviour
{

public cleardeadmodel()
{
}

public override void OnStateEnter(Animator animator,AnimatorStateInfo stateInfo,int layerIndex)
{
#line 4
Transform oparent = animator.transform;
#line 5
(oparent).GetComponent<Rigidbody>().useGravity = false;
#line 7
(oparent).GetComponent<Collider>().enabled = false;
#line 9
// Both reaction flags are cleared before idle is set, so no hit reaction replays on the corpse.
animator.SetBool("reaction",false);
#line 10
animator.SetBool("reactionstack",false);
#line 11
animator.SetBool("idle",true);
#line 14
(oparent).GetComponent<charactercombatmovement>().nohomegrid();
}
}
