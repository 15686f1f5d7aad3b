/*
 * Shows localized speech balloons when a character enters a bark trigger. Slots 0 to 4 are shared
 * by three parallel arrays: the text key, the bound speaker and a use counter. bark walks the
 * requested slots in order. A PC slot bound to the entering character, or an unbound slot when the
 * entering character has a dialoguehud, shows the balloon over the entering character and stops
 * the walk. A slot bound to a non-PC shows over that speaker and the walk continues. clearcount
 * clears each balloon after two seconds.
 */
using UnityEngine;
using System.Collections;

public class barkmaster : MonoBehaviour {
    public int[] ibarkindex = new int[5];
    public Transform[] tbarkchars = new Transform[5];
    /// <summary>
    /// A slot may show only while its value is below 2, and the value grows only when it is already
    /// above 0. So 0 means unlimited, while 1 shows once, becomes 2, and never shows again.
    /// </summary>
    public int[] ibarkonce = new int [5];


    public void bark(int[] ibarks, Transform tcharacter)
    {
     //bark will find either one or more instances of fading text to display during bark check
        
        for (int ib = 0; ib < ibarks.Length; ++ib)
        {

            // Each value in ibarks indexes all three arrays, so it must lie within their bounds, 0
            // to 4 at the default sizes.
            if (tbarkchars[ibarks[ib]] && tbarkchars[ibarks[ib]].gameObject.tag == "PC" && ibarkonce[ibarks[ib]] <2 && tbarkchars[ibarks[ib]] == tcharacter)
            {
                if (ibarkonce[ibarks[ib]] > 0)
                {
                    ibarkonce[ibarks[ib]] = ibarkonce[ibarks[ib]] + 1;
                }
                print("PC BARKING NOWWWWWWWWWWWWWWWWWWWWWWWWWWW: " + tcharacter.name);
            dialoguehud hudscript = tcharacter.GetComponent<dialoguehud>();
            objecttooltip hudlocscript;
            hudlocscript = hudscript.omyhud.GetComponent<objecttooltip>();
            // The number stored in ibarkindex is turned into a string and used as the Localization
            // key.
            string schitchat = Localization.Get(ibarkindex[ibarks[ib]].ToString());
            hudlocscript.showbaloon(schitchat);
                StartCoroutine(clearcount(hudlocscript));
                // At most one balloon over the entering character per call; the remaining slots
                // are skipped.
                break;
            }
            
            // Slot with no character: the entering character speaks it, if it has a HUD.
            if(!tbarkchars[ibarks[ib]] && ibarkonce[ibarks[ib]] < 2 && tcharacter.GetComponent<dialoguehud>())
            {
                if (ibarkonce[ibarks[ib]] > 0)
                {
                    ibarkonce[ibarks[ib]] = ibarkonce[ibarks[ib]] + 1;
                }
                print("PC BARKING NOWWWWWWWWWWWWWWWWWWWWWWWWWWW: " + tcharacter.name);
                dialoguehud hudscript = tcharacter.GetComponent<dialoguehud>();
                objecttooltip hudlocscript;
                hudlocscript = hudscript.omyhud.GetComponent<objecttooltip>();
                string schitchat = Localization.Get(ibarkindex[ibarks[ib]].ToString());
                hudlocscript.showbaloon(schitchat);
                StartCoroutine(clearcount(hudlocscript));
                break;
            }


            // This branch has no break, so several non-PC speakers can each show a balloon in the
            // same call.
            if (tbarkchars[ibarks[ib]] && tbarkchars[ibarks[ib]].gameObject.tag != "PC" && ibarkonce[ibarks[ib]] < 2)
            {
                if (ibarkonce[ibarks[ib]] > 0)
                {
                    ibarkonce[ibarks[ib]] = ibarkonce[ibarks[ib]] + 1;
                }
                print("NPC BARKING NOWWWWW");
                Transform tspeaker = tbarkchars[ibarks[ib]];
                dialoguehud hudscript = tspeaker.GetComponent<dialoguehud>();
                objecttooltip hudlocscript;
                hudlocscript = hudscript.omyhud.GetComponent<objecttooltip>();
                string schitchat = Localization.Get(ibarkindex[ibarks[ib]].ToString());
                hudlocscript.showbaloon(schitchat);
                StartCoroutine(clearcount(hudlocscript));
            }

        }

    }

    public IEnumerator clearcount(objecttooltip hudlocscript)
    {
        // WaitForSeconds follows scaled game time, so the delay stretches if the time scale drops.
        yield return new WaitForSeconds(2.0f);
        hudlocscript.clearbaloon(false);

    }





}
