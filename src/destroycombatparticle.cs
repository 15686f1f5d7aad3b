/*
 * Shared timings and combat master link for combat particle scripts.
 */
using UnityEngine;

public class destroycombatparticle : MonoBehaviour
{
    public float ftrashtime;
    /// <summary>
    /// destroyparticleontarget uses this as its flight time before the hit.
    /// </summary>
    public float freactiontime;

    [HideInInspector]
    public combatmaster combatscript;
}
