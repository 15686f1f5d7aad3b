using UnityEngine;

public class creaturetypes : MonoBehaviour {
    public WeaponTypes[] ExceptionWeaponTypes = new WeaponTypes[0];
    public GameObject[] ParticleByException = new GameObject[0];

    /// <summary>
    /// ExceptionWeaponTypes and ParticleByException are matched by index. A weapon type this
    /// creature has no exception for gives null, so the weapon's own particle is used.
    /// </summary>
    public GameObject creatureexception(WeaponTypes thisweapontype)
    {
        for (int i = 0; i < ExceptionWeaponTypes.Length; i++)
        {
            if (thisweapontype == ExceptionWeaponTypes[i])
            {
                return ParticleByException[i];
            }
        }
        return null;
    }
}
