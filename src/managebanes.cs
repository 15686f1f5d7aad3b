using UnityEngine;

/// <summary>
/// Keeps each character's banes in a five-slot list, newest at slot 0, with a matching duration per
/// slot and a running count.
/// </summary>
public class managebanes : MonoBehaviour {
	
	public void checkbane(banedata banetocheck, GameObject ochar){//checks to see if this bane counters, negates, replaces, enhances, or is worthless
		characterbasesheet targetsheet = ochar.GetComponent<characterbasesheet>();// will be replacedby new bane
		banedata newbane = banetocheck;
		bool banecountered=false;
		bool banerenewed=false;
		bool banereplaced=false;
		// A countered bane is not added below; the flag also stops the upgrade and replace
		// searches for later slots.
		for(int i=0;i<5;i++)
		{
			for (int j=0;j<6;j++)
			{//check post to see if this bane can be countered or resisted
				if(targetsheet.banelist[i] && targetsheet.banelist[i]==banetocheck.negatebanes[j])
				{
					banecountered=true;
					break;
				}
			}
			for (int j=0;j<6  && !banerenewed && !banecountered ;j++)
			{//check post to see if this bane or a bane like it is present
				if(targetsheet.banelist[i] && targetsheet.banelist[i]==banetocheck.powerupbanes[j])
				{
					// Only the first upgrade match is used, so with several matching slots the
					// lowest index wins.
					newbane = banetocheck.upgradebanes[j];//then upgrade bane if that bane can be upgraded
					banerenewed=true;
					break;
				}
			}
			for (int j=0;j<6 && !banereplaced && !banecountered ;j++)
			{//check post to see if bane should replace by any banes
				if(targetsheet.banelist[i] && targetsheet.banelist[i]==banetocheck.replacebanes[j])
				{
					// Removing shifts later slots up, so the bane that moves into slot i is not
					// checked again in this pass.
					removebane(targetsheet,i, targetsheet.banelist[i]);
					banereplaced=true;
					break;
				}
			}
		}
		
		if(!banecountered) addbane(targetsheet, newbane);
		
	}
	
	/// <summary>
	/// The bane in slot 4 is overwritten by the shift; the count stops at five.
	/// </summary>
	public virtual void addbane(characterbasesheet targetsheet, banedata banetoadd ){
		//first drag banes down
		for(int i=3;i>=0;i--)
		{
			targetsheet.banelist[i+1]=targetsheet.banelist[i];
			targetsheet.ibanedurations[i+1]=targetsheet.ibanedurations[i];
		}
		targetsheet.banelist[0] = banetoadd;
		targetsheet.ibanedurations[0] = banetoadd.iduration;
		if(targetsheet.ibanecount<5) targetsheet.ibanecount++;
	}

	public virtual void removebane(characterbasesheet targetssheet, int iindextoremove, banedata baneremoved){
		// Any index above 5 means "search by bane"; findbane returns 9 when the bane is absent,
		// which skips the shift and the clearing.
		if(iindextoremove>5) 
		{//if no index is given search for the index
			iindextoremove=findbane(targetssheet,baneremoved);
		}
		if(iindextoremove<5) targetssheet.ibanecount--;
		for (;iindextoremove<4 && iindextoremove<targetssheet.ibanecount;iindextoremove++)
		{//pull banelist back up
			targetssheet.banelist[iindextoremove]=targetssheet.banelist[iindextoremove+1];
			targetssheet.ibanedurations[iindextoremove]=targetssheet.ibanedurations[iindextoremove+1];
		}
		// Clears the slots from the stop point to the end.
		for (;iindextoremove<5;iindextoremove++)
		{
			targetssheet.banelist[iindextoremove]=null;
			targetssheet.ibanedurations[iindextoremove]=-1;
		}
	}
	
	public int findbane(characterbasesheet targetssheet, banedata banetofind){
		// 9 is the "not found" value that removebane tests for with its greater-than-5 check.
		int ireturnindex=9;
		for (int i=0;i<5;i++)
		{
			if(banetofind==targetssheet.banelist[i])
			{
				ireturnindex=i;
				break;
			}
		}
		return(ireturnindex);
	}

}
