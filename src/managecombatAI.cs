/*
 * Picks an NPC's turn in grid combat by exhaustive search. For the acting combatant it starts a
 * grid check for every attack-and-move pair, or every pair of moves, against every living PC,
 * collects the results in shared parallel buffers, scores them, and issues the winner as grid
 * clicks. Each started check raises iattacksetspassedin and each collate call raises
 * iattacksetspassedout, and a search coroutine waits until the two match before it picks.
 * AIchooseapproach is the entry point, and an attack search that finds nothing worth doing falls
 * back to the approach search. AImovego and AIattackgo act on the stored best choices.
 */
using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;

public class managecombatAI:MonoBehaviour
{
	private combatmaster combatscript;
	private combatgridmain gridscript;

	/// <summary>
	/// Parallel result buffers: entry n of every array describes one option, and itotalattackscount
	/// is the next free index. They start at 1000 entries, the pick methods shrink them to the
	/// number found, and each search grows them back.
	/// </summary>
	private combatattack[] allattacks= new combatattack[1000];
	private gridcellscript[] alltargetcells= new gridcellscript[1000];
	private combatmove[] allmoves= new combatmove[1000];
	private gridcellscript[] alldestinations= new gridcellscript[1000];
	private combatmove[] allsecondmoves= new combatmove[1000];
	private gridcellscript[] allseconddestinations= new gridcellscript[1000];
	/// <summary>
	/// Distance to the target reported with each approach option; lower ranks better when the
	/// earlier tests tie.
	/// </summary>
	private int[] alltargetdistances= new int[1000];

	/// <summary>
	/// Next free slot in the buffers and, once a search ends, the number of options collected.
	/// </summary>
	private int itotalattackscount;
	/// <summary>
	/// Started checks against reported results. A search waits while passedin is greater than
	/// passedout, so each started check needs one collate call or the wait never ends.
	/// </summary>
	private int iattacksetspassedin;
	private int iattacksetspassedout;

	/// <summary>
	/// MoveAttack while an attack plan is being searched or was found, MoveMove for approach plans.
	/// </summary>
	public AiActionTypes thisaiaction=AiActionTypes.MoveMove;
	/// <summary>
	/// Winning choice of the last pick; AImovego and AIattackgo read these fields.
	/// </summary>
	private combatattack bestattack=null;
	private int besttargetdistance=99;
	private gridcellscript besttargetcell=null;
	private combatmove bestmove=null;
	private gridcellscript bestdestination=null;
	private combatmove bestsecondmove=null;
	private gridcellscript bestseconddestination=null;

	private bool bfinalpass=false;

	/// <summary>
	/// The AI methods need a scene object named Grid with a combatgridmain; without one gridscript
	/// stays null.
	/// </summary>
	private void Start()
	{
		combatscript=gameObject.GetComponent<combatmaster>();
		GameObject ogridinfo=GameObject.Find("Grid");
		if(ogridinfo)
		{
			gridscript=ogridinfo.GetComponent<combatgridmain>();
		}
	}

	private void Update()
	{

	}

	//ENTER NPC CHOICE PROCESS
	public void AIchooseapproach()
	{
		// When the grid's AIfindfoes check returns true the attack search runs, otherwise only the
		// approach search.
		if(gridscript.AIfindfoes())
		{
			StartCoroutine(AIfindattacks());
		}
		else
		{
			StartCoroutine(AIfindapproach());
		}
	}

