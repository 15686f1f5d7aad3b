/*
 * Display data for a PC. Awake uses the GameObject's name when spcname is left empty.
 */
using UnityEngine;

public class basepcinfo : MonoBehaviour {
    public Texture txpcportrait;
    public string spcbsedescript;
    public string spccombatdescript;
    public string spcname;

    void Awake()
    {
        if (spcname == string.Empty)
        {
            spcname = gameObject.name;
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
