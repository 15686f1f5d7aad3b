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
/// Static, so every instance shares the last chosen command (1, 2 or 3).
/// </summary>
private static int commandclicked;

public clickcommands()
{
}

private void Clickdone(GameObject clicker)
{
#line 15
// The background is shown on any click, even one from an object that is none of the three buttons.
changebg.SetActive(true);
#line 16
// Only the label of the clicked button stays active; the other two are hidden.
if(clicker == c1)
{
#line 18
commandclicked = 1;
#line 19
label1.SetActive(true);
#line 20
label2.SetActive(false);
#line 21
label3.SetActive(false);
}
#line 25
if(clicker == c2)
{
#line 27
commandclicked = 2;
#line 28
label2.SetActive(true);
#line 29
label1.SetActive(false);
#line 30
label3.SetActive(false);
}
#line 33
if(clicker == c3)
{
#line 35
commandclicked = 3;
#line 36
label3.SetActive(true);
#line 37
label1.SetActive(false);
#line 38
label2.SetActive(false);
}
#line 41
// If the clicker matches no button, this prints the previous command number unchanged.
print("button clicked" + (commandclicked));
}
}
