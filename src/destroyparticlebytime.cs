/*
 * Tells the combat master the attack hit after freactiontime, then destroys the particle object
 * after ftrashtime.
 */
using UnityEngine;
using System.Collections;

public class destroyparticlebytime : destroycombatparticle
{


    void Start()
    {
        // Destroying the object stops its pending coroutines, so the hit call must not wait
        // longer. For example, a reaction of 2 with a trash time of 1.5 becomes 1.5.
        if (ftrashtime < freactiontime)
        {
            Debug.Log("REACTION TIME TOO SLOW! ATTACK ARTICLE OBJECT WOULD GET TRASHED FIRST!!");
            freactiontime = ftrashtime;
        }
        StartCoroutine(waitthenreact(freactiontime));
        StartCoroutine(waitthendelete(ftrashtime));

    }

    IEnumerator waitthenreact(float fwaittime)
    {
        yield return new WaitForSeconds(fwaittime);
        combatscript.attacksfxhit();
    }

    IEnumerator waitthendelete(float fwaittime)
    {
        yield return new WaitForSeconds(fwaittime);
        DestroyObject(gameObject);
    }
}
