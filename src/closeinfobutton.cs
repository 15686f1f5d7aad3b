using UnityEngine;


public class closeinfobutton:MonoBehaviour
{

public GameObject infowindow;

public closeinfobutton()
{
}

private void OnClick()
{
#line 7
infowindow.SetActive(false);
}

private void OnHover(bool bisOver)
{
#line 10
// Reports hover so clicks over the info window don't pass into the world.
walkmaster.bisOvergui = bisOver;
}
}
