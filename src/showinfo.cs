/*
 * GUI button that shows infowindow on click and reports hover to walkmaster.
 */
using UnityEngine;

public class showinfo : MonoBehaviour {
	
	public GameObject infowindow;
	
	void OnClick () {
		infowindow.SetActive(true);
	}
	
	void OnHover (bool bisOver)
    {
        walkmaster.bisOvergui = bisOver;
    }
}
