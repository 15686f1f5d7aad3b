/*
 * Animator state behaviour that, partway through the state, disables the moving character's
 * collider and sets its gravity and renderer from bgravity and bvisible, then turns all three back
 * on at a later point.
 */
using UnityEngine;


public class collideroff:StateMachineBehaviour
{

public float fturnofftime;

public float fturnontime;

[HideInInspector, SerializeField]
public bool bgo;

[HideInInspector, SerializeField]
public managecombatmoves movemanager;

public bool bgravity = true;

public bool bvisible = true;

public override void OnStateEnter(Animator animator,AnimatorStateInfo stateInfo,int layerIndex)
{
// bgo arms the turn-off step once per entry; it acts on the movement manager's movingchar rather
// than the animated object itself.
bgo = true;
movemanager = animator.gameObject.GetComponent<charactercombatmovement>().combatmovescript;
}

public override void OnStateUpdate(Animator animator,AnimatorStateInfo stateInfo,int layerIndex)
{
// normalizedTime counts loops of the clip, so with fturnofftime 0.2 and fturnontime 0.8 the
// collider goes off at 20% of the first play and returns at 80%.
if(bgo == true && stateInfo.normalizedTime >= fturnofftime)
{
movemanager.movingchar.GetComponent<Rigidbody>().useGravity = bgravity;
movemanager.movingchar.GetComponent<Collider>().enabled = false;
movemanager.movingchar.GetComponentInChildren<Renderer>().enabled = bvisible;
bgo = false;
}
// This runs on every update once past fturnontime, repeating the restore each frame; if
// fturnontime is not above fturnofftime, both steps fire in the same update.
if(bgo == false && stateInfo.normalizedTime >= fturnontime)
{
movemanager.movingchar.GetComponent<Rigidbody>().useGravity = true;
movemanager.movingchar.GetComponent<Collider>().enabled = true;
movemanager.movingchar.GetComponentInChildren<Renderer>().enabled = true;
}
}
}
