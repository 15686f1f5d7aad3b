/*
 * Hover handler on a bane icon: it sets the over-GUI flag and asks the combat GUI to show or clear
 * that bane's preview.
 */
using UnityEngine;


public class combatbanemouseover:MonoBehaviour
{

[HideInInspector, SerializeField]
public combatbane banedata;

public managecombatgui guiscript;

public bool bispcbane;

private void OnHover(bool bisOver)
{
walkmaster.bisOvergui = bisOver;
banepreview(bisOver);
}

public void banepreview(bool bisOver)
{
// Does nothing while no bane is assigned.
if(banedata)
{
guiscript.banemousover(banedata,bisOver,bispcbane);
}
}
}
