/*
 * Stores the clicked state number in a static field shared by all instances and prints it.
 */
using UnityEngine;

public class whatstate : MonoBehaviour {

	public static int iwhatstate;
	
	public void Clickdone(int state)
	{
		iwhatstate=state;
		print(iwhatstate);
	}
}
