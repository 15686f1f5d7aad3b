/*
 * Button for one PC: a click selects that PC through walkmaster, hovering sets the over-GUI flag,
 * and the tooltip shows the PC's name.
 */
using UnityEngine;


public class clickpcbutton:MonoBehaviour
{

public GameObject ocontrol;

public GameObject opc;

private walkmaster walkscript;

private void Start()
{
walkscript = ocontrol.GetComponent<walkmaster>();
}

private void OnHover(bool bisOver)
{
walkmaster.bisOvergui = bisOver;
}

private void OnClick()
{
// While the intrigue tutorial flag is set, the click leaves the selection alone and switches on
// the toggle of the active PC's own select button.
if(intriguetutemaster.bisintute == false)
{
walkscript.selectpc(opc);
}
else
{
walkingpc walkscript = walkmaster.oactivepc.GetComponent<walkingpc>();
GameObject opcbutton = walkscript.opcselectbutton;
opcbutton.GetComponent<UIToggle>().value = true;
}
}

private void OnTooltip(bool show)
{
if(show)
{
UITooltip.Show(opc.name);
}
else
{
UITooltip.Show(null);
}
}
}
