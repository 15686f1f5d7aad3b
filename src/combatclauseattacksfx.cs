/*
 * Clause that, when fired, spawns a copy of oparticle at the attacker's position and rotation and
 * logs it; target, phase and type are ignored.
 */
using UnityEngine;


public class combatclauseattacksfx:combatclause
{

public GameObject oparticle;

public override void fireclause(charactercombatsheet target,charactercombatsheet attacker,Combatphase currentphase,ClauseTypes type)
{
Instantiate(oparticle,attacker.transform.position,attacker.transform.rotation);
print("SUCCESS! THE CLAUSE SUBTYPE combatclauseattacksfx HAS FIRED!");
}
}
