using UnityEngine;
using System.Collections;

public class combatmaster : MonoBehaviour {

	//----------------------------------------------
	//-------------VARIABLES------------------------
	//----------------------------------------------
	
	public UITexture pcportrait;							// Displays the current pc-mover portrait on the GUI
	public UITexture npcportrait;							// Displays the current npc-mover portrait on the GUI
	
	public Transform toverbutton;

	public Transform tattackfirstbutton;

	public Transform tgameoverbuttons;						// A pair of buttons to reset the level or return to the worldmap once all heroes or villains are all dead

	public UITexture[] pcbanes = new UITexture[5];			// The buttons that display the current banes on the active hex
	public UITexture[] npcbanes = new UITexture[5];			//	~

	public Transform[] tattackbuttons = new Transform[6];	// Stores the Transforms of each GUI attack button
	public combatpower[] attacksonbuttons = new combatpower[6];	// Stores the attacks themselves of each GUI attack button

	public Transform[] tboosterbuttons = new Transform[6];	//Stores the Transforms of each GUI booster button
	public combatpower[] boostersonbuttons = new combatpower[6];	//Stores the boosters themselves of each GUI booster button
	
	public Texture tblank;									// The Texture used for a blank button
	
	public Color[] gridcolors = new Color[9];				
	
	public Gridtypes[] FMaccessablegrids = new Gridtypes[5];
	public Gridtypes[] AIAttaccessablegrids = new Gridtypes[5];
	public Gridtypes[] AIsearchpathgrids = new Gridtypes[5];
	
	public combatspecs testcombat;		// Holds the hexgrid, start locations, and NPC/ENemy lineup until the WALK/Combat Master is implimented to replace it
	
	[HideInInspector]
	public combatspecs currentcombat;	// The data for the battle the party is currently engaged in
	
	public combatgridmain currentcombatgrid;	// The hexgrid the current battle is taking place on
	
	private Gridtypes lasttriggrid = Gridtypes.Nil;	// Saves the type of the last grid a character stepped on, to make sure the same clause's aren't in effect for each grid in a powers range
	
	public GameObject ozonemasterprefab;
	
	[HideInInspector]
	public combatzonemaster[] zonemasters = new combatzonemaster[10];	// The Zone managers that are in effect right now. Sould find some way to keep track of Zones without creating destroying this object

	[HideInInspector]
	public managecombatbanes banemanagerscript;	// A reference to the Ban Manager, to add or remove Banes from characters	
	[HideInInspector]
	public managecombatmoves movemanagerscript;	// A reference to the Move Manager, I guess mostly for the Path finding function right now
	[HideInInspector]
	public PlayMakerFSM combatmasterFSM;	//The FSM that runs the actual game once combat has been declared
	
	[HideInInspector]
	public charactercombatsheet[] initiativeorder;	//A list of all the combatants in the battle, in the order they act
	[HideInInspector]
	public int iturn;	// Index of initiativeorder that's moving right now
	[HideInInspector]
	private int iround;	// The counter for the current round of combat. Used to reset iturn and re-make initiativeorder at the start of each round
	
	
	[HideInInspector]
	public charactercombatsheet currentcombatant;	// The combatant object for whomever's move it is
	public combatattack currentattack;	// The current attack a player is choosing during the Choose Attack phase
	public combatbooster currentbooster;	// The current booster a player is choosing during the Choose Attack phase
	public combatmove currentmove;		// The current move a player is choosing during the CHoose Movement phase

	[HideInInspector]
	public combatattack lockedinattack;	// The final choice a player makes for the attack they make during decimation
	[HideInInspector]
	public combatbooster lockedinbooster;	//The final choice of a player for the booster they make during decimation
	[HideInInspector]
	public combatmove lockedinmove;		// The final choice a player makes for the move they make during movement phase
	
	[HideInInspector]
	public int imovesleft;				// The amount of movement a character has left this turn
	
	
	[HideInInspector]
	private int ipreviewcount;		// A counter used to know when all damage previews have been calculated and displayed

	
	[HideInInspector]
	public charactercombatsheet lastpreviewtarget;	// The characters damage will be displayed above, a stored value to make sure it's only set once
	
	public static Combatphase cphase;	// The phase of combat the battle is currently in
	
	[HideInInspector]
	private string sattackpreview; 	// The string that actually displays what the damage will be. Set during the preview of an attack.
	[HideInInspector]
	private string sattackerhitpreview;	// A second "hit preview" displayed when someone's attack has affected them as well, like the fighters intercept
	[HideInInspector]
	private bool bisnewpreview = false;		// To let someone know that the preview has been made. Doesn't really matter since attack's are brough up after 
		// an actual attack picks its targets, but it's there.
	[HideInInspector]
	public Transform tattacktarget;	// The actual transform of who was picked to be the central target for the power, to make sure it's a good target, and the
		// power doesn't come out weird
	
	[HideInInspector]
	public charactercombatmovement[] currentattacktargets;	// Holds the characters damaged by an attack, for when their animations are staggered
	[HideInInspector]
	public SFXTargetTypes[] currenttargettypes;				// The types of each character in currentattacktargets, to pick the correct animation
	[HideInInspector]
	public gridcellscript[] currentforcedmovementdestinations;	// The final locations for each character if affected by forced movement. A dumb way to do the animations,
		// I know, will change

	[HideInInspector]
	public gridcellscript[] currentzoneaoecells;	// The grids that a zone will covert. A powers range and a zones range can be completly different, this
		// variable holds all the grids a zone will take effect on
	[HideInInspector]
	public gridcellscript currentattackcell;	// The center of a powers AOE, if any. Used for AOE zones.
	
	[HideInInspector]
	public int izonemastercount;	// For adding new zones to zonemasters
	[HideInInspector]
	private combatzonemaster lastzone;	// To make sure effects of a zone will only go into effect once if a character sticks around
	
	private bool bnpcsecondmovedone;
	
	private Buttontypes lastspecialbuttonpressed;
	
	private bool bsecondactionbeingtaken;	// To keep track of how many actions a player has used up on a turn, attack and move, or two moves
	
	private PcActionTypes currentpcactiontype = PcActionTypes.None;
	
	[HideInInspector]
	public managecombatgui guimanagerscript;	// A reference to the GUI manager, to update hp and attack choices on the GUI
	
	[HideInInspector]
	public managecombatAI aiscript;
	
	[HideInInspector]
	public walkmaster walkscript;
	
	public static bool bisincombat = true;
	public static bool bcontrolson = true;	// Whether combat button clicks are being polled
	

	//----------------------------------------------
	//-------------Class-Exit---------------------
	//----------------------------------------------

	private void Start () {
		GameObject U1 = GameObject.Find ("U1");
		if (U1) {
			walkscript = U1.GetComponent<walkmaster> ();
		}

		cphase = Combatphase.None;
	
		banemanagerscript = GetComponent<managecombatbanes>();	// Get refs to all the scripts that manage the game during combat
		movemanagerscript = GetComponent<managecombatmoves>();
		guimanagerscript = GetComponent<managecombatgui>();
		aiscript = GetComponent<managecombatAI>();

		combatmasterFSM = gameObject.GetComponent<PlayMakerFSM>();	// Get a ref to the FSM that runs combat, to send events
		
		begincombat(testcombat);	// For Debug: Start combat for the quicker combat scenarios
	}
	
	private void begincombat (combatspecs thiscombat) {
		cphase = Combatphase.Begin;
		currentcombat = thiscombat;
		currentcombatgrid = thiscombat.thiscombatsgrid;
		
		print ("Beginning combat, moving pcs to start locations");
		// Stops at the first null foe slot, so foes must be packed at the front of combatfoes.
		// tfoelocations must be at least as long as the filled part.
		for (int i = 0; i < currentcombat.combatfoes.Length && currentcombat.combatfoes[i]; i++) {	// For the resting of the characters
			currentcombat.combatfoes[i].transform.position = currentcombat.tfoelocations[i].position;
			currentcombat.combatfoes[i].GetComponent<charactercombatmovement>().currentgrid = currentcombat.tfoelocations[i].GetComponent<gridcellscript>();
			currentcombat.combatfoes[i].GetComponent<charactercombatmovement>().newhomegrid();
		}
		// The same packing rule applies to the party: opcs filling stops at the first null, and
		// tPClocations needs an entry per filled slot.
		for (int i = 0; i < walkscript.opcs.Length && walkscript.opcs[i]; i++) {	// Same, but for the party members
			walkscript.opcs[i].transform.position = currentcombat.tPClocations[i].position;
			walkscript.opcs[i].GetComponent<charactercombatmovement>().currentgrid = currentcombat.tPClocations[i].GetComponent<gridcellscript>();
			walkscript.opcs[i].GetComponent<charactercombatmovement>().newhomegrid();
		}
			
		iturn = 0;	// Reset some vars, since I didn't wanna rely on the c# default var aplicators, or trust someone to make shure the conditions are right when starting combat
		iround = 0;
		ipreviewcount = 0;
		combatmasterFSM.Fsm.Event("Begin Combat");	// Tell the master FSM to start up
	}
	