	//PROCESS FOR MOVE-ATTACK PROCESS
	public IEnumerator AIfindattacks()
	{
		// Counters are reset per search, so the attack and approach searches can't both be
		// collecting at once.
		thisaiaction=AiActionTypes.MoveAttack;
		itotalattackscount=0;
		iattacksetspassedin=0;
		iattacksetspassedout=0;
		// Grows the buffers back to 1000 entries after an earlier pick shrank them to its option
		// count.
		System.Array.Resize(ref allattacks, 1000); 
		System.Array.Resize(ref alltargetcells, 1000); 
		System.Array.Resize(ref allmoves, 1000);
		System.Array.Resize(ref alldestinations, 1000);
		
		combatattack[] someattacks= new combatattack[1000];
		gridcellscript[] sometargetcells= new gridcellscript[1000];
		combatmove[] somemoves= new combatmove[1000];
		gridcellscript[] somedestinations= new gridcellscript[1000];
		int i=0;
		int j=0;
		int k=0;
		// The attacker's home cell is the start point passed to every check.
		charactercombatmovement thisattackersmoves=combatscript.currentcombatant.GetComponent<charactercombatmovement>();
		// Only the first booster is used, and damage previews in AIpickattack read it from
		// combatmaster.
		combatscript.currentbooster=combatscript.currentcombatant.boosters[0] as combatbooster;

		// j and k are reset by hand after each inner loop, so every attack × move × PC triple is
		// visited. The PC loop stops at the first empty opcs entry.
		while(i<combatscript.currentcombatant.attacks.Length)
		{//for all NPC attacks
			combatattack thisattack=combatscript.currentcombatant.attacks[i] as combatattack;
			while(j<combatscript.currentcombatant.moves.Length)
			{//for all NPC possible move
				combatmove thismove=combatscript.currentcombatant.moves[j] as combatmove;
				while(k<combatscript.walkscript.opcs.Length && combatscript.walkscript.opcs[k])
				{//for all PC target
					if (!combatscript.walkscript.opcs[k].GetComponent<charactercombatsheet>().bisdead)
					{//if the target isn't dead check this point for attackables
						charactercombatmovement thistargetsloc=combatscript.walkscript.opcs[k].GetComponent<charactercombatmovement>();
						iattacksetspassedin++;
						// The pair being checked is set on combatmaster just before its check
						// starts; after the loop the last pair stays set.
						combatscript.currentmove=thismove;
						combatscript.currentattack=thisattack;
						// All checks are started in one frame, each as its own coroutine.
						StartCoroutine(gridscript.AIcheckattackcombo(thisattackersmoves.homegrid, thistargetsloc.homegrid,thisattack, thismove));
					}
					k++;
				}
				k=0;
				j++;
			}
			j=0;
			i++;
		}
		// Waits frame by frame until every started check has reported through AIcollateattacks.
		while(iattacksetspassedin>iattacksetspassedout)
		{
			yield return null;
		}
		StartCoroutine(AIpickattack());
	}

	public IEnumerator AIcollateattacks(gridcellscript[] newtargetcells, gridcellscript[] newattackercells,combatattack currentattack, combatmove currentmove)
	{//processall of the attack options found;
		// Yields one frame before copying, so results land at least a frame after the call.
		yield return null;
		int i=0;
		// newtargetcells must be at least as long as newattackercells, since both are read at the
		// same index.
		while(i<newattackercells.Length && itotalattackscount<allattacks.Length)
		{//collate results for all possible attackers
			// Results past the 1000-entry buffers are dropped; the check is still counted out.
			allattacks[itotalattackscount]=currentattack;
			allmoves[itotalattackscount]=currentmove;
			alltargetcells[itotalattackscount]=newtargetcells[i];
			alldestinations[itotalattackscount]=newattackercells[i];
			itotalattackscount++;
			i++;
		}
		iattacksetspassedout++;
	}

