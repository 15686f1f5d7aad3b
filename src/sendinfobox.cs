/*
 * On click, passes buttonvalue and barry to the getinfo component on otarget and prints what it
 * returns.
 */
using UnityEngine;

public class sendinfobox : MonoBehaviour {

	public int buttonvalue;

	public string barry;

	public GameObject otarget;

	private string moo;

	void OnClick()

	{

		getinfo olala = otarget.GetComponent<getinfo>();

		moo = olala.MyFunc(buttonvalue, barry);

		print(moo);

	}
}
