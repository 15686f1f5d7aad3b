/*
 * Display data for an NPC. Awake uses the GameObject's name when snpcname is left empty.
 */
using UnityEngine;

public class basenpcinfo : MonoBehaviour {
    public Texture txpcportrait;
    public string snpcbasedescript;
    public string snpccombatdescript1;
    public string snpccombatdescript2;
    public string snpcname;

    void Awake()
    {
        if (snpcname == string.Empty)
        {
            snpcname = gameObject.name;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