	private IEnumerator AIpickattack()
	{//if the new attack is the most 'murderous' version -> assign as backup attack
		// Shrinking to the count makes the loop below visit only filled entries.
		System.Array.Resize(ref allattacks, itotalattackscount); 
		System.Array.Resize(ref alltargetcells, itotalattackscount); 
		System.Array.Resize(ref allmoves, itotalattackscount);
		System.Array.Resize(ref alldestinations, itotalattackscount);

		bestattack=null;
		besttargetcell=null;
		bestmove=null;
		bestdestination=null;
		// Best scores start at zero, so an option is picked only if it kills, deals net damage or
		// adds a bane. If none does, besttargetcell stays null and the approach search runs
		// instead.
		int ibestkill=0;
		int ibestbanes=0;		
		int ibestdmg=0;

		yield return null;
		int z=0;
		while(z<allattacks.Length)
		{//check all possible attacks
			combatattack thisattack=allattacks[z];
			combatscript.currentattack=thisattack;
			gridcellscript thiscell=alltargetcells[z];
			// The first target returned is treated as the primary target in every damage and bane
			// check for this option.
			charactercombatmovement[] targets=gridscript.aiscopetargets(thiscell,alldestinations[z],thisattack);
			int ikillcount=0;
			int iallykillcount=0;
			int ibanecount=0;
			int idmgcount=0;
			int i=0;
			charactercombatsheet primarytarget=null;
			if(targets!=null && targets.Length >0 && targets[i] !=null)
			{
				primarytarget=targets[i].GetComponent<charactercombatsheet>();
			}
			bool bnewbest=false;
			bool bfail=false;
			//if moving puts the character in threatened terrain find an attack that is made in melee
			if(alldestinations[z].gridtype== Gridtypes.Threatened || alldestinations[z].gridtype== Gridtypes.ActorThreatened)
			{
				if(!thisattack.buseinmelee){bfail=true;}
			}
			while(targets!=null && i<targets.Length && !bfail)
			{//find out if/how much damage is dealt
				charactercombatsheet thistarget=targets[i].GetComponent<charactercombatsheet>();
				bool bdoprimarydmg=false;
				int idmgpreview=0;
				int ihpleft=thistarget.ihitpoints;
				int ibooster=0;
				// Primary damage is previewed if any primary rule matches, and secondary rules are
				// tried only when none did. With no match idmgpreview stays 0 and ihpleft stays
				// the current hit points.
				for(int j=0;j<thisattack.PrimaryDmgTargets.Length;j++)
				{//for all primary dmg targets
					if(			combatscript.checkdmgsyntax(thistarget, combatscript.currentcombatant,primarytarget,thisattack.PrimaryDmgTargets[j]))
					{
							thistarget.previewdmg(combatscript.currentcombatant.iaccuracy,true,combatscript.currentattack, combatscript.currentbooster, out idmgpreview, out ihpleft);
							bdoprimarydmg=true;
					}
				}
				for(int j=0;!bdoprimarydmg &&j<thisattack.SecondaryDmgTargets.Length;j++)
				{//for all secondary dmg targets if you don't do primaries
					if(			combatscript.checkdmgsyntax(thistarget, combatscript.currentcombatant,primarytarget,thisattack.SecondaryDmgTargets[j]))
					{
							thistarget.previewdmg(combatscript.currentcombatant.iaccuracy,false,combatscript.currentattack,  combatscript.currentbooster, out idmgpreview, out ihpleft);
					}
				}
				// Foe damage counts in full, with overkill trimmed: a preview of 12 with -4 HP
				// left adds 8 and one kill.
				if(thistarget.bispc!=combatscript.currentcombatant.bispc)
				{
					if(ihpleft<=0)
					{
						ikillcount+=1;
						idmgpreview+=ihpleft;
					}
					idmgcount+=idmgpreview;	
				}
				else
				{
					// Ally damage is trimmed the same way, then halved and subtracted: 9 damage
					// with 1 HP left takes away 4, since the integer halving drops the remainder.
					if(ihpleft<=0)
					{
						iallykillcount+=1;
						idmgpreview+=ihpleft;
					}
					idmgpreview/=2;
					idmgcount-=idmgpreview;
				}
				// Counts each of the attack's banes whose AddBane clause would take hold on this
				// target, stopping at the first empty entry.
				for(int j=0;j<thisattack.banelist.Length && thisattack.banelist[j] != null;j++)
				{
					if(thisattack.banelist[j].AIcheckclause(ClauseTypes.AddBane, thistarget, combatscript.currentcombatant, primarytarget, combatmaster.cphase, false)){ibanecount++;}
				}
				i++;
			}
			// Ranked by kills, then net damage, then banes, each tested only on a tie in the one
			// before. With a best of 0 kills, 5 damage and 0 banes, an option with 0 kills, 5
			// damage and 1 bane wins, and one with 1 kill and 2 damage wins outright.
			if(!bfail && ikillcount<ibestkill){bfail=true;}
			if(!bfail && ikillcount>ibestkill){bnewbest=true;}
			if(!bfail && !bnewbest && idmgcount<ibestdmg){bfail=true;}
			if(!bfail && !bnewbest && idmgcount>ibestdmg){bnewbest=true;}
			if(!bfail && !bnewbest && ibanecount<ibestbanes){bfail=true;}
			if(!bfail && !bnewbest && ibanecount>ibestbanes){bnewbest=true;}
			// A full tie keeps the earlier option.
			if(bnewbest)
			{
				bestattack=thisattack;
				besttargetcell=thiscell;
				bestmove=allmoves[z];
				bestdestination=alldestinations[z];
				ibestkill=ikillcount;
				ibestbanes=ibanecount;
				ibestdmg=idmgcount;
			}
			z++;
		}
		print("TEST NPC AI: "+combatscript.currentcombatant+" BEST MOVE: "+bestmove+" BEST DESTINATION: "+bestdestination+" BEST ATTACK: "+bestattack+" AND BEST ATTACK TARGET: "+besttargetcell+" BEST BANES: "+ibestbanes+" BEST DMG: "+ibestdmg);
		if(besttargetcell!=null)
		{
			thisaiaction=AiActionTypes.MoveAttack;
			charactercombatmovement npcmove=combatscript.currentcombatant.GetComponent<charactercombatmovement>();
			// Starts the first move from the NPC's home cell; the attack is issued separately
			// through AIattackgo.
			AImovego(true,npcmove.homegrid);
		}
		else
		{
			thisaiaction=AiActionTypes.MoveMove;
			StartCoroutine(AIfindapproach());
		}
	}

