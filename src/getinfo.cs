using UnityEngine;

public class getinfo : MonoBehaviour {

	private int buttonvalue;
	private string sstring;
	
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Only values 1 to 3 set the result; anything else returns the string from the last call, or
	/// null the first time.
	/// </summary>
	public string MyFunc(int buttonvalue, string barry)
	{
		if(buttonvalue == 1)
		{
			sstring="one" + barry;
		}
		
		if(buttonvalue == 2)
			
		{
			sstring="two" + barry;
		}
		
		if(buttonvalue == 3)
		{
			sstring="three" + barry;
		}

		return sstring;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
