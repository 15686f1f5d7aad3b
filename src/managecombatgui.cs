/*
 * Fills the combat HUD labels and portraits for the selected PC and NPC. While the pointer is over
 * a power or bane button it swaps in that item's text, and restores the default character text
 * when the pointer leaves. PC text comes from basepcinfo and the combat sheet, NPC text from
 * basenpcinfo, and power text from combatmaster's button arrays chosen by the current phase.
 */
using UnityEngine;

public class managecombatgui : MonoBehaviour {

	private combatmaster combatscript;
	public UILabel pcname;
	public UILabel pcbox1;
	public UILabel pcbox2;
	public UILabel npcname;
	public UILabel npcdesc;
	public UILabel npcattack1;
	public UILabel npcattack2;
	public UITexture pcportrait;
	public UITexture npcportrait;

	private void Start() 
	{
		combatscript=gameObject.GetComponent<combatmaster>();
	}
	
	private void Update()
	{
	}

	/// <summary>
	/// Leaving a button restores the details of walkmaster's selected PC.
	/// </summary>
	public void powerbuttonmouseover(int ibutton, Buttontypes buttontype, bool bisover)
	{
		if(bisover)
		{pcpowerdetails(ibutton,buttontype);}
		else
		{
			charactercombatsheet currentpc=walkmaster.oselectedpc.GetComponent<charactercombatsheet>();
			pcguidetails(currentpc);	
		}
	}
	/// <summary>
	/// bispc picks the panel: PC bane text replaces both PC boxes, and NPC bane text replaces both
	/// NPC attack labels.
	/// </summary>
	public void banemousover(banedata thisbane, bool bisover, bool bispc)
	{//gui call from managebanebuttons
		if(bisover)
		{
			if(bispc)
			{pcbanedetails(thisbane);}
			else
			{npcbanedetails(thisbane);}
		}
		else
		{
			if(bispc)
			{
				charactercombatsheet currentpc=walkmaster.oselectedpc.GetComponent<charactercombatsheet>();
				pcguidetails(currentpc);	
			}
			else
			{
				charactercombatsheet currentnpc=walkmaster.oselectednpc.GetComponent<charactercombatsheet>();
				npcguidetails(currentnpc);	
			}
		}
	}

	public void pcguidetails(charactercombatsheet currentpc)
	{//sets default PC info
		basepcinfo bsepc=currentpc.GetComponent<basepcinfo>();
		pcportrait.mainTexture=bsepc.txpcportrait;
		pcname.text=bsepc.spcname;
		pcbox1.text=bsepc.spcbsedescript;
		pcbox2.text=("Hit Points: "+currentpc.ihitpoints+" Level "+currentpc.ilevel+"\n Defence: "+currentpc.idefence+" Accuracy: "+currentpc.iaccuracy+"\n Stealth/Challenge: "+currentpc.iaggro); 
		// If the shown PC is not the active mover, the description gains a bold notice in front.
		if(walkmaster.oselectedobject!=walkmaster.oactivemover)
		{//if this isn't the current acting character notify
			pcbox1.text="[b]Not their turn![/b] \n"+bsepc.spcbsedescript;
		}
	}

	public void npcguidetails(charactercombatsheet currentnpc)
	{//sets default NPC info
		basenpcinfo bsenpc=currentnpc.GetComponent<basenpcinfo>();
		npcportrait.mainTexture=bsenpc.txpcportrait;
		npcname.text=bsenpc.snpcname;
		npcdesc.text=bsenpc.snpcbasedescript;
		npcattack1.text=("Hit Points: "+currentnpc.ihitpoints+" Level "+currentnpc.ilevel);
		npcattack2.text=("Defence: "+currentnpc.idefence+" Accuracy: "+currentnpc.iaccuracy+"\n Stealth/Challenge: "+currentnpc.iaggro); 
		// The NPC path also refreshes that character's bane display through combatmaster.
		combatscript.refreshcharacterbanes(currentnpc.gameObject);
	}
	
	public void pcbanedetails(banedata thisbane)
	{//gives bane name and description if hovering
		pcbox1.text=thisbane.sbanename;
		pcbox2.text=thisbane.sbanedescription;
	}

	public void npcbanedetails(banedata thisbane)
	{//gives bane name and description if hovering
		npcattack1.text=thisbane.sbanename;
		npcattack2.text=thisbane.sbanedescription;
	}

	public void pcpowerdetails(int ibutton, Buttontypes buttontype)
	{//pcbox1 shows the attack name and shortdesc and pcbox2 shows the attack quote, if applicabale
		// During movement phases only attack buttons map to powers, and in ChooseAttack boosters
		// do as well. ibutton must index the matching button array.
		Combatphase cphase =combatmaster.cphase;
		combatpower infoannouncer=null;
		if(cphase==Combatphase.ChooseMovement || cphase==Combatphase.MoveAfterAttack)
		{
			if(buttontype==Buttontypes.Attack&& buttontype==Buttontypes.Attack)
			{
				infoannouncer=combatscript.attacksonbuttons[ibutton];						
			}
		}
		if(cphase==Combatphase.ChooseAttack)
		{
			if(buttontype==Buttontypes.Attack)
			{
				infoannouncer=combatscript.attacksonbuttons[ibutton];
			}
			if(buttontype==Buttontypes.Booster)
			{
				infoannouncer=combatscript.boostersonbuttons[ibutton];
			}			
		}
		// With no power found, the fixed text for a matching action button type is shown; any
		// other type leaves the labels unchanged.
		if(infoannouncer!=null)
		{
			pcbox1.text=(infoannouncer.sname+"\n "+infoannouncer.sshortdesc);
			pcbox2.text=(infoannouncer.sflavquote);
		}
		else
		{
			if(buttontype==Buttontypes.AttackFirst)
			{
				pcbox1.text="Attack Before Moving";
				pcbox2.text="Melee characters can make their attact action before their move action if they choose to.";
			}
			if(buttontype==Buttontypes.Phaseover)
			{
				pcbox1.text="End this action";
				pcbox2.text="This will end your current action, and possibly your turn.";
			}
			if(buttontype==Buttontypes.MoveFirst)
			{
				pcbox1.text="Move before Attacking";
				pcbox2.text="Melee characters can make their attact action before their move action, or vice versa.";
			}
			if(buttontype==Buttontypes.MoveInstead)
			{
				pcbox1.text="Extra Move";
				pcbox2.text="Forgo your attack to take an extra move action.";
			}

		}
	}
}
