using UnityEngine;

/// <summary>
/// A zone an attack leaves on its cells. The per-style arrays are parallel to attackstyles.
/// </summary>
public class combatzonescript : MonoBehaviour
{
    //rounds the zone lasts
    public int iduration;
    //turns its cells into Zone cells nobody can walk
    public bool bblockingzone;
    //a cell clears once someone steps on it
    public bool bfragile;
    //how long after the hit the zone particles appear
    public float fwaittime;
    //zone area when it differs from the attack's area
    public combataoe optionalzoneaoe;
    //clauses fired on whoever enters the zone
    public combatclause[] clauselist = new combatclause[0];
    public FightingStyles[] attackstyles = new FightingStyles[1];
    //one particle on each cell
    public GameObject[] ZoneParticleByStyle = new GameObject[1];
    //one flat particle over the whole zone, left empty when the zone has none
    public GameObject[] ZoneSingleParticleByStyle = new GameObject[0];

    /// <summary>
    /// Falls back to the first particle when no style matches.
    /// </summary>
    public GameObject findzoneparticlesbystyle(FightingStyles attackerstyle)
    {
        for (int i = 0; i < attackstyles.Length; i++)
        {
            if (attackerstyle == attackstyles[i])
            {
                return ZoneParticleByStyle[i];
            }
        }
        return ZoneParticleByStyle[0];
    }

    /// <summary>
    /// Null when the zone has no flat particle, so each cell gets its own.
    /// </summary>
    public GameObject findzonesingleparticlesbystyle(FightingStyles attackerstyle)
    {
        if (ZoneSingleParticleByStyle.Length == 0)
        {
            return null;
        }
        for (int i = 0; i < attackstyles.Length; i++)
        {
            if (attackerstyle == attackstyles[i])
            {
                return ZoneSingleParticleByStyle[i];
            }
        }
        return ZoneSingleParticleByStyle[0];
    }
}
