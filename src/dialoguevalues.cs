using UnityEngine;

//what the dialogue needs to know about a pc
public class dialoguevalues : MonoBehaviour {

	public int icurrentmasterpclistpos;		//slot on walkmaster's party list
	public int iintriguearraypos;			//slot on the intrigue array, given by intriguesetup

	//the knacks, one a slot: name, type (critical, supportive, unique) and tags split by commas
	public string[] sknacks=new string[0];
	public string[] sknacktypes=new string[0];
	public string[] sknacktags=new string[0];

	public string[] screeds=new string[0];
	public int icurrentcreed;
}