	//NPC MOVE-SELECT PROCESS
	public IEnumerator AIfindapproach()
	{//do we need more approach options?
		// Same pattern as the attack search, but over every ordered pair of moves, and it also
		// clears the second-move and distance buffers.
		thisaiaction=AiActionTypes.MoveMove;
		itotalattackscount=0;
		iattacksetspassedin=0;
		iattacksetspassedout=0;
		System.Array.Resize(ref allattacks, 1000); 
		System.Array.Resize(ref alltargetcells, 1000); 
		System.Array.Resize(ref allmoves, 1000);
		System.Array.Resize(ref alldestinations, 1000);
		System.Array.Resize(ref allsecondmoves, 1000);
		System.Array.Resize(ref allseconddestinations, 1000);
		System.Array.Resize(ref alltargetdistances, 1000);
		
		combatattack[] someattacks= new combatattack[1000];
		gridcellscript[] sometargetcells= new gridcellscript[1000];
		combatmove[] somemoves= new combatmove[1000];
		gridcellscript[] somedestinations= new gridcellscript[1000];
		int i=0;
		int j=0;
		int k=0;
		charactercombatmovement thisattackersmoves=combatscript.currentcombatant.GetComponent<charactercombatmovement>();
		combatscript.currentbooster=combatscript.currentcombatant.boosters[0] as combatbooster;

		while(i<combatscript.currentcombatant.moves.Length)
		{//for all NPC first moves
			combatmove move1=combatscript.currentcombatant.moves[i] as combatmove;
			while(j<combatscript.currentcombatant.moves.Length)
			{//for all NPC possible move
				combatmove move2=combatscript.currentcombatant.moves[j] as combatmove;
				while(k<combatscript.walkscript.opcs.Length && combatscript.walkscript.opcs[k])
				{//for all PC target
					if (!combatscript.walkscript.opcs[k].GetComponent<charactercombatsheet>().bisdead)
					{//if the target isn't dead check this point for approaches
						charactercombatmovement thistargetsloc=combatscript.walkscript.opcs[k].GetComponent<charactercombatmovement>();
						iattacksetspassedin++;
						// Yields once per started check, so starting the checks is spread over
						// several frames.
						yield return null;
						charactercombatsheet npcsheet=combatscript.currentcombatant.GetComponent<charactercombatsheet>();
						// Every foe but a ranged one approaches as melee, so each pending count
						// starts a check and the wait below finishes.
						if(npcsheet.FoeType!= FoeTypes.Ranged)
						{
							StartCoroutine(gridscript.AIcheckmeleeapproach(thisattackersmoves.homegrid, thistargetsloc.homegrid,move1, move2));
						}
						if(npcsheet.FoeType== FoeTypes.Ranged)
						{
							StartCoroutine(gridscript.AIcheckrangedapproach(thisattackersmoves.homegrid, thistargetsloc.homegrid,move1, move2));
						}

					}
					k++;
				}
				k=0;
				j++;
			}
			j=0;
			i++;
		}
		while(iattacksetspassedin>iattacksetspassedout)
		{
			yield return null;
		}
		// An extra frame passes after the last report before the pick.
		yield return null;
		AIpickdoublemove(false);
	}

