/*
 * Describes a bane: its picture, text and duration, plus four lists of other banes grouped by how
 * they relate to it.
 */
using UnityEngine;

public class banedata : MonoBehaviour {
    public Texture tbanepic;
    public string sbanedescription;
    public string sbanename; //typically is just gameobject.name, defined in awake, provided for clarity
    public int iduration = 99;


    public banedata[] negatebanes = new banedata[6];
    public banedata[] replacebanes = new banedata[6];
    public banedata[] powerupbanes = new banedata[6];
    public banedata[] upgradebanes = new banedata[6];

    /// <summary>
    /// Fills in the name only when the inspector left it empty, so a name set in the inspector is
    /// kept.
    /// </summary>
    void Awake()
    {
        if(sbanename == string.Empty)
        {
        sbanename = gameObject.name;
        }
    }

}