	public void initiative () {
		cphase = Combatphase.Initiative;
		currentpcactiontype = PcActionTypes.None;
		
		// initiativeorder is built only once, while iround is 0. Later rounds reuse the same
		// array, and dead characters are skipped by the loop below rather than removed.
		if (iround == 0) {	// If this is the first initiative for the combat...
			initiativeorder = new charactercombatsheet[currentcombat.combatfoes.Length + walkscript.opcs.Length];	// Make an array long enough for everyone, and...
			
			int iorder = 0;
			int iPCplace = 0;
			int iEneplace = 0;
			bool bEnemygoing = false;
			// Alternates sides, starting with a PC because bEnemygoing begins false. When one side
			// runs out, the loop keeps toggling and fills from the other side. Example: 3 foes and
			// 1 PC fill as PC, foe, foe, foe. Empty slots end each side, and the array is cut to
			// the people placed.
			while (iorder < initiativeorder.Length) {	// Go back and forth between PCs and NPCs until they're all set
				if (bEnemygoing && currentcombat.combatfoes.Length > iEneplace && currentcombat.combatfoes[iEneplace]) {	// find the enemies sheet for this spot
					initiativeorder[iorder] = currentcombat.combatfoes[iEneplace];
					iEneplace++;
					iorder++;
				}
				else if (walkscript.opcs.Length > iPCplace && walkscript.opcs[iPCplace]) {	// or the pc's
					initiativeorder[iorder] = walkscript.opcs[iPCplace].GetComponent<charactercombatsheet>();
					iPCplace++;
					iorder++;
				}
				else if (bEnemygoing) {
					break;	// Both sides are out of people
				}
				bEnemygoing = !bEnemygoing;
					
			}
			System.Array.Resize(ref initiativeorder, iorder);	// Drop the room left by empty slots
			iround = 1;	// Increment past zero, so this array get made as all future rounds set iturn to zero manually.
			
		}
		
		bool benes = false;	// Check to see if all enes are down
		bool bpcs = false;	//	or all pc's are down
		
		int i = 0;
		// Stops at the first empty slot, as the placement loop above does.
		while(i < currentcombat.combatfoes.Length && currentcombat.combatfoes[i]) {
			if(!currentcombat.combatfoes[i].bisdead) {
				benes = true;
				break;
			}
			i++;
		}
		i = 0;
		
		
		
		while(i < walkscript.opcs.Length && walkscript.opcs[i]) {
			if(!walkscript.opcs[i].GetComponent<charactercombatsheet>().bisdead) {
				bpcs = true;
				break;
			}
			i++;
		}
		
		if(!bpcs) {
			print (">>>>>>>>>>>>>>>>>>>>PCS ALL DEAD!!");
			tgameoverbuttons.gameObject.SetActive(true);	// If all the PCs are down, display the return/reset buttons
		}
		
		if(!benes) {
			print (">>>>>>>>>>>>>>>>>>>>NPCS ALL DEAD!!");	// Or allow the pcs to continue to wander the level, not yet set up
			tgameoverbuttons.gameObject.SetActive(true);
		}
		
		
		// Loops until a living combatant is found; when iturn reaches the end of initiativeorder a
		// new round resets it to zero. If every entry is dead this never exits, so the all-dead
		// checks above only show buttons and do not stop the loop.
		while(true) {	// To run through all the players
			if(initiativeorder.Length == iturn) {	// If they're all over, start a new round...
				newroundstarts();
			}
			if(initiativeorder[iturn].bisdead) {	// If the current player for this turn is already dead, just skip to the next one
				iturn++;	// Not the cleanest way, but whatever
			}
			else {
				break;	// If someone's not dead, start doing things with them
			}
		}
		
		print ("new character acting!! it's " + initiativeorder[iturn].gameObject);
		
		currentcombatant = initiativeorder[iturn];	// set up the guy whose act is right now
		walkmaster.oactivemover = initiativeorder[iturn].gameObject;
		
		// iturn is advanced past the current actor here, so during a turn it points at the next
		// combatant, not the one acting. At the end of the list this makes it equal
		// initiativeorder.Length, which the loop above treats as the start of a new round.
		iturn++;	// For the next player who goes after the person whose act it is right now
		
		if (currentcombatant.gameObject.tag == "PC") {	// A little different based on if the guys a pc or an npc, but honestly only the selectchargreen events are different
			walkmaster.oactivepc = currentcombatant.gameObject;	
			combatmasterFSM.Fsm.Event("Next PC");	// # of events could probably be cut down but it's nice being able to see where else a path goes, and it's not taking too much time 
		}
		else {
			combatmasterFSM.Fsm.Event("Next NPC");
		}
	}
	
	
	private void newroundstarts() {
		iturn = 0;	// New round, initiative goes from the top of the list
		iround++;
		
		// Zones are ticked only at round start. A zone whose iduration is 0 is destroyed, others
		// count down. Example: iduration 2 survives two round starts and goes on the third.
		for (int i = 0; i < zonemasters.Length; i++) {	// Check zones for # of turns left
			if(zonemasters[i] != null) {
				if(zonemasters[i].iduration == 0) {
					zonemasters[i].destroyzone();	// If this zone is done, kill it
				}
				else {
					zonemasters[i].iduration--;	// Else, keep on breathing for another turn I guess
				}
			}
		}
		
	}
	
	public void newpcturn () {	// Designates a new turn for the pc, and resets all the per turn stuff so they can make their choices
		cphase = Combatphase.Newturn;
		walkscript.selectpc(currentcombatant.gameObject);
		turnstartcleanup();
	}
	
	public void newnpcturn () {
		cphase = Combatphase.Newturn;
		turnstartcleanup();
		walkscript.activatenpc(currentcombatant.gameObject);
	}
	
	public void turnstartcleanup () {	//Common things for pcs and npcs to do at the start of there turn, moved to one function
		sattackpreview = "";	// So no one thinks their damage is from what I did last turn
		bisnewpreview = true;	// Not entirely sure
		currentattack = null;	// Make sure they'll have to pick anything
		currentbooster = null;
		currentmove = null;
		lockedinattack = null;
		lockedinbooster = null;
		lockedinmove = null;
		// Clearing lastzone lets a zone's clauses fire again on a new turn. Within one turn,
		// checktileeffects fires each zone only once.
		lastzone = null;	// So if a character enters a zone, gets zapped, moves in the zone, only to move out and back on, they'll get zapped again
		// Nil tells checktileeffects to treat the first hex stepped on as new, so move clauses
		// fire for it.
		lasttriggrid = Gridtypes.Nil;
		
		currentcombatant.bdodgingthreat = false;	// Handle some "booster only" mechanics
		currentcombatant.bisthreatened = false;

		bnpcsecondmovedone = false;
		bsecondactionbeingtaken = false;

		clearcombatbuttons();
		
	}
	
	public void PCchoosemovement () {	// Setup the char to make choices about how to move
			currentcombatgrid.clearhexthreat();

			currentcombatgrid.sethexthreat();
		// Keeps Movementgo and MoveAfterAttack phases when re-entering movement choice mid-move,
		// so an in-progress or bonus move is not reset to ChooseMovement.
		if (cphase != Combatphase.Movementgo && cphase != Combatphase.MoveAfterAttack ) {
			cphase = Combatphase.ChooseMovement;
		}
		// Only a fresh choice clears the locked move. During Movementgo the locked move stays, so
		// setupcombatbuttons shows just that move.
		if (cphase != Combatphase.Movementgo) {
			lockedinmove = null;
		}
		// A bonus move keeps its type so pcmoveisover sends the bonus-move event instead of the
		// normal one.
		if (currentpcactiontype != PcActionTypes.Bonusmove) {
			currentpcactiontype = PcActionTypes.Move;
		}
		
		setupcombatbuttons();
	}
	
	public void NPCchoosemovement () {
		currentcombatgrid.clearhexthreat();

		currentcombatgrid.sethexthreat();
		
		cphase = Combatphase.ChooseMovement;
	
		// The NPC always previews with its first booster, so boosters[0] must be set for any NPC
		// or the preview and attack code that reads currentbooster will fail.
		currentbooster = currentcombatant.boosters[0] as combatbooster;			// TEMP: Sets booster so preview displays correctly
	
		StartCoroutine(aiscript.AIfindattacks());
	}

	public void movegoing () {	// start the movemnt after a pc sets their movement
		if (cphase == Combatphase.ChooseMovement  || cphase == Combatphase.MoveAfterAttack) {
			cphase = Combatphase.Movementgo;
		}
		
	}
	
	public void continuemove () {	// Sets nessecary variables, checks to see if mover is threatened, and either sets things back up to choose another move/attack,
		clearcombatbuttons();		//  or forfeits second move, and moves on to the next npc

		// Only non-null choices overwrite locked ones, so an earlier locked-in value survives when
		// nothing new was picked.
		if(currentattack != null) {
			lockedinattack = currentattack;
		}
		if (currentbooster != null) {
			lockedinbooster = currentbooster;
		}
		if(currentmove != null) {
			lockedinmove = currentmove;
		}
		
		// Threat is rebuilt after the move so the new home grid's type reflects the mover's
		// current surroundings before it is tested.
		currentcombatgrid.clearhexthreat();
		currentcombatgrid.sethexthreat();

		charactercombatmovement thismover = walkmaster.oactivemover.GetComponent<charactercombatmovement>();
		thismover.newhomegrid();
		
		Gridtypes thisgridtype = thismover.homegrid.gridtype;
		
		// A mover standing on a threatened hex is stopped unless its move lists Threatened among
		// its accessable grids. currentmove must be set here or this loop fails.
		if(thisgridtype == Gridtypes.ActorThreatened ||
			thisgridtype == Gridtypes.Threatened ||
			thisgridtype == Gridtypes.Threatenedbutlast) {
			
			int i = 0;
			bool bstopnow = true;
			while(i < currentmove.accessablegrids.Length) {
				if(currentmove.accessablegrids[i] == Gridtypes.Threatened) {	// If the char is still threatened after they just moved, and their current move doesn't let them escape...
					bstopnow = false;
					break;
				}
				i++;
			}
			
			if(bstopnow) {
				imovesleft = 0;	// ...set them so they can't move up any further
			}
		}
			
		// Only PCs loop back for more movement; NPCs finish after one pass no matter how many
		// moves are left.
		if (imovesleft > 0 && currentcombatant.bispc) {	// If this guy is pc, and can still go some more, go back to the movement setup for them
			refreshcharacterbanes(currentcombatant.gameObject);	// ...fixes a weird bug, where right after a pc gets done using flank, apparently is the only way I can describe it...
			PCchoosemovement();									//...their banes will just up and disappear. I blame rep
			bcontrolson = true;
		}
		else if (currentcombatant.bispc) {	// OR if PC is at 0, or maxed out in speed, go back to attack phase.
			lasttriggrid = Gridtypes.Nil;	// Tell dem clauses they can go again
			pcmoveisover();

		}
		else {
			lasttriggrid = Gridtypes.Nil;
			npcmoveisover();
		}
	}
	
