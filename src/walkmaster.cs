using UnityEngine;

/// <summary>
/// Shared play modes; walkmaster starts in Combat.
/// </summary>
public enum Playstate {
	Setup,
	WalkTalk,
	Combat,
	Aventure,
	Intrigue
}


public class walkingpc : MonoBehaviour{

	public GameObject opcselectbutton;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}


/// <summary>
/// Central party controller: fills the character buttons and routes selection to combat or
/// dialogue.
/// </summary>
public class walkmaster : MonoBehaviour {

	/// <summary>
	/// Filled in order; the first null ends the party list, so any entries after a gap are ignored.
	/// </summary>
	public GameObject[] opcs=new GameObject[5];
	/// <summary>
	/// Must have at least as many entries as opcs has non-null characters.
	/// </summary>
	public GameObject[] opcbuttons=new GameObject[5];

	/// <summary>
	/// Statics keep one selection shared across scenes and scripts; a second walkmaster overwrites
	/// them.
	/// </summary>
	public static GameObject oactivepc;
	public static GameObject oactivemover;

	public static GameObject oselectedobject;	
	public static GameObject oselectednpc;
	public static GameObject oselectedpc;

	public static bool bsolomode;
	public static bool bisOvergui;
	public static Vector3 vfocus;
	public static bool bviewfixed;

	public int ibuttoncount;
	public combatmaster combatscript;
	public static Playstate pstate;



	// Use this for initialization
	void Awake () {

		Debug.Log("WALKMASTER START FUNCTION FIRING <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<");


		// Looked up by exact object name; if it is absent combatscript stays null and combat calls
		// would throw.
		GameObject combatopms = GameObject.Find("C1 Combat Master");

		if(combatopms!=null){
			combatscript=combatopms.GetComponent<combatmaster>();
		}

		

		pstate=Playstate.Combat;
		bisOvergui=false;

		ibuttoncount=0;
		// opcs[0] must be set, or reading its transform throws.
		oactivepc=opcs[0];
		oactivemover=opcs[0];
		vfocus=oactivepc.transform.position;
		// Reads opcs[0] even when the array is empty, which would throw before the loop check
		// runs.
		GameObject oopc=opcs[ibuttoncount];
		// Stops at the first null or at the end of the array; buttons past the count stay as
		// authored.
		while(oopc!=null && ibuttoncount<opcs.Length){

			oopc=opcs[ibuttoncount];
			if(oopc==null){
				break;
			}
			//load the names into the pc buttons we just made visible
			Debug.Log("WALKMASTER SETTING UP PC NAME BOXES? <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<");
			// Hidden buttons are shown only for slots that hold a character.
			opcbuttons[ibuttoncount].SetActive(true);
			// Needs a child named Label with a UILabel on the button.
			Transform lbblank=opcbuttons[ibuttoncount].transform.Find("Label");
			UILabel olblname=lbblank.GetComponent<UILabel>();
			clickpcbutton pcbscript=opcbuttons[ibuttoncount].GetComponent<clickpcbutton>();
			// Every party member must carry clickoncharacter; dialoguevalues and clickpcbutton are
			// optional.
			clickoncharacter copcscript=oopc.GetComponent<clickoncharacter>();
			dialoguevalues dvoopc=oopc.GetComponent<dialoguevalues>();
			if(dvoopc){
				// Records the character's party slot so dialogue can map it back to its button.
				dvoopc.icurrentmasterpclistpos=ibuttoncount;
			}
			copcscript.opcselectbutton=opcbuttons[ibuttoncount];
			if(pcbscript){
			   pcbscript.opc=oopc;
			}
			olblname.text=oopc.name;

			// After the loop ibuttoncount equals the number of party members.
			ibuttoncount=ibuttoncount+1;
		}
		
	}
	void Start(){

	}
	
	/// <summary>
	/// Marks the chosen character, ticks its toggle, then tells combat and dialogue in turn.
	/// </summary>
	public void selectpc(GameObject opc){
		
			oselectedobject=opc;

			//We need both types of selected objs, since some actions won't affect both PCs and NPCs
			//for instance, explore only affects PCs, build dialogue maybe only NPCs,potentially
			//some of them affect both, like going into dialogue
			oselectedpc=opc;

			clickoncharacter copcscript=opc.GetComponent<clickoncharacter>();
			GameObject opcselectbutton=copcscript.opcselectbutton;
			UIToggle otogg=opcselectbutton.GetComponent<UIToggle>();
			// Turning the toggle on lets NGUI groups untick the other party buttons.
			otogg.value=true;

			//fire a script depending on what state we are
			if(combatmaster.bisincombat){
				combatscript.selectcombatpc(opc);
			}
			// Normal dialogue always starts the new character at position 0.
			if(statemachinedialogue.bisindialogue && !statemachinedialogue.bisintrigue){
				statemachinedialogue ioscript=gameObject.GetComponent<statemachinedialogue>();
				ioscript.newpc(opc,0);
			}
			// Intrigue uses the character's own stored array position, so a dialoguevalues
			// component is required.
			if(statemachinedialogue.bisintrigue){
				statemachinedialogue ioscript=gameObject.GetComponent<statemachinedialogue>();
				dialoguevalues dvpc=opc.GetComponent<dialoguevalues>();
				int iarraypos=dvpc.iintriguearraypos;
				ioscript.newpc(opc,iarraypos);
			}

			// The focus point moves last, after every handler has run.
			vfocus=opc.transform.position;
	
	}

	/// <summary>
	/// Makes an NPC the active mover and selection; in combat it also goes to the combat script.
	/// </summary>
	public void activatenpc(GameObject onpc){

		Debug.Log("activate npc firing");
		oactivemover=onpc;
		oselectedobject=onpc;
		oselectednpc=onpc;

		//fire a script depending on what state we are
		if(combatmaster.bisincombat){
			combatscript.selectcombatnpc(onpc);
		}
		vfocus=onpc.transform.position;
	}

	/// <summary>
	/// Only notes the NPC and shows its sheet in combat, without making it active.
	/// </summary>
	public void selectnpc(GameObject onpc){
		oselectednpc=onpc;
		if(combatmaster.bisincombat){
			// The NPC needs a charactercombatsheet for the detail panel.
			combatscript.guimanagerscript.npcguidetails(onpc.GetComponent<charactercombatsheet>());
		}
	}
}
