using UnityEngine;
using System.Collections;

public class destroyparticleontarget : destroycombatparticle
{
    [HideInInspector]
    public Vector3 vtarget;

    void Start()
    {
        // The reaction time is the flight time: the hit lands when the projectile does.
        StartCoroutine(flytotarget(freactiontime));
    }

    IEnumerator flytotarget(float fflytime)
    {
        Vector3 vstart = transform.position;
        float ftime = 0f;
        while (ftime < fflytime)
        {
            ftime += Time.deltaTime;
            transform.position = Vector3.Lerp(vstart, vtarget, ftime / fflytime);
            yield return null;
        }
        transform.position = vtarget;
        combatscript.attacksfxhit();
        DestroyObject(gameObject);
    }
}