	public void pcmoveisover () {	// Send event in FSM for char's first/second movement done
		bcontrolson = false;	// Turn off combatbutton clicks until setup for next move is done
		// The first finished action flips bsecondactionbeingtaken and reports a move, while the
		// second reports that both actions are done. The flag is reset each turn in
		// turnstartcleanup.
		if (!bsecondactionbeingtaken) {
			bsecondactionbeingtaken = true;
			if (currentpcactiontype == PcActionTypes.Bonusmove)
			{
				combatmasterFSM.Fsm.Event("PC Bonus Move Complete");
			}
			else {
				combatmasterFSM.Fsm.Event("PC Move Complete");
			}
		}
		else {
			combatmasterFSM.Fsm.Event("Second Action Done");
		}
	}
	
	
	public void npcmoveisover () {	// Send event in FSM for npc's first/second movement done
		// MoveMove NPCs send the second-move event only after NPCsecondaction has set
		// bnpcsecondmovedone; their first move reports the same event as a PC move.
		if(aiscript.thisaiaction == AiActionTypes.MoveMove && bnpcsecondmovedone) {	// Checks what the npcs second action was and responds in kind
			combatmasterFSM.Fsm.Event("NPC Second Move Complete");
		}
		else {
			combatmasterFSM.Fsm.Event("PC Move Complete");
		}
	}
	
	public void NPCsecondaction () {	// the AI has chosen its direction during movement, and now must select its attack or change its move
		currentcombatgrid.clearhexthreat();

		currentcombatgrid.sethexthreat();
		cphase = Combatphase.ChooseAttack;
		if (aiscript.thisaiaction == AiActionTypes.MoveAttack) {	// ...deal with whatever they need to
			aiscript.AIattackgo();
		}
		else if (aiscript.thisaiaction == AiActionTypes.MoveMove) {
			bnpcsecondmovedone = true;	// Leave this loop forever... er, for now. for now.
			aiscript.AImovego(false, currentcombatant.GetComponent<charactercombatmovement>().homegrid);
		}
	}
	
	public void chooseattack() {	// Code for the player to choose an attack
		currentcombatgrid.clearhexthreat();

		currentcombatgrid.sethexthreat();
		
		cphase = Combatphase.ChooseAttack;
		lockedinattack = null;	// expect theyll pick something, and also use this to check if they've picked an attack before
		lockedinbooster = null;
		currentpcactiontype = PcActionTypes.Attack;
		setupcombatbuttons();
	}
	
	
	public void previewattack(charactercombatmovement[] targets) {	// Displays the prospective outcomes of an attack in a bubble above targets
		
		int iprimarycount = 0;	// counters for the different designations's
		int isecondarycount = 0;
		
	    // targets must hold at least one entry; the first target is the priority target every
	    // syntax check compares against.
	    charactercombatsheet prioritytarget = targets[iprimarycount].GetComponent<charactercombatsheet>();	//hold common data in this var, so everyone can check it to see if it matches with any syntax
		combatattack thisattack = currentattack;	// meh, made testing easier since I've only got 1 powers syntax worked out. will need to remove eventually
		
		sattackpreview = "";	// Dunno why, did it to make sure it starts clear
		
		
		while(iprimarycount < targets.Length) {	// For each character...
			
			
			charactercombatsheet currenttarget = targets[iprimarycount].GetComponent<charactercombatsheet>();	// Whatever guy this bubble's about
			isecondarycount = 0;
			bool checkifprimary = false;
			// The search keeps going after a match; any matching primary entry marks the target as
			// primary.
			while(isecondarycount < thisattack.PrimaryDmgTargets.Length) {	// do a direct search on the damenur targeting stucts, to see if this char is a primary or not...
				if (checkdmgsyntax(currenttarget, currentcombatant, prioritytarget, thisattack.PrimaryDmgTargets[isecondarycount])) {
					checkifprimary = true;
				}
				isecondarycount++;
			}
			if (checkifprimary) {	// ...if they are, display their damage predictions and display the bubble
				previewdmg (currentcombatant, currenttarget, true);
			}
				
			isecondarycount = 0;
			bool checkifsecondary = false;
			// Secondary is only tested when primary failed, so a target never gets both damage
			// previews.
			while(!checkifprimary && isecondarycount < thisattack.SecondaryDmgTargets.Length) {	// Same deal as for primary dmg, look, and if they're a secondary (and not primary), continue on
				if (checkdmgsyntax(currenttarget, currentcombatant, prioritytarget, thisattack.SecondaryDmgTargets[isecondarycount])) {
					checkifsecondary = true;
				}
				isecondarycount++;
			}
			if (checkifsecondary) {	// Secondaries are always displayed, even if other things are being
				previewdmg(currentcombatant, currenttarget, false);
			}
				
			isecondarycount = 0;
			// banelist is read up to the first null entry, so banes must be packed at the front.
			// The last argument false marks these as target checks, and the attacker's own check
			// below uses true.
			while (isecondarycount < thisattack.banelist.Length && thisattack.banelist[isecondarycount]) {	// Check the main power's banes
				thisattack.banelist[isecondarycount].checkclause (ClauseTypes.AddBane, currenttarget, currentcombatant, prioritytarget, cphase, false);
				isecondarycount++;
			}
			isecondarycount = 0;
			
			// currentbooster must be set before previewing; with no booster this dereferences
			// null.
			while (isecondarycount < currentbooster.banelist.Length && currentbooster.banelist[isecondarycount]) {	// Checks the booster's banes
				currentbooster.banelist[isecondarycount].checkclause (ClauseTypes.AddBane, currenttarget, currentcombatant, prioritytarget, cphase, false);
				isecondarycount++;
			}
		
			if(thisattack.findFMSFXbystyle (currentcombatant.FightingStyle, checkifprimary) && // Check FM
					 thisattack.findFMSFXbystyle (currentcombatant.FightingStyle, checkifprimary).checkclause (	// This system for finding the type of FM needs to be changed eventually, to search by an array of attack indexs
						ClauseTypes.ForcedMovement,
						currenttarget,
						currentcombatant,
						prioritytarget,
						cphase)) {
				
				previewFM(	// If the target gets forced move by this power, put out some predictions for it
					currenttarget,
					thisattack.findFMSFXbystyle (currentcombatant.FightingStyle, checkifprimary));
			}
			
			
			setattackpreview(currenttarget);	// Make sure the bubble gets displayed corretly
			
			
			iprimarycount++;
			// Cleared after each target's bubble is set so the next target's text does not pile
			// onto this one's.
			sattackpreview = "";	// Weird fix done at the last moment, may not be nessecary. String needs to be cleared every time, so reusable, not every power has dmg targets
		}
		// Banes on the attacker are checked once, outside the per-target loop, and always with the
		// attacker as target.
		iprimarycount = 0;	// These last two sections actually deal with banes for the active player, seperated out since it affects them only,
		while (iprimarycount < thisattack.banelist.Length && thisattack.banelist[iprimarycount]) {	// and should always be displayed, even if they are in zone or attacker in AOE still
			thisattack.banelist[iprimarycount].checkclause (ClauseTypes.AddBane, currentcombatant, currentcombatant, prioritytarget, cphase, true);
			iprimarycount++;
		}
		iprimarycount = 0;
		
		while (iprimarycount < currentbooster.banelist.Length && currentbooster.banelist[iprimarycount]) {
			currentbooster.banelist[iprimarycount].checkclause (ClauseTypes.AddBane, currentcombatant, currentcombatant, prioritytarget, cphase, true);
			iprimarycount++;
		}
		
		
		// The attacker's own text is cleared only after all targets were previewed, since a target
		// equal to the attacker writes into it during the loop.
		sattackerhitpreview = "";
		
		
	}

	public void previewdmg (charactercombatsheet attacker, charactercombatsheet thistarget, bool bprimarydmg) {	// This chunk was moved from way below to here,
																						//and copied for secondary dmg, though I'm not entirely sure why
		int idmg;	// Make some local data variables because we're gonna fiddle with things depending on what we find
		int icritmulti;
		if (bprimarydmg) {	// Add the booster's damage onto the main attack's damage
			idmg = currentattack.iprimarydmg + currentbooster.iprimarydmg;
			icritmulti = currentattack.iprimarycritfactor + currentbooster.iprimarycritfactor;
		}
		else {
			idmg = currentattack.isecondarydmg + currentbooster.isecondarydmg;
			icritmulti = currentattack.isecondarycritfactor + currentbooster.isecondarycritfactor;
		}
		
		// Damage is (accuracy + booster accuracy - defence) × crit factor × damage, clamped at
		// zero. The shown total adds the base damage again. Example: accuracy 5, booster 1,
		// defence 4, crit 2, damage 3 gives 2×2×3 = 12, shown as 15; with defence 8 it clamps to
		// 0, shown as 3.
		int itotaldmg = (attacker.iaccuracy + currentbooster.iaccuracy - thistarget.idefence) * icritmulti * idmg;	// Preview the damage
		if (itotaldmg < 0) {
			itotaldmg = 0;	// Make sure at least 0 dmg gets predicted, not sure if crits would balance out enemies having more defense
		}
		// Hits on the attacker go to a separate string so the attacker's bubble is not mixed with
		// a target's.
		if (thistarget == currentcombatant) {
			sattackerhitpreview += "Takes " + (idmg + itotaldmg) + " damage \n ";	// Put out a string for the bubble's text
		}
		else {
			sattackpreview += "Takes " + (idmg + itotaldmg) + " damage \n ";	// Put out a string for the bubble's text
		}
	}
	
	public void previewbane(charactercombatsheet thistarget, banedata banetoinflict) {	// If someone gets stuck with a bane, let the player know
		if (thistarget == currentcombatant) {
			sattackerhitpreview += "Suffers " + banetoinflict.sbanename + " \n ";
		}
		else {
			sattackpreview += "Suffers " + banetoinflict.sbanename + " \n ";
		}
	}
	
	public void previewboon(charactercombatsheet thistarget, banedata boontogrant) {	// If someone gets gifted a boon, also let the player know
		if (thistarget == currentcombatant) {
			sattackerhitpreview += "Gains " + boontogrant.sbanename + " \n ";
		}
		else {
			sattackpreview += "Gains " + boontogrant.sbanename + " \n ";
		}
	}
	
	public void previewFM(charactercombatsheet thistarget, attackforcedmovement FMinflicted) {	// Let the player know a character will be affeceted by forced movement
		string stextforpreview = "";
		if (FMinflicted.fmovetype == ForcedMoveTypes.Push) {
			stextforpreview = "Pushed up to " + FMinflicted.iFMrange + " (see path) \n";
		}
		if (FMinflicted.fmovetype == ForcedMoveTypes.Pull) {
			stextforpreview = "Puulled up to " + FMinflicted.iFMrange + " (see path) \n";
		}
		
		if (thistarget == currentcombatant) {
			sattackerhitpreview += stextforpreview;
		}
		else {
			sattackpreview += stextforpreview;
		}
	}

	
	public void setattackpreview (charactercombatsheet thistarget) {	// Set the GUI label's text to what we've figured out, which makes it visible to player
		UILabel lblattackpre = thistarget.preview;
		if (thistarget == currentcombatant) {
			lblattackpre.text = sattackerhitpreview;
		}
		else {
			lblattackpre.text = sattackpreview;
		}
		
		bisnewpreview = true;
	}
	
