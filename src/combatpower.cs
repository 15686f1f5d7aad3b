using UnityEngine;
//do not put this directly onto game world object as it is a skeleton script
//to be used by move and action scripts

public class combatpower : MonoBehaviour
{
	public string sname;
	public string sshortdesc;
	public string sflavquote;
	public Texture txicon;
	
	void Awake ()
	{
        // An empty name falls back to the GameObject's name.
        if (sname==string.Empty)
        {
            sname = gameObject.name;
        }
	}
}
