/*
 * Extends the base five-slot bane handling for combat. Adding or removing a bane also runs that
 * bane's RemoveBane or AddBane clauses against the holder's combat sheet, using the combatmaster
 * on the same object for the acting combatant and phase.
 */
using UnityEngine;

public class managecombatbanes: managebanes
{
	private combatmaster combatscript;

	private void Awake()
	{
		combatscript=gameObject.GetComponent<combatmaster>();
	}

	public override void addbane(characterbasesheet targetssheet, banedata banetoadd)
	{
		int i=0;
		charactercombatsheet charsheet=targetssheet.GetComponent<charactercombatsheet>();
		// The base shift overwrites slot 4, so that bane's RemoveBane clauses run first, with no
		// combatant passed. Clause loops stop at the first empty entry.
		if(targetssheet.banelist[4]!=null)
		{
			i=0;
			combatbane oldbane=targetssheet.banelist[4] as combatbane;
			while(i<oldbane.clauselist.Length && oldbane.clauselist[i]!=null)
			{//run remove clause if any exist
				oldbane.clauselist[i].checkclause(ClauseTypes.RemoveBane,charsheet,null, combatmaster.cphase);
				i++;
			}
		}
		base.addbane(targetssheet, banetoadd);
		combatbane newbane=banetoadd.GetComponent<combatbane>();
		{
			i=0;
			while(i<newbane.clauselist.Length && newbane.clauselist[i]!=null)
			{//run add clause if any exist
				newbane.clauselist[i].checkclause(ClauseTypes.AddBane,charsheet,combatscript.currentcombatant, combatmaster.cphase);
				i++;
			}
		}	
	}

	public override void removebane(characterbasesheet targetssheet, int iindextoremove, banedata baneremoved)
	{
		base.removebane(targetssheet, iindextoremove, baneremoved);//process external cleanup
		// Clauses run after the base list has closed up, and the character's bane display is
		// refreshed last.
		combatbane thisbane=baneremoved.GetComponent<combatbane>();
		charactercombatsheet charsheet=targetssheet.GetComponent<charactercombatsheet>();
		for(int i=0;i<thisbane.clauselist.Length && thisbane.clauselist[i]!=null;i++)
		{//run remove clause if any exist
			thisbane.clauselist[i].checkclause(ClauseTypes.RemoveBane,charsheet,combatscript.currentcombatant, combatmaster.cphase);
		}
		combatscript.refreshcharacterbanes(targetssheet.gameObject);
	}
}