	public void clearattackpreviews (charactercombatmovement[] targets) {	// Clear all the previews to the enemies when the player's not picking an attack anymore, if call for it
		for (int i = 0; i < targets.Length; i ++) {
			clearattackpreview(targets[i]);
		}
		ipreviewcount = 0;
	}
	
	public void clearattackpreview (charactercombatmovement target) {	// Clear the preview for just one damage bubble, so the player doesn't get undue info about a target
		UILabel lblattackpre = target.GetComponent<charactercombatsheet>().preview;
		lblattackpre.text = "";
	}
	
	public void attackgo (charactercombatmovement[] targets, Transform tattacktargetpoint, gridcellscript attacktargetcell, gridcellscript[] zoneaoecells) {	// once target is confirmed, begin the actual power
		bcontrolson = false;
		cphase = Combatphase.Attackgo;	// so some heroes don't try to preempt the mage
		tattacktarget = null;	// Not quite nessecary yet
		tattacktarget = tattacktargetpoint;	// Make sure everyone gets aimed at the grid their power targeted
		// The target list is copied into fields because the hit coroutines and attackisover read
		// it later. currenttargettypes is cleared, so a target that is neither primary nor
		// secondary gets no type.
		System.Array.Resize (ref currentattacktargets, targets.Length);	// Needed arrays setup so this character can go anytime, without interfering with anyone else
		targets.CopyTo (currentattacktargets,0);	// Should be the last pc planned for, so all arrays are ready for npcs
		System.Array.Resize (ref currenttargettypes, targets.Length);
		System.Array.Clear (currenttargettypes, 0, currenttargettypes.Length);
		System.Array.Resize (ref currentzoneaoecells, zoneaoecells.Length);
		zoneaoecells.CopyTo (currentzoneaoecells,0);
		currentattackcell = attacktargetcell;	// Get a ref for this to create a zone later
		
		int iprimarycount = 0;
		int isecondarycount = 0;
	    charactercombatsheet prioritytarget = null;
		
		// An attack with no targets leaves prioritytarget null; the bane checks further down still
		// receive that null.
		if (targets.Length != 0) {
			prioritytarget = targets[iprimarycount].GetComponent<charactercombatsheet>();	//hold common data in this var, so everyone can check it to see if it matches with any syntax
		}
		
		combatattack thisattack = currentattack;	// meh, made testing easier since I've only got 1 powers syntax worked out. will need to remove eventually
		
		while(iprimarycount < targets.Length) {	// For all char's in the attack, check to see what type of damage they are
			
			sattackpreview = "";
			
			charactercombatsheet currenttarget = targets[iprimarycount].GetComponent<charactercombatsheet>();	// Whatever guy this section is about
			isecondarycount = 0;
				
			bool checkifprimary = false;
			while(isecondarycount < thisattack.PrimaryDmgTargets.Length) {	// do a direct search on the damenur targeting stucts, to see if this char is a primary or not...
				if (checkdmgsyntax(currenttarget, currentcombatant, prioritytarget, thisattack.PrimaryDmgTargets[isecondarycount])) {
					checkifprimary = true;
				}
				isecondarycount++;
			}
			if (checkifprimary) {	// ...if they are, set this char to be a primary for later animation sake
				print ("PRIMARY DAMAGE ON: " + targets[iprimarycount].gameObject);
				currenttargettypes[iprimarycount] = SFXTargetTypes.PrimaryTarget;
				currenttarget.copdmg(currentcombatant.iaccuracy, true, currentattack, currentbooster);
			}
				
			isecondarycount = 0;
			bool checkifsecondary = false;
			while(!checkifprimary && isecondarycount < thisattack.SecondaryDmgTargets.Length) {	// Same deal as for primary dmg, look, and if they're a secondary (and not primary), continue on
				if (checkdmgsyntax(currenttarget, currentcombatant, prioritytarget, thisattack.SecondaryDmgTargets[isecondarycount])) {
					checkifsecondary = true;
				}
				isecondarycount++;
			}
			if (checkifsecondary) {
				print ("SECONDARY DAMAGE ON: " + targets[iprimarycount].gameObject);
				
				
				currenttargettypes[iprimarycount] = SFXTargetTypes.SecondaryTarget;
				currenttarget.copdmg (currentcombatant.iaccuracy, false, currentattack, currentbooster);
			}
			
	
			
			isecondarycount = 0;
			while (isecondarycount < thisattack.banelist.Length && thisattack.banelist[isecondarycount]) {	// Check the main power's banes
				if(thisattack.banelist[isecondarycount].checkclause (ClauseTypes.AddBane, currenttarget, currentcombatant, prioritytarget, cphase, false)) {	// Need to do an add for multiple char's, since boons will need animations for buddies, and secondary for foes
					// A boon landing on someone on the attacker's side turns them into a
					// BoonBuddy, even over a primary mark. Otherwise a bane upgrades a target to
					// secondary but never downgrades a primary.
					if(thisattack.banelist[isecondarycount].Boon && currentcombatant.bispc == currenttarget.bispc) {
						currenttargettypes[iprimarycount] = SFXTargetTypes.BoonBuddy;
					}
					else if (currenttargettypes[iprimarycount] != SFXTargetTypes.PrimaryTarget) {
						currenttargettypes[iprimarycount] = SFXTargetTypes.SecondaryTarget;
					}
				}
				isecondarycount++;
			}
			
			isecondarycount = 0;
			while (isecondarycount < currentbooster.banelist.Length && currentbooster.banelist[isecondarycount]) {	// Checks the booster's banes
				if(currentbooster.banelist[isecondarycount].checkclause (ClauseTypes.AddBane, currenttarget, currentcombatant, prioritytarget, cphase, false)) {
					if(currentbooster.banelist[isecondarycount].Boon && currentcombatant.bispc == currenttarget.bispc) {
						currenttargettypes[iprimarycount] = SFXTargetTypes.BoonBuddy;
					}
					else if (currenttargettypes[iprimarycount] != SFXTargetTypes.PrimaryTarget) {
						currenttargettypes[iprimarycount] = SFXTargetTypes.SecondaryTarget;
					}
				}
				isecondarycount++;
			}
			
			// Forced movement uses only the first style entry, the attack's first and the
			// booster's only when the attack has none.
			if(thisattack.AttackFMByStyle[0] != null) {
				currenttarget.bisprimaryFMtarget = currentattack.AttackFMByStyle[0].checkclause (ClauseTypes.ForcedMovement,
														 currenttarget,
														 currentcombatant,
														 prioritytarget,
														 cphase);
			}
			else if(currentbooster.AttackFMByStyle[0] != null) {
				currenttarget.bisprimaryFMtarget = currentbooster.AttackFMByStyle[0].checkclause (ClauseTypes.ForcedMovement,
														 currenttarget,
														 currentcombatant,
														 prioritytarget,
														 cphase);
			}
			else {
				currenttarget.bisprimaryFMtarget = false;
			}
			
			
			
			
			iprimarycount++;
		}
		if(targets.Length > 0) {
			// This is a preview call (last argument true) that computes landing cells in the same
			// order as targets, so index j matches currentattacktargets[j] in the hit code.
			currentforcedmovementdestinations = currentcombatgrid.gridFMaoe(	// Get a list of each char's prospective landing point if they get forced moved by this power
					attacktargetcell.icoord1,
					attacktargetcell.icoord2,
					attacktargetcell,
					targets,
					true);
			// When no landing cells come back, each target lands on its own home grid, which the
			// hit coroutine treats as no movement because destination equals homegrid.
			if(currentforcedmovementdestinations == null) {	// This has to be false, else nulls will be passed around, and the game will crash
				System.Array.Resize(ref currentforcedmovementdestinations, targets.Length);	// so set each members char destination to it's home grid, so as far as our system
				for (int j = 0; j < targets.Length; j++) {									// is concerned, they won't move.
					currentforcedmovementdestinations[j] = targets[j].homegrid;
				}
			}
			clearattackpreviews(targets);	// Don't need to see anyone's damage once they've confirmed, clear for visual clarity
		}
		
		iprimarycount = 0;
		while (iprimarycount < thisattack.banelist.Length && thisattack.banelist[iprimarycount]) {	// Same as above in preview only method, lsits attacker's prospective banes normally
			thisattack.banelist[iprimarycount].checkclause (ClauseTypes.AddBane, currentcombatant, currentcombatant, prioritytarget, cphase, true);
			iprimarycount++;
		}
		iprimarycount = 0;
		
		while (iprimarycount < currentbooster.banelist.Length && currentbooster.banelist[iprimarycount]) {
			currentbooster.banelist[iprimarycount].checkclause (ClauseTypes.AddBane, currentcombatant, currentcombatant, prioritytarget, cphase, true);
			iprimarycount++;
		}
		

		
		clearattackpreview (currentcombatant.GetComponent<charactercombatmovement>());
		attackanimationgo();
	}
	
	public void attackanimationgo () {
		charactercombatmovement attackersmovescript = currentcombatant.GetComponent<charactercombatmovement>();
		combatattack thisattack = currentattack;
		attacksfx thisattackSFX = thisattack.findsfxbystyle (currentcombatant.FightingStyle);		// Find this attacks SFX list, with all the indexs for animations, sook, projectiles,....
		attackersmovescript.turntoface (tattacktarget, thisattackSFX.frotationoffset);										// turn towards him
		attackersmovescript.firespecialanimation (thisattackSFX.iattackanimation);											// Start the attack animation
		attackersmovescript.anim.SetBool("attack", true);
	}
	