	public void AIcollatemove(gridcellscript destinationone,gridcellscript destinationtwo ,combatmove currentmove1,combatmove currentmove2, int itargetdistances)
	{//processes a single NPC approach option
		// A null first destination, or one past the buffers, is dropped but still counted as
		// reported, keeping the pending count in step.
		if(destinationone!=null && itotalattackscount<allmoves.Length)
		{
			allmoves[itotalattackscount]=currentmove1;
			alldestinations[itotalattackscount]=destinationone;
			allsecondmoves[itotalattackscount]=currentmove2;
			allseconddestinations[itotalattackscount]=destinationtwo;
			alltargetdistances[itotalattackscount]=itargetdistances;
			itotalattackscount++;
		}
		iattacksetspassedout++;
	}

	/// <summary>
	/// One call settles one pending check, however many options it adds; options past the buffers
	/// are dropped.
	/// </summary>
	public void AIcollatemoves(gridcellscript[] destinationone,gridcellscript[] destinationtwo ,combatmove currentmove1,combatmove currentmove2, int[] itargetdistances)
	{//processes multiple NPC approach options
		// destinationtwo and itargetdistances must be at least as long as destinationone.
		for(int i=0;i<destinationone.Length && itotalattackscount<allmoves.Length;i++)
		{

			allmoves[itotalattackscount]=currentmove1;
			alldestinations[itotalattackscount]=destinationone[i];
			allsecondmoves[itotalattackscount]=currentmove2;
			allseconddestinations[itotalattackscount]=destinationtwo[i];
			alltargetdistances[itotalattackscount]=itargetdistances[i];
			itotalattackscount++;
		}
		iattacksetspassedout++;
	}

