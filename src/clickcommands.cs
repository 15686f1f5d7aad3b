/*
 * Receives Clickdone from the three command buttons, shows the changed background, records which
 * button was pressed and shows only that button's label.
 */
using UnityEngine;


public class clickcommands:MonoBehaviour
{

public GameObject c1;

public GameObject c2;

public GameObject c3;

public GameObject label1;

public GameObject label2;

public GameObject label3;

public GameObject changebg;

/// <summary>
/// Static, so one value is shared by every instance; it keeps its previous value when the clicker
/// matches none of c1 to c3.
/// </summary>
private static int commandclicked;

private void Clickdone(GameObject clicker)
{
changebg.SetActive(true);
// The three checks are independent, so if one object filled two slots the later block would win.
if(clicker == c1)
{
commandclicked = 1;
label1.SetActive(true);
label2.SetActive(false);
label3.SetActive(false);
}
if(clicker == c2)
{
commandclicked = 2;
label2.SetActive(true);
label1.SetActive(false);
label3.SetActive(false);
}
if(clicker == c3)
{
commandclicked = 3;
label3.SetActive(true);
label1.SetActive(false);
label2.SetActive(false);
}
print("button clicked" + commandclicked);
}
}
