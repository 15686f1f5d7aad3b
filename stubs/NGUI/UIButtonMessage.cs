// Stand-in for NGUI's UIButtonMessage: a click on the object sends the named message to the
// target object (to the object itself when no target is set), with the clicked object as argument.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (enabled) (target ? target : gameObject).SendMessage(functionName, gameObject);
	}
}
