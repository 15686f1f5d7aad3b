/*
 * Copies the hover state of its GUI object into walkmaster's shared bisOvergui flag.
 */
using UnityEngine;

public class mousovergui : MonoBehaviour {
	
	void OnHover (bool bisOver)
    {
        	walkmaster.bisOvergui = bisOver;
    }
}