	//CHOOSE PROPER APPROACH
	private void AIpickdoublemove(bool bfinalpass)
	{
		System.Array.Resize(ref allmoves, itotalattackscount); 
		System.Array.Resize(ref alldestinations, itotalattackscount); 
		System.Array.Resize(ref allsecondmoves,itotalattackscount);
		System.Array.Resize(ref allseconddestinations, itotalattackscount);
		System.Array.Resize(ref alltargetdistances, itotalattackscount);

		bestmove=null;
		bestdestination=null;
		bestsecondmove=null;
		bestseconddestination=null;

		besttargetdistance=99;
		int ibestadjacent=99;
		int ibestinview=99;
		bool bbestinthreat=true;

		charactercombatmovement npcmove=combatscript.currentcombatant.GetComponent<charactercombatmovement>();

		for(int z=0;z<allmoves.Length;z++)
		{//look through all the NPCs move options for final tile
			gridcellscript lastpoint;
			// The second destination counts when there is one, otherwise the first.
			if(allseconddestinations[z])
			{lastpoint=allseconddestinations[z];}
			else{lastpoint=alldestinations[z];}
			charactercombatsheet thisnpc=combatscript.currentcombatant.GetComponent<charactercombatsheet>();
			int iadjacent=99;
			int iinview=99;
			bool bisinthreat=false;
			if(lastpoint.gridtype==	Gridtypes.Threatened ||lastpoint.gridtype== Gridtypes.ActorThreatened)
			{		
				bisinthreat=true;
			}
			iinview=countfoesinview(lastpoint);

			iadjacent=gridscript.foesadjacent(lastpoint);

			bool bnewbest=false;
			bool bisworse=false;
			// Seeing no foe is scored 99, below any cell that sees one; among cells that see foes,
			// fewer in view ranks better.
			if(iinview==0)
			{
				iinview=99;
			}
			// For melee foes a cell with no adjacent foe scores 99, so any adjacency beats none.
			// Other foe types keep 0 as their best score.
			if(thisnpc.FoeType== FoeTypes.Melee && iadjacent==0)
			{
				iadjacent=99;
			}
			// With a best of 1 adjacent foe, a cell with 2 adjacent is worse and the later tests
			// are skipped. With 1 adjacent it falls through to the threat and view tests.
			if(iadjacent<ibestadjacent)
			{bnewbest=true;}
			if(iadjacent>ibestadjacent)
			{bisworse=true;}
			// On equal adjacency a safe cell beats a threatened best. A threatened cell against a
			// safe best is marked worse, but that doesn't undo a win already earned on adjacency.
			if(!bisworse && !bnewbest && !bisinthreat && bbestinthreat)
			{bnewbest=true;}
			if(!bisworse && bisinthreat && !bbestinthreat)
			{bisworse=true;}
			if(!bisworse && !bnewbest && iinview<ibestinview)
			{bnewbest=true;}
			if(!bisworse && !bnewbest && iinview>ibestinview)
			{bisworse=true;}
			if(!bisworse && !bnewbest && alltargetdistances[z]<besttargetdistance)
			{bnewbest=true;}
			if(!bisworse && !bnewbest && alltargetdistances[z]>besttargetdistance)
			{bisworse=true;}
			if(bnewbest)
			{//survery current options for new destination
				bestmove=allmoves[z];
				bestdestination=alldestinations[z];
				bestsecondmove=allsecondmoves[z];
				bestseconddestination=allseconddestinations[z];
				besttargetdistance=alltargetdistances[z];
				ibestadjacent=iadjacent;
				ibestinview=iinview;
				bbestinthreat=bisinthreat;
			}
		}
		print("TEST NPC AI: "+combatscript.currentcombatant+" BEST MOVE: "+bestmove+" BEST DESTINATION: "+bestdestination+" BEST SECOND MOVE: "+bestsecondmove+" BEST SECOND DESTINATION: "+bestseconddestination+" IN THREAT ZONE: "+bbestinthreat+" FOES ADJACENT: "+ibestadjacent+" FOES IN VIEW: "+ibestinview);
		// Carries out the first move of the chosen pair.
		thisaiaction=AiActionTypes.MoveMove;
		npcmove=combatscript.currentcombatant.GetComponent<charactercombatmovement>();
		AImovego(true,npcmove.homegrid);
	}

