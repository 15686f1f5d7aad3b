/*
 * Forwards mouse hover to the GUI manager and clicks to the combat master, both using this
 * button's index and type.
 */
using UnityEngine;

public class combatbutton : MonoBehaviour
{
    //controls on the controlboard
    public combatmaster combatscript;
    public Buttontypes buttontype;
    public int ibutton;
    public UILabel label;
    public UITexture texture;
    [HideInInspector]
    public managecombatgui guiscript;

    // Use this for initialization
    void Awake()
    {
        GameObject combatmastertest = GameObject.Find("C1 Combat Master");
        if (combatmastertest)
        {
            combatscript = combatmastertest.GetComponent<combatmaster>();
        }
        // If no object named C1 Combat Master exists, this line depends on combatscript having
        // been assigned in the inspector.
        guiscript = combatscript.guimanagerscript;
    }


	void OnHover( bool bisover)
	{
        walkmaster.bisOvergui = bisover;
        guiscript.powerbuttonmouseover(ibutton, buttontype, bisover);
	}
	
	void OnClick()
	{
		// Clicks are dropped while the static controls flag is off.
		if(combatmaster.bcontrolson)
		{
			combatscript.presscombatbutton(ibutton, buttontype);
        }
        
	}
}