	public void attackfire() {
		combatattack thisattack = currentattack;
		Vector3 vstart = currentcombatant.transform.position;	// Some vectors so I can make the attack particle go from attacker to target
		vstart.y += 0.5f;
		Vector3 vend = tattacktarget.position;
		vend.y += 0.5f;
		Vector3 vdestination = vend - vstart;
		attacksfx thisattackSFX = thisattack.findsfxbystyle (currentcombatant.FightingStyle);
		GameObject oAP = null;
		// An attack with no projectile, or a projectile without one of the two destroy scripts,
		// goes straight to the hit. Otherwise the projectile's script is given this master to call
		// back.
		if (thisattackSFX.oattackparticle) {
			oAP =Instantiate(thisattackSFX.oattackparticle,	// Launch the attack projectile
			                    vstart,
			                    Quaternion.LookRotation(vdestination)) as GameObject;
		}
		if (oAP && oAP.GetComponent<destroyparticleontarget>()) {
			destroyparticleontarget pot = oAP.GetComponent<destroyparticleontarget>();
			pot.vtarget = vend;
			pot.combatscript = this;
		}
		else if (oAP && oAP.GetComponent<destroyparticlebytime>()) {
			destroyparticlebytime pbt = oAP.GetComponent<destroyparticlebytime>();
			pbt.combatscript = this;
		}
		else {
		attacksfxhit();
		}
	}
	
	public void attacksfxhit () {
		
		combatattack thisattack = currentattack;
		attacksfx thisattackSFX = thisattack.findsfxbystyle (currentcombatant.FightingStyle);
		if (thisattackSFX.oattackboom) {
			GameObject oboom = Instantiate(thisattackSFX.oattackboom,	// Some applied sook
			                              tattacktarget.position,
			                              tattacktarget.rotation) as GameObject;
		}
		// A zone comes from the attack first, and from the booster only when the attack has none.
		if (thisattack.attackzone) {
			StartCoroutine(ZoneAOE(thisattack));
		}
		else if (currentbooster.attackzone) {
			StartCoroutine(ZoneAOE(currentbooster));
		}
		for(int j = 0; j < currentattacktargets.Length; j++) {		// Get the hits and aniamtion going, after a wait for projectile, if any, and found in characters persnal script
			attackforcedmovement thisattacksFM = null;
			charactercombatsheet currenttarget = currentattacktargets[j].GetComponent<charactercombatsheet>();
			if(thisattack.findFMSFXbystyle (currentcombatant.FightingStyle, currenttarget.bisprimaryFMtarget)) {
				thisattacksFM = thisattack.findFMSFXbystyle (currentcombatant.FightingStyle, currenttarget.bisprimaryFMtarget);
			}
			else if (currentbooster.findFMSFXbystyle (currentcombatant.FightingStyle, currenttarget.bisprimaryFMtarget)) {
				thisattacksFM = currentbooster.findFMSFXbystyle (currentcombatant.FightingStyle, currenttarget.bisprimaryFMtarget);
			}
			
			// Targets with no recorded type get no hit animation; the index j ties each target to
			// its type and forced-move destination.
			if(currenttargettypes[j] == SFXTargetTypes.PrimaryTarget) {
				StartCoroutine(targettiming(
					thisattackSFX.fprimaryhittime,
					currentattacktargets[j],
					thisattackSFX.iprimaryhitanimation,
					thisattackSFX.primaryhitfx,
					thisattackSFX.primaryyhittype,	// Attcking & primary target are handled seperetly since currently they both use a chunk of the same logic,
					currentforcedmovementdestinations[j],	// so unless I figure out a way to get it all into one call, theyll stay seperate for now
					thisattackSFX.bFMhit,
				thisattacksFM));
			}
			if(currenttargettypes[j] == SFXTargetTypes.SecondaryTarget) {
				StartCoroutine(targettiming(
					thisattackSFX.fsecondaryhittime,
					currentattacktargets[j],
					thisattackSFX.isecondaryhitanimation,
					thisattackSFX.secondaryhitfx,
					thisattackSFX.secondaryhittype,
					currentforcedmovementdestinations[j],
					thisattackSFX.bFMhit,
					thisattacksFM));
			}
			if(currenttargettypes[j] == SFXTargetTypes.BoonBuddy) {
				StartCoroutine(targettiming(
					thisattackSFX.fboontime,
					currentattacktargets[j],
					thisattackSFX.iboonreaction,
					thisattackSFX.boonhitfx,
					thisattackSFX.boonhittype,
					currentforcedmovementdestinations[j],
					thisattackSFX.bFMhit,
					thisattacksFM));
			}
		}
	}
	
	private IEnumerator targettiming (float[] fwaittime, charactercombatmovement thistarget, int[] ihitreaction, attackhitfx[] hitfx, AttackHitTypes[] thishittype, gridcellscript forcedmovementdestination, bool[] bFMhit, attackforcedmovement thisattacksfm) {
		combatattack thisattack = currentattack;
		int itimingcount = 0;
		// Each entry in the reaction list is one hit, waiting fwaittime of the same index first,
		// so the wait and hit-type arrays must be at least as long as ihitreaction.
		while (itimingcount < ihitreaction.Length) {	// Animations are staggered for each target with these variables, to allow for different single and multiple
			yield return new WaitForSeconds(fwaittime[itimingcount]);	// projectles, as well as a charging up reaction and recoil
			// A target already reacting gets the stacked reaction flag instead, so a second hit
			// plays on top without breaking the first.
			if(thistarget.anim.GetBool("reaction")) {
				thistarget.anim.SetBool("reactionstack", true);	// New animation module supports multiple anims going at once, so we just secondstack it if anything else
			}																// is going so nothing breaks, and adds something visually good to multiple hits. super easy fix
			else {
				thistarget.anim.SetBool("reaction", true);
			}
			
			// bFMhit can be shorter than the reaction list; a missing entry counts as no movement
			// on that hit.
			if(bFMhit.Length > itimingcount && bFMhit[itimingcount] && thistarget.homegrid != forcedmovementdestination) {	// If a character is getting forced moved
				thistarget.forcedmovepath(forcedmovementdestination, tattacktarget, thisattacksfm.iFManim);	// move
			}
			else if (thisattacksfm != null && ihitreaction.Length == itimingcount + 1 && thistarget.homegrid != forcedmovementdestination) {	// forces last hit in the anim loop + a FMA to get executed. will change this eventually too
				thistarget.forcedmovepath(forcedmovementdestination, tattacktarget, thisattacksfm.iFManim);
			}
			else {
				thistarget.firegethitanimation(ihitreaction[itimingcount], tattacktarget);	// take a hit...
			}
			
			attackhitfx thishitfx;
			
			// A forced-move hit effect replaces every per-hit effect for this target.
			if(thisattacksfm != null && thisattacksfm.fmhitfx != null) {
				thishitfx = thisattacksfm.fmhitfx;	// use a specialized hit if a character is forced moved, different inidividual hits aren't allowed yet, and maybe ill change idk
			}
			else {
				thishitfx = hitfx[itimingcount];
			}
				
			if (thishitfx) {	// ...with the necessary params...
				charactercombatmovement attackermovescript = currentcombatant.GetComponent<charactercombatmovement>();
				GameObject oparticleprefab = thishitfx.hitparticleselect(	// search those params for an animation to spawn
					attackermovescript,
					thistarget,
					thishittype[itimingcount]);
			
				Vector3 vhitpartpos = thistarget.transform.position;	// yes I have to do this slightly awkward song and dance I haven't yet figured out a better way
				vhitpartpos.y += 1f;	// to shift a spawning particle slightly higher on a character than where it was welded to in unity
				GameObject oprojectile = Instantiate(	// put out the hit & make it a child of the one getting hit
					oparticleprefab,
					vhitpartpos,	// here
					thistarget.transform.rotation) as GameObject;
				oprojectile.transform.parent = thistarget.transform;	// yup
			}
			itimingcount++;
		}
		charactercombatsheet thissheet = thistarget.GetComponent<charactercombatsheet>();
		thissheet.guicopattack();	// for some reason it won't update the GUI HP until im done with all this stuff, so before the coroutine gets deleted I begged it to go
	}
	
	/// <summary>
	/// zonemasters holds 10 zones at once; a new zone takes the first free slot, a spent zone's too.
	/// </summary>
	private IEnumerator ZoneAOE (combatattack thisattack) {
		int c = 0;
		GameObject ozonemaster = Instantiate(	// Put out a manager for the zone, don't need anything on the tile once we have this suporting it.
			ozonemasterprefab,
			currentattackcell.transform.position,
			currentattackcell.transform.rotation) as GameObject;
		combatzonemaster zonemasterscript = ozonemaster.GetComponent<combatzonemaster>();
		// The zone is registered before its wait, so the round-start countdown can see it right
		// away.
		izonemastercount = System.Array.FindIndex(zonemasters, z => !z);	// First free slot
		zonemasters[izonemastercount] = zonemasterscript;
		zonemasterscript.iduration = thisattack.attackzone.iduration;
		zonemasterscript.zoneinitiator = currentcombatant;
		izonemastercount++;
		
		bool bissingleparticle = false;
		if (thisattack.attackzone.findzonesingleparticlesbystyle(currentcombatant.FightingStyle)) {	// Check for a flat aoe
			zonemasterscript.boneparticle = true;
			bissingleparticle = true;
		}
		while (c < currentzoneaoecells.Length) {	// Go through each grids effected, setup their clauses, and store their refs in the manager script
			// Blocking zones retype their cells to Zone so movement access checks treat them as
			// impassable.
			if(thisattack.attackzone.bblockingzone) {
				currentzoneaoecells[c].gridtype = Gridtypes.Zone;	// ensures block zones are impassable
			}
			currentzoneaoecells[c].hexzone = thisattack.attackzone;
			zonemasterscript.zonecells[zonemasterscript.icount] = currentzoneaoecells[c];
			currentzoneaoecells[c].zonemaster = zonemasterscript;
			zonemasterscript.icount++;
			c++;
		}
		
		yield return new WaitForSeconds(thisattack.attackzone.fwaittime);	// Wait for zone to appear
		
		if (bissingleparticle) {
			GameObject ozoneparticlein = Instantiate(	// spawn flat zone particles
				thisattack.attackzone.findzonesingleparticlesbystyle(currentcombatant.FightingStyle),
				currentattackcell.transform.position,
			    currentattackcell.transform.rotation) as GameObject;
			currentattackcell.ozoneparticle = ozoneparticlein;
			// With a single particle, it is stored at slot icount, the index just past the last
			// filled cell.
			zonemasterscript.ozoneparticles[zonemasterscript.icount] = ozoneparticlein;
			
		}
		else {
			c = 0;
			while (c < currentzoneaoecells.Length) {
				GameObject ozoneparticlein = Instantiate(	// Else, the default, spawn anims on each grid effected
					thisattack.attackzone.findzoneparticlesbystyle(currentcombatant.FightingStyle),
					currentzoneaoecells[c].transform.position,
				    currentzoneaoecells[c].transform.rotation) as GameObject;
				currentzoneaoecells[c].ozoneparticle = ozoneparticlein;
				zonemasterscript.ozoneparticles[c] = ozoneparticlein;
				c++;
			}
		}
	}
	
