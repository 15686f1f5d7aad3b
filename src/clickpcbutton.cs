using UnityEngine;


public class clickpcbutton:MonoBehaviour
{

public GameObject ocontrol;

public GameObject opc;

private walkmaster walkscript;

public clickpcbutton()
{
}

private void Start()
{
#line 9
walkscript = ocontrol.GetComponent<walkmaster>();
}

private void OnHover(bool bisOver)
{
#line 15
// Tells walkmaster the pointer is over GUI, so world clicks can be ignored meanwhile.
walkmaster.bisOvergui = bisOver;
}

private void OnClick()
{
#line 19
// During the tutorial the selection is not changed; the active character's own button is
// re-toggled instead.
if(intriguetutemaster.bisintute == false)
{
#line 21
walkscript.selectpc(opc);
}
else
{
#line 24
// This local shadows the walkmaster field of the same name inside this branch.
walkingpc walkscript = walkmaster.oactivepc.GetComponent<walkingpc>();
#line 25
GameObject opcbutton = walkscript.opcselectbutton;
#line 26
opcbutton.GetComponent<UIToggle>().value = true;
}
}

private void OnTooltip(bool show)
{
#line 31
if(show)
{
#line 33
UITooltip.Show(opc.name);
}
else
{
#line 36
// Passing null hides the tooltip.
UITooltip.Show(null);
}
}
}
