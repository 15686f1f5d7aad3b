/*
 * Each frame, pressing Escape sets the text of olabel's UILabel to a fixed string.
 */
using UnityEngine;

public class testlabelchange : MonoBehaviour {

	public GameObject olabel;
	void Update() 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		    UILabel TheLabel = olabel.GetComponent<UILabel>();
		    TheLabel.text="BOOYAH";
		}
		
	}
}