	//PROCESS FOR MOVE-MOVE PROCESS
	public IEnumerator AIfindfoe()
	{
		thisaiaction=AiActionTypes.MoveMove;
		itotalattackscount=0;
		iattacksetspassedin=0;
		iattacksetspassedout=0;
		System.Array.Resize(ref allattacks, 1000); 
		System.Array.Resize(ref alltargetcells, 1000); 
		System.Array.Resize(ref allmoves, 1000);
		System.Array.Resize(ref alldestinations, 1000);
		System.Array.Resize(ref allsecondmoves, 1000);
		System.Array.Resize(ref allseconddestinations, 1000);
		System.Array.Resize(ref alltargetdistances, 1000);
		
		combatattack[] someattacks= new combatattack[1000];
		gridcellscript[] sometargetcells= new gridcellscript[1000];
		combatmove[] somemoves= new combatmove[1000];
		gridcellscript[] somedestinations= new gridcellscript[1000];
		int i=0;
		int j=0;
		int k=0;
		charactercombatmovement thisattackersmoves=combatscript.currentcombatant.GetComponent<charactercombatmovement>();
		combatscript.currentbooster=combatscript.currentcombatant.boosters[0] as combatbooster;

		while(i<combatscript.currentcombatant.moves.Length)
		{//for all NPC first moves
			yield return null;
			combatmove move1=combatscript.currentcombatant.moves[i] as combatmove;
			while(j<combatscript.currentcombatant.moves.Length)
			{//for all NPC possible move
			yield return null;
				combatmove move2=combatscript.currentcombatant.moves[j] as combatmove;
				while(k<combatscript.walkscript.opcs.Length && combatscript.walkscript.opcs[k])
				{//for all PC target
				yield return null;
					if (!combatscript.walkscript.opcs[k].GetComponent<charactercombatsheet>().bisdead)
					{//if the target isn't dead search from this point
						charactercombatmovement thistargetsloc=combatscript.walkscript.opcs[k].GetComponent<charactercombatmovement>();
						iattacksetspassedin++;
						yield return null;
						charactercombatsheet npcsheet=combatscript.currentcombatant.GetComponent<charactercombatsheet>();
						StartCoroutine(gridscript.AIchecksearches(thisattackersmoves.homegrid,thistargetsloc.homegrid,move1, move2));
					}
					k++;
				}
				k=0;
				j++;
			}
			j=0;
			i++;
		}
		while(iattacksetspassedin>iattacksetspassedout)
		{
			yield return null;
		}
		yield return null;
		AIpickdoublemove(true);
	}

	public int countfoesinview(gridcellscript viewfrompoint)
	{
		int ireturn=0;
		// Counts living PCs, up to the first empty opcs entry, that the line-of-sight check can
		// see from the given cell.
		for(int i=0;i<combatscript.walkscript.opcs.Length && combatscript.walkscript.opcs[i];i++)
		{
			charactercombatmovement thistarget =combatscript.walkscript.opcs[i].GetComponent<charactercombatmovement>();
			if(gridscript.losscript.checkvisfromtransforms(viewfrompoint.transform, thistarget.transform, false) && !combatscript.walkscript.opcs[i].GetComponent<charactercombatsheet>().bisdead)
			{
				ireturn+=1;
			}
		}
		return(ireturn);
	}

	//PERFORM ME NPC MOVE IN ANATHER
	public void AImovego(bool firstmove, gridcellscript startpoint)
	{
		combatmove thismove=null;
		gridcellscript thisdestination=null;
		// true plays the chosen first move and false the second.
		if(firstmove)
		{
			thismove=bestmove;thisdestination=bestdestination;
		}
		else
		{
			thismove=bestsecondmove;thisdestination=bestseconddestination;
		}
		// With no destination, or one equal to the start cell, no move is made and the FSM event
		// is sent so combat still advances.
		if(thisdestination!=null && startpoint!=thisdestination)
		{
			combatscript.currentmove=thismove;
			// The move budget comes from combatmaster's setmove before the click, which drives the
			// same move path as a mouse click on that cell.
			combatscript.imovesleft=combatscript.setmove(thismove);
			gridscript.movemouseclick(thisdestination.icoord1,thisdestination.icoord2);
		}
		else if (firstmove)
		{
			combatscript.combatmasterFSM.Fsm.Event("PC Move Complete");
		}
		else
		{
			combatscript.combatmasterFSM.Fsm.Event("NPC Second Move Complete");
		}
	}

	public void AIattackgo()
	{
		// Expects besttargetcell to have been set by AIpickattack, since its coordinates are read
		// directly.
		combatscript.currentattack=bestattack;
		gridscript.attackmouseclick(besttargetcell.icoord1,besttargetcell.icoord2, besttargetcell);
	}
}