	public void waitforattackover () {	// Since I don't have a lick of animation for some monsters, fake a projectile spawing after 1 sec so battle doesn't drasitcally stall
		StartCoroutine(combatwait());
	}
	
	private IEnumerator combatwait () {
		bool bisover = false;
		
		// Waits until every combatant's animator reports idle, checked every 0.1 seconds; one
		// non-idle animator restarts the wait.
		while(!bisover) {	// When a projectile hits a sleeping executioner, check to see that everyone's back to idle before turning control back over to player, or whatever
			int i = 0;
			while(i < initiativeorder.Length) {
				Animator panim = initiativeorder[i].GetComponent<charactercombatmovement>().anim;
				if(panim.GetBool("idle")) {
					bisover = true;
				}
				else {
					bisover = false;
					break;
				}
				i++;
			}
			yield return new WaitForSeconds (0.1f);	// Because our old friend **infinite loop**, was gonna crash the game without a slight break
		}
		
		attackisover();
	}
	
	public void attackisover () {	// An attack has (well, guessed to) conclude
		// This is the real forced move (last argument false), applied after animations end so
		// later targeting starts from the new positions. A forfeited attack moved no one.
		gridcellscript[] FMaoecells = cphase != Combatphase.Attackgo ? null : currentcombatgrid.gridFMaoe(	// FM everyone affected by the last attack, so the next one doesn't target in a weird spot
					currentattackcell.icoord1,
					currentattackcell.icoord2,
					currentattackcell,
					currentattacktargets,
				    false);
		currentcombatgrid.clearhexthreat();
		refreshcharacterbanes(walkmaster.oactivemover);
		charactercombatmovement attackscript = currentcombatant.GetComponent<charactercombatmovement>();
		attackscript.firespecialanimation(0);
		attackscript.anim.SetBool("attack", false);	// slam those attack animations back into idle, so next motion is from idle, not a frozen last hit
		
		if(walkmaster.oactivemover.tag == "PC") {	// If a pc just got done attacking...
			// A dead attacker or one on its second action ends the turn. A bonus move is offered
			// only when the attack or booster has one and an action is left.
			if (bsecondactionbeingtaken || currentcombatant.bisdead) {	// ...and they're out of action, or are dead (which is wasted in the current d&d implimentation; will have to either loose ability to move once you hit
				currentpcactiontype = PcActionTypes.None;				// 0 (might be a bad idea because of the current system, one bad roll and monks are useless), or we have different FSM events for a monk's move go fishing...
				combatmasterFSM.Fsm.Event("Second Action Done");		// I don't know, it'll take time)...go back to decimation to move on to the next guy
			}
			else if (currentattack.attackmove != null || currentbooster.attackmove != null) {	// ...else, if they can still move, menu up for that
				cphase = Combatphase.MoveAfterAttack;
				currentpcactiontype = PcActionTypes.Bonusmove;
				combatmasterFSM.Fsm.Event("PC Bonus Move");
			}
			else {
				bsecondactionbeingtaken = true;	// Else go back to decimation
				combatmasterFSM.Fsm.Event("PC Attack Complete");
			}
		}
		else {
			combatmasterFSM.Fsm.Event("NPC Second Move Complete");	// Or get back to decimation if we're in an npc turn
		}
		
	}
	

	
	public void turnover () { // All actions are finished, tell the FSM to stop updating character actions
		cphase = Combatphase.Turnover;
		clearcombatbuttons();
		int i = 0;
		// Reads up to the first null entry, so banes must stay packed at the front.
		while(i < currentcombatant.banelist.Length && currentcombatant.banelist[i]) {	// While this char has banes....
			// Duration 99 and -1 are left untouched, so those banes never expire here. 0 removes
			// the bane and 1 or more counts down, so a bane with 2 lasts through two more turn
			// ends and is removed on the third.
			if (currentcombatant.ibanedurations [i] == 99) {
			}
			else if(currentcombatant.ibanedurations[i] == -1) {
			}
			else if(currentcombatant.ibanedurations[i] == 0) {	// If a bane has ran out its course, remove it
				banemanagerscript.removebane(currentcombatant, i, currentcombatant.banelist[i]);
			}
			
			else if(currentcombatant.ibanedurations[i] >= 1) {	// If the bane is still in action, decrement it's count
				currentcombatant.ibanedurations[i]--;
			}
			i++;
		}
	}
		
	
	
	
	private void clearcombatbuttons () {	// just switch off all the attack buttons, so another char can be picked the next turn
		
		// Turning on the first toggle of each group before hiding them gives a known selection
		// when buttons come back.
		UIToggle thistoggle = 	tattackbuttons[0].GetComponent<UIToggle>();
		thistoggle.value = true;
		thistoggle = 	tboosterbuttons[0].GetComponent<UIToggle>();
		thistoggle.value = true;
		
		// The loop is fixed at 6, so both button arrays need six entries.
		for (int j = 0; j < 6; j++) {
			tattackbuttons[j].gameObject.SetActive(false);
			tboosterbuttons[j].gameObject.SetActive(false);
			toverbutton.gameObject.SetActive(false);
			tattackfirstbutton.gameObject.SetActive(false);
		}		
	}
	
