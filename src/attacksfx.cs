/*
 * Inspector data for an attack's effects. Primary hits, secondary hits and boon reactions each
 * have four parallel arrays indexed by hit: the time, the animation, the hit fx and the hit type.
 */
using UnityEngine;

public class attacksfx : MonoBehaviour {
    public float frotationoffset;
    public int iattackanimation;
    public GameObject oattackparticle;
    public GameObject oattackboom;
    
    public float[] fprimaryhittime = new float[1];
    public int[] iprimaryhitanimation = new int[1];
    public attackhitfx[] primaryhitfx = new attackhitfx[1];
    public AttackHitTypes[] primaryyhittype = new AttackHitTypes[1];

    public float[] fsecondaryhittime = new float[1];
    public int[] isecondaryhitanimation = new int[1];
    public attackhitfx[] secondaryhitfx = new attackhitfx[1];
    public AttackHitTypes[] secondaryhittype = new AttackHitTypes[1];

    public float[] fboontime = new float[1];
    public int[] iboonreaction = new int[1];
    public attackhitfx[] boonhitfx = new attackhitfx[1];
    public AttackHitTypes[] boonhittype = new AttackHitTypes[1];

    /// <summary>
    /// Starts empty, unlike the other arrays, which start with one entry.
    /// </summary>
    public bool[] bFMhit = new bool[0];
}
