/*
 * A trigger volume that asks the barkmaster on its parent object to show its list of bark slots
 * when any collider enters.
 */
using UnityEngine;
using System.Collections;

public class barkscript : MonoBehaviour {
    public int[] ibarks = new int[5];
    bool bdidntbarkyet = true;
    public bool bbarkonceperentry;


    void OnTriggerEnter (Collider other)
    {
        // With bbarkonceperentry set, a 30-second cooldown follows each bark; without it, every
        // entry barks.
        if (!bbarkonceperentry || bdidntbarkyet)
        {
            // The parent object must carry a barkmaster.
            barkmaster masterscript = gameObject.transform.parent.GetComponent<barkmaster>();
            bdidntbarkyet = false;
            StartCoroutine(barkwait());
            print("BARKING NOW TRIGGERED BY: " + other.name);
            masterscript.bark(ibarks, other.transform);
        }

    }

    IEnumerator barkwait()
    {
        yield return new WaitForSeconds(30.0f);
        bdidntbarkyet = true;
    }
}