	private void setupcombatbuttons () {
		clearcombatbuttons();
		
		// Buttons appear only when the selected object is the active mover; otherwise they stay
		// cleared.
		if(walkmaster.oselectedobject == walkmaster.oactivemover) {	// The player is in full control of whomever we're in the auto decimatio battle sequence for right now
			if (currentpcactiontype == PcActionTypes.Move) {	// choosing their move 
				toverbutton.gameObject.SetActive(true);		// setup the button to tell it they're movement is over
				combatbutton toverbuttonlabel = toverbutton.GetComponent<combatbutton>();
				toverbuttonlabel.label.text = "Move Complete";
				toverbuttonlabel.texture.mainTexture = tblank;
				toverbuttonlabel.buttontype = Buttontypes.Phaseover;

                // Attack First is offered to melee attackers only before any action is used and
                // before a move is locked in.
                if (currentcombatant.FoeType == FoeTypes.HumanoidAttackerMelee && !bsecondactionbeingtaken && lockedinmove == null) {
				    tattackfirstbutton.gameObject.SetActive(true);	// setup the button to tell it they're attacking first, if they have yet to make a second action
				    combatbutton attackfirstlabel = tattackfirstbutton.GetComponent<combatbutton>();
				    attackfirstlabel.label.text = "Attack First";
				    attackfirstlabel.texture.mainTexture = tblank;
				    attackfirstlabel.buttontype = Buttontypes.AttackFirst;
                }
				int i = 0;
				int iattacktransformcount = 0;
				// No move buttons are laid out during MoveAfterAttack. With a locked move only
				// that move is shown, and buttons fill from slot 0 leaving no gaps.
				while(cphase != Combatphase.MoveAfterAttack && i < 6) {	// Setup the buttons for the players allowed moves from this point. if they are able to move somehow, i.e. attack filed them up
					if(currentcombatant.moves[i]) {	// If this character has this move in its inventory do this...
						if(lockedinmove == null || currentcombatant.moves[i] == lockedinmove) {
							attacksonbuttons[iattacktransformcount] = currentcombatant.moves[i];	// tell the button what move to send us after we press it
							tattackbuttons[iattacktransformcount].gameObject.SetActive(true);		// and then turn it on
							UIToggle thisstancetoggle = tattackbuttons[iattacktransformcount].GetComponent<UIToggle>();
							combatbutton thiscombatbutton = tattackbuttons[iattacktransformcount].GetComponent<combatbutton>();
							thiscombatbutton.label.text = currentcombatant.moves[i].sname;
							thiscombatbutton.texture.mainTexture = currentcombatant.moves[i].txicon;
							iattacktransformcount++;						// for the next move being set up
						}
					}
					i++;
				}
                // Auto-pressing the first move button sets currentmove and imovesleft so movement
                // can start without a click; a move going on keeps the moves it has left.
                if (tattackbuttons[0].gameObject.activeInHierarchy && cphase != Combatphase.Movementgo) {
				    UIToggle movestancetoggle = tattackbuttons[0].GetComponent<UIToggle>();
				    movestancetoggle.value = true;
                    presscombatbutton(0, Buttontypes.Attack);
                }
			}
			if(currentpcactiontype == PcActionTypes.Bonusmove) {	// If the char is set up for a bonus move, setup the move buttons again
				// The attack's bonus move wins over the booster's; attackisover sends this state
				// only when one of them is set.
				if(currentattack.attackmove) {
					attacksonbuttons[0] = currentattack.attackmove;	// They might also have a bonus move just from using their booster, checks for both
				}
				else {
					attacksonbuttons[0] = currentbooster.attackmove;
				}
				tattackbuttons[0].gameObject.SetActive(true);
				UIToggle thisstancetoggle = tattackbuttons[0].GetComponent<UIToggle>();
				combatbutton thiscombatbutton = tattackbuttons[0].GetComponent<combatbutton>();
				thiscombatbutton.label.text = attacksonbuttons[0].sname;
				thiscombatbutton.texture.mainTexture = attacksonbuttons[0].txicon;
				
				toverbutton.gameObject.SetActive(true);	// Go ahead and turn the over button back on
				combatbutton moveoverforceoutlabel = toverbutton.GetComponent<combatbutton>();
				moveoverforceoutlabel.label.text = "Move Complete";
				moveoverforceoutlabel.texture.mainTexture = tblank;
				moveoverforceoutlabel.buttontype = Buttontypes.Phaseover;
                if (tattackbuttons[0].gameObject.activeInHierarchy) {
				    UIToggle movestancetoggle = tattackbuttons[0].GetComponent<UIToggle>();
				    movestancetoggle.value = true;
                    presscombatbutton(0, Buttontypes.Attack);
                }
			}
		if (currentpcactiontype == PcActionTypes.Attack) { // They're choosing an attack to pick a target with
				toverbutton.gameObject.SetActive(true);	// Setup an over button to give them stop it at any point
				combatbutton toverbuttonlabel = toverbutton.GetComponent<combatbutton>();
				toverbuttonlabel.label.text = "Forfeit Attack";
				toverbuttonlabel.texture.mainTexture = tblank;
				toverbuttonlabel.buttontype = Buttontypes.Phaseover;
				lockedinattack = null;
				lockedinbooster = null;
            // Melee attackers who haven't acted yet may move first; everyone else is offered an
            // extra move in place of the attack.
            if (currentcombatant.FoeType == FoeTypes.HumanoidAttackerMelee && !bsecondactionbeingtaken) {	// If they haven't moved yet, give them the option to move first
				tattackfirstbutton.gameObject.SetActive(true);
				combatbutton attackfirstlabel = tattackfirstbutton.GetComponent<combatbutton>();
				attackfirstlabel.label.text = "Move First";
				attackfirstlabel.texture.mainTexture = tblank;
				attackfirstlabel.buttontype = Buttontypes.MoveFirst;
            }
            else {
                tattackfirstbutton.gameObject.SetActive(true);	// Give them the option to swap their attack for a second move if they move first
                combatbutton attackfirstlabel = tattackfirstbutton.GetComponent<combatbutton>();
                attackfirstlabel.label.text = "Extra Move";
                attackfirstlabel.texture.mainTexture = tblank;
                attackfirstlabel.buttontype = Buttontypes.MoveInstead;
            }
			lockedinattack = null;	// Doublecheck attacks have been locked out, since they'll be added back soon, but 
			lockedinbooster = null;	//this will always act on empty arrays since this code's at the start.
			int iattacktransformcount = 0;
			
			for (int i = 0; i < currentcombatant.attacks.Length; i++) {	// Go throuh each attack and set up a button for it
				if(currentcombatant.attacks[i] != null) {
					attacksonbuttons[iattacktransformcount] = currentcombatant.attacks[i];
					tattackbuttons[iattacktransformcount].gameObject.SetActive(true);
					UIToggle thisstancetoggle = tattackbuttons[iattacktransformcount].GetComponent<UIToggle>();
					combatbutton thiscombatbutton = tattackbuttons[iattacktransformcount].GetComponent<combatbutton>();
					thiscombatbutton.label.text = currentcombatant.attacks[i].sname;
					thiscombatbutton.texture.mainTexture = currentcombatant.attacks[i].txicon;
					tattackbuttons[iattacktransformcount].GetComponent<Collider>().enabled = true;
					
					// While threatened, attacks not usable in melee stay visible but unclickable,
					// unless the booster dodges threat.
					if(currentcombatant.bisthreatened && !currentcombatant.bdodgingthreat) {	// If a pc's threatened by an npc and can't dodge it
						combatattack thisattack = currentcombatant.attacks[i] as combatattack;
						if(!thisattack.buseinmelee) {										// and they picked an attack that can't be used in gmelee
							tattackbuttons[iattacktransformcount].GetComponent<Collider>().enabled = false;	// Make the make unclickable
							thiscombatbutton.label.text = thiscombatbutton.label.text + "\n MELEE BLOCKED";	// add some buys on the button lable
						}
					}
					
					iattacktransformcount++;
				}
			}
						
			// The first clickable attack is pressed so currentattack is set before the preview
			// runs. This indexes buttons by attack slot, which matches the layout only when the
			// attack slots are packed.
			for (int i = 0; i < currentcombatant.attacks.Length; i++) {	// Give the player an attack to start off with, since preview is momentarily dependent on current attack if
				if(tattackbuttons[i] != null && tattackbuttons[i].GetComponent<Collider>().enabled) {	// we're choosing a booster move
					UIToggle thisstancetoggle = tattackbuttons[i].GetComponent<UIToggle>();
					thisstancetoggle.value = true;
					presscombatbutton(i, Buttontypes.Attack);
					break;
				}
			}
			
			iattacktransformcount = 0;
			for (int i = 0; i < currentcombatant.boosters.Length; i++) {	// do the same for the char's boosters, if any
				if(currentcombatant.boosters[i] != null) {
					boostersonbuttons[iattacktransformcount] = currentcombatant.boosters[i];
					tboosterbuttons[iattacktransformcount].gameObject.SetActive(true);
					UIToggle thisstancetoggle = tboosterbuttons[iattacktransformcount].GetComponent<UIToggle>();
					combatbutton thiscombatbutton = tboosterbuttons[iattacktransformcount].GetComponent<combatbutton>();
					thiscombatbutton.label.text = currentcombatant.boosters[i].sname;
					thiscombatbutton.texture.mainTexture = currentcombatant.boosters[i].txicon;
					tboosterbuttons[iattacktransformcount].GetComponent<Collider>().enabled = true;
					
					if(currentcombatant.bisthreatened) {	// Check melee block conditions again, even though you'd prolly have to climb a mountain to find a
						combatattack thisattack = currentcombatant.boosters[i] as combatattack;	// booster that has the direct ability to change this in malee
						if(!thisattack.buseinmelee) {
							tboosterbuttons[iattacktransformcount].GetComponent<Collider>().enabled = false;
							thiscombatbutton.label.text = thiscombatbutton.label.text + "\n MELEE BLOCKED";
						}
					}
					
					iattacktransformcount++;
				}
			}
			
			// Pressing a booster runs the melee block logic again with its dodge setting.
			for (int i = 0; i < currentcombatant.boosters.Length; i++) {	// Find something about a booster that can be used, and pick it to kick off initial preview
				if(tboosterbuttons[i] != null && tboosterbuttons[i].GetComponent<Collider>().enabled) {
					UIToggle thisstancetoggle = tboosterbuttons[i].GetComponent<UIToggle>();
					thisstancetoggle.value = true;
					presscombatbutton(i, Buttontypes.Booster);
					break;
				}
			}
		}
		}
		// Controls come back on only after buttons are rebuilt, matching pcmoveisover turning them
		// off.
		bcontrolson = true;	// No choices are being made, but we're not in decimation right now, so start polling the combat button clicks. might be better to move this in
	}
	
	public void selectcombatpc (GameObject opc) {	// Activate a pc, and do pc stuff...
		basepcinfo oselectedpccheck = opc.GetComponent<basepcinfo>();
		refreshcharacterbanes(opc);	// ...show, not tell...
		guimanagerscript.pcguidetails(walkmaster.oselectedpc.GetComponent<charactercombatsheet>());	// ...give pc next's move the GUI...
		if (cphase != Combatphase.Attackgo) {	// An attack playing out keeps its picks, and its buttons off
			setupcombatbuttons();
		}
	}
	
	public void selectcombatnpc (GameObject onpc) {	// or,... activate an npc, and change gears for what we need in the gui
		charactercombatsheet onpccheck = onpc.GetComponent<charactercombatsheet>();
		guimanagerscript.npcguidetails (onpccheck);
		refreshcharacterbanes(onpc);
		NPCchoosemovement();
	}
	
	public void refreshcharacterbanes (GameObject ochar) {	// ... updates the banes of a given char, to make sure the GUI picks up on nothing that wasn't supposed to be changed
		charactercombatsheet thischaracter = ochar.GetComponent<charactercombatsheet>();	// ...same thing, but for everyone if the movealreadysexists bool in aimanager script is false
		// Only five slots are shown, stopping at the first missing HUD texture.
		for(int i = 0; i < 5 && thischaracter.hudbanetextures[i]; i++) {	// textures are updated with each texture individually...
			if(thischaracter.banelist[i]) {	// ... if the bane exists, otherwise, set it to a blank texture
				// The shared HUD rows change only for the acting, selected or active characters,
				// while each character's own bane icons always update.
				if(ochar == currentcombatant || ochar == walkmaster.oactivepc || ochar == walkmaster.oselectedobject || ochar == walkmaster.oselectednpc || ochar == walkmaster.oselectedpc) {
				if(thischaracter.bispc) {	// This is a chunk of code that got out of control. Originally, there were 2 bane hud parts lining the bottom of the screen, controled by characters
					pcbanes[i].mainTexture = thischaracter.banelist[i].tbanepic;	// But I needed some more screen space to get the sims in, and the init list going, and I figured we could get enough info from the bane ball
					pcbanes[i].GetComponent<combatbanemouseover>().banedata = thischaracter.banelist[i] as combatbane;	// So the scripts were already set up to update both banes and to make sure it
				}																		// Only updates if someone's selected. getting rid of the 2ad hud called for some changes in this script for some odd reason
				else {
					npcbanes[i].mainTexture = thischaracter.banelist[i].tbanepic;
					npcbanes[i].GetComponent<combatbanemouseover>().banedata = thischaracter.banelist[i] as combatbane;
				}
				}
				thischaracter.hudbanetextures[i].mainTexture = thischaracter.banelist[i].tbanepic;
			}
			else {
				if(ochar == currentcombatant || ochar == walkmaster.oactivepc || ochar == walkmaster.oselectedobject || ochar == walkmaster.oselectednpc || ochar == walkmaster.oselectedpc) {
				if(thischaracter.bispc) {
					pcbanes[i].mainTexture = tblank;
					pcbanes[i].GetComponent<combatbanemouseover>().banedata = null;
				}
				else {
					npcbanes[i].mainTexture = tblank;
					npcbanes[i].GetComponent<combatbanemouseover>().banedata = null;
				}
				}
				thischaracter.hudbanetextures[i].mainTexture = tblank;
			}
		}
	}
	
	
	
	
	
