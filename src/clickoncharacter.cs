using UnityEngine;


public class clickoncharacter:MonoBehaviour
{

public GameObject opcselectbutton;

private walkmaster walkscript;

private bool bispc;

public clickoncharacter()
{
}

private void Awake()
{
#line 9
// Requires an object named U1 carrying walkmaster in the scene, or Awake throws.
walkscript = GameObject.Find("U1").GetComponent<walkmaster>();
#line 11
// The tag is read once here, so changing it later does not change which select call is used.
if(base.gameObject.tag == "PC")
{
#line 13
bispc = true;
}
}

private void OnClick()
{
#line 18
if(bispc == true)
{
#line 20
walkscript.selectpc(base.gameObject);
}
else
{
#line 23
walkscript.selectnpc(base.gameObject);
}
}
}
