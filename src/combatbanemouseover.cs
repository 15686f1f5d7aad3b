using UnityEngine;


/// <summary>
/// NGUI hover handler that previews a bane in the combat GUI.
/// </summary>
public class combatbanemouseover:MonoBehaviour
{

[HideInInspector, SerializeField]
public combatbane banedata;

public managecombatgui guiscript;

public bool bispcbane;

public combatbanemouseover()
{
}

private void OnHover(bool bisOver)
{
#line 10
walkmaster.bisOvergui = bisOver;
#line 12
banepreview(bisOver);
}

public void banepreview(bool bisOver)
{
#line 16
// A bane that is unset skips the preview without error.
if(banedata)
{
#line 18
guiscript.banemousover(banedata,bisOver,bispcbane);
}
}
}