	public void presscombatbutton(int ibutton, Buttontypes buttontype) {	// Handle mechanics for pressing one of the combat buttons, to save what the player picked
		lastspecialbuttonpressed = buttontype;
		// Phase over ends whichever action is in progress: a move through pcmoveisover, an attack
		// through attackisover.
		if(buttontype == Buttontypes.Phaseover) {
			if (currentpcactiontype == PcActionTypes.Move || currentpcactiontype == PcActionTypes.Bonusmove) {
				pcmoveisover();
			}
			else if (currentpcactiontype == PcActionTypes.Attack) {
				attackisover();
			}
		}
		
		if(buttontype == Buttontypes.AttackFirst) {
			combatmasterFSM.Fsm.Event("Attack First");
		}
		if(buttontype == Buttontypes.MoveFirst) {
			combatmasterFSM.Fsm.Event("Move First");
		}
		if(buttontype == Buttontypes.MoveInstead) {
			combatmasterFSM.Fsm.Event("Move Replace Attack");
		}
		
		
		if(currentpcactiontype == PcActionTypes.Move || currentpcactiontype == PcActionTypes.Bonusmove) {
			
			
			if(buttontype == Buttontypes.Attack) {
				currentmove = null;
				
					if(buttontype == Buttontypes.Attack) {
						currentmove = attacksonbuttons[ibutton] as combatmove;
						imovesleft = setmove(currentmove);
					}
			}
		}
		
		
		if(currentpcactiontype == PcActionTypes.Attack) {
			
			if(buttontype == Buttontypes.Attack) {
				currentattack = null;
				currentattack = attacksonbuttons[ibutton] as combatattack;
			}
			if(buttontype == Buttontypes.Booster) {
				currentbooster = null;
				currentbooster = boostersonbuttons[ibutton] as combatbooster;
				
				
				// Choosing a booster switches melee blocking on or off for attacks.
				currentcombatant.bdodgingthreat = currentbooster.bdodgethreat;	// let mechanics know if these guys picked a booster that's allowed in melee
				if(currentbooster.bdodgethreat) {
					unblockattacks();
				}
				else {
					blockattacks();
				}
			}
		}
	}
	
	
	public int setmove() {
	charactercombatmovement currentcharmovescript = currentcombatant.GetComponent<charactercombatmovement>();
		return setmove (currentmove, currentcharmovescript.homegrid);
	}
	
	public int setmove(combatmove movetocheck) {
		charactercombatmovement currentcharmovescript = currentcombatant.GetComponent<charactercombatmovement>();
		return setmove (movetocheck, currentcharmovescript.homegrid);
	}
	
	/// <summary>
	/// Bonus speed comes from the booster's move only when the chosen move is the attack's own
	/// bonus move. Melee humanoids add 2 on non-bonus moves. A threatened start gives only 1 step
	/// unless the move can reach Threatened grids. Example: speed 3 threatened without access gives
	/// 1; with access, as a melee humanoid, gives 5.
	/// </summary>
	public int setmove(combatmove movetocheck, gridcellscript moveorigincell) {	// Get the proper # of moves a char has based on if they're threatened ... need to change to cumbersome to shift.
		Gridtypes starthextype = moveorigincell.gridtype;
		int imoves = 0;
		int iattackspeedbonus = 0;
		if(currentattack && currentattack.attackmove && movetocheck == currentattack.attackmove && currentbooster.attackmove != null) {
			iattackspeedbonus = currentbooster.attackmove.ispeed;
		}
        if (currentcombatant.FoeType == FoeTypes.HumanoidAttackerMelee && movetocheck.BonusMove == false)	// If dnd bpc is possible with the class abs, or w/e what the non pc classes are
        {
            iattackspeedbonus += 2;
        }
		if(starthextype == Gridtypes.ActorThreatened || starthextype == Gridtypes.Threatened) {	// If the player's threatened, let'm do their move under a different block
			imoves = 1;
			for (int i = 0; i < movetocheck.accessablegrids.Length; i++) {
				if(movetocheck.accessablegrids[i] == Gridtypes.Threatened) {
					imoves = movetocheck.ispeed + iattackspeedbonus;
					break;
				}
			}
		}
		
		else {
			imoves = movetocheck.ispeed + iattackspeedbonus;	// Else let the movecheck do its thing, and return that, plus the atk speed bonus, if any
		}
		return imoves;
	}
	
	
	
	public Color gridcolor (Gridtypes gridtype) {	// Get an appropriate overlay color based on the hex's status
		
		// Types not listed get the default color; Threatened shares the foe color.
		Color colortoreturn = gridcolors[0];
		if(gridtype == Gridtypes.Actor) {
			colortoreturn = gridcolors[1];
		}
		if(gridtype == Gridtypes.ActorThreatened) {
			colortoreturn = gridcolors[2];
		}
		if(gridtype == Gridtypes.AllyOccupied || gridtype == Gridtypes.FMallyOccupied || gridtype == Gridtypes.FMDestinationcurrentlyallyoccupied) {
			colortoreturn = gridcolors[3];
		}
		if(gridtype == Gridtypes.FoeOccupied || gridtype == Gridtypes.FMFoeOccupied || gridtype == Gridtypes.FMDestinationcurrentlyfoeoccupied) {
			colortoreturn = gridcolors[4];
		}
		if(gridtype == Gridtypes.Threatened) {
			colortoreturn = gridcolors[4];
		}
		if(gridtype == Gridtypes.Threatenedbutlast) {
			colortoreturn = gridcolors[5];
		}

		return colortoreturn;
		
	}
	
	public void checktileeffects (charactercombatmovement charmovescript, gridcellscript newhex) {	// Check a char's new hex for any clauses, zone ones or boost move ones
		
		// A zone fires once per zone per turn. A non-blocking zone fires only when the grid denies
		// Zone access for movement.
		if(newhex.hexzone && lastzone != newhex.zonemaster) {	// See if this char stepped over a zone (or 2 zones, or maybe a zone and a clause too, and doupble check they havent been in it already at the beginning of htir turn
			if(newhex.hexzone.bblockingzone || !currentcombatgrid.checkaccess(Gridtypes.Zone, AccessCheckTypes.Move)) {	// or they can just move through it because the char has flight and the zone isn't blocking...
				charactercombatsheet thistarget = charmovescript.GetComponent<charactercombatsheet>();
				lastzone = newhex.zonemaster;
				for (int i = 0; i < newhex.hexzone.clauselist.Length && newhex.hexzone.clauselist[i]; i++) {	// Check this zone for all it's clauses and call them
					newhex.hexzone.clauselist[i].checkclause(ClauseTypes.AddBane,
																					thistarget,
																					newhex.zonemaster.zoneinitiator,
																					cphase);
				}
			}
		}
		// Fragile zone cells clear as soon as someone steps on them.
		if(newhex.hexzone && newhex.hexzone.bfragile) {
			newhex.zonemaster.clearzonecell(true, 0, newhex);	// Tell the master of a given zone that this cell is fragile and gets cleard manually. otherwise, not much else to do
		}
			
	    // check move for boost moves everytime they change hexes, regardless of zones, since I beleive move boosts dont give access to zones in boost, but stay on theh same char
		if(lasttriggrid == Gridtypes.Nil || lasttriggrid != newhex.gridtype) {	// new tile, ignores the case where someone steps into the same thing as before, not on initial move start to avoid double clauses
			lasttriggrid = newhex.gridtype;	// but we still want to not call these clauses over and over when someone stays in teh same spot or path
			for (int i = 0; i < currentmove.reactiongrids.Length; i++) {	// Check clauses for the current move first
				if(currentmove.reactiongrids[i] != newhex.gridtype) continue;	// every entry for this grid type fires, wherever it sits
				currentmove.clauselist[i].checkclause(ClauseTypes.Any,	// FSM events as moethods are stubborn, and this clause may or may not be the value on teh FSM,
																					currentcombatant,	// so we have to call them thru c# and not FSM GlobalEvents
																					currentcombatant,	// or, in theory (when I get there) FSM events are a type of clause that we check thru this method, too
																					Combatphase.Any);
			}
				
		}
	}
	
	
	public bool checkdmgsyntax (charactercombatsheet target, charactercombatsheet attacker, charactercombatsheet primarytarget, TargetTypes dmgtargettype) {
			
		bool bdmgtargetpasses = true;	// Passes the first "Primary damage target" set, checks agains attacker & primary target
		bool bdmgalliances = true;	// Passes the second "Primary/secondary damage alliances && premt", just targetting who's in an ally or foe relationship
		
		// Primarytarget passes only the priority target. The attacker passes only for
		// AttackerinAOE. Then the ally or foe filter is applied.
		if(dmgtargettype == TargetTypes.Primarytarget && target != primarytarget) {	// Primary target getting primary dmg...
			bdmgtargetpasses = false;
		}
		if(target == attacker && dmgtargettype != TargetTypes.AttackerinAOE) {	// ... or the attacker only gets dmg...
			bdmgtargetpasses = false;
		}
		
		if(dmgtargettype == TargetTypes.AlliesOnly && attacker.bispc != target.bispc) {	//...allies...
			bdmgalliances = false;
		}
		if(dmgtargettype == TargetTypes.FoesOnly && attacker.bispc == target.bispc) {	//..or foes...
			bdmgalliances = false;
		}
			
			if(bdmgtargetpasses && bdmgalliances) {	// ...got hit by dmg by "this" dmg targettype...
				return true;
			}
				
	return false;	// ...Else something isnt right, be on your way, targetted character
		
	}
	
	private void unblockattacks() {	// Enable all attack buttons again after a booster that dodges threat is chosen
		for (int i = 0; i < currentcombatant.attacks.Length; i++) {
			if(currentcombatant.attacks[i] != null) {
					combatbutton thiscombatbutton = tattackbuttons[i].GetComponent<combatbutton>();
					thiscombatbutton.label.text = currentcombatant.attacks[i].sname;
					thiscombatbutton.texture.mainTexture = currentcombatant.attacks[i].txicon;
					tattackbuttons[i].GetComponent<Collider>().enabled = true;
				}
		}
	}
	
	private void blockattacks() {	// Attack buttons that can't be used in melee get blocked while threatened
		for (int i = 0; i < currentcombatant.attacks.Length; i++) {
			if(currentcombatant.attacks[i] != null) {
				combatattack thisattack = currentcombatant.attacks[i] as combatattack;
				if(!thisattack.buseinmelee && currentcombatant.bisthreatened) {
					combatbutton thiscombatbutton = tattackbuttons[i].GetComponent<combatbutton>();
					tattackbuttons[i].GetComponent<Collider>().enabled = false;
					thiscombatbutton.label.text = currentcombatant.attacks[i].sname + "\n MELEE BLOCKED";
					
					// If the current attack just got blocked, the first clickable attack is picked
					// in its place.
					if(thisattack == currentattack) {	// If they've already picked an attack that can't be used in melee, find an attack (not a booster ... yet?) that can be used,
						for (int j = 0; j < currentcombatant.attacks.Length; j++) {	// and pick it for them (will have to change if different melee restrict booster is added in future)
							if(tattackbuttons[j] != null && tattackbuttons[j].GetComponent<Collider>().enabled) {
								UIToggle thistoggle = tattackbuttons[j].GetComponent<UIToggle>();
								thistoggle.value = true;
								presscombatbutton(j, Buttontypes.Attack);
								break;
							}
						}
					}
				}
			}
		}
	}
}
