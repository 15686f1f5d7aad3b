/*
 * Passes a click on a character to the walkmaster on the object named U1, as a PC selection if
 * tagged PC, otherwise as an NPC selection.
 */
using UnityEngine;


public class clickoncharacter:MonoBehaviour
{

public GameObject opcselectbutton;

private walkmaster walkscript;

private bool bispc;

private void Awake()
{
walkscript = GameObject.Find("U1").GetComponent<walkmaster>();
// The tag is read once here, so a later tag change does not change the route.
if(gameObject.tag == "PC")
{
bispc = true;
}
}

private void OnClick()
{
if(bispc == true)
{
walkscript.selectpc(gameObject);
}
else
{
walkscript.selectnpc(gameObject);
}
}
}
