/*
 * A click sends Clickdone to target, passing this object as the sender.
 */
using UnityEngine;


public class clickboop:MonoBehaviour
{

public GameObject target;

private void OnClick()
{
target.SendMessage("Clickdone",gameObject);
print(target);
}
}
