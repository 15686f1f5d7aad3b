/*
 * Hides the info window on click and reports hover to walkmaster's over-GUI flag.
 */
using UnityEngine;


public class closeinfobutton:MonoBehaviour
{

public GameObject infowindow;

private void OnClick()
{
infowindow.SetActive(false);
}

private void OnHover(bool bisOver)
{
walkmaster.bisOvergui = bisOver;
}
}
