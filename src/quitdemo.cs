/*
 * GUI button that quits the application on click and reports hover to walkmaster.
 */
using UnityEngine;

public class quitdemo : MonoBehaviour {
	
	void OnClick () {
		Application.Quit();
	}
	
	void OnHover (bool bisOver)
    {
        walkmaster.bisOvergui = bisOver;
    }
}
