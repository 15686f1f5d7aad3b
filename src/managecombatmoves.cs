/*
 * Routes a combat move's movement between combatmaster and the moving character. movego hands a
 * path of tiles to the character and switches combat controls off. transitionvalue and
 * continuevalue read combatmaster's current move to choose a move type and animation code for each
 * tile type, and transitionvalue first adjusts the tile type for the height change between the two
 * tiles. opengatego opens the door on the next tile of the character's path.
 */
using UnityEngine;

public class managecombatmoves : MonoBehaviour {
	
	private combatmaster combatscript;
	public charactercombatmovement movingchar;
	private int ipathlength;
	private int ipathpoint;
	private bool bnewtile;
	private bool bismoving;
	private bool bspecialmove;
	private Vector3 vdestination;
	private Vector3 vmatchdestination;
	private Transform[] tmovepath = new Transform[1];
	
	/// <summary>
	/// Sets the static bcontrolson flag to false before movement starts; movingchar is kept so that
	/// touchdown and opengatego reach the same character.
	/// </summary>
	public void movego(Transform[] tthismovepath, charactercombatmovement thismovingchar){
		combatmaster.bcontrolson = false;
		movingchar = thismovingchar;
		movingchar.charmovego(tthismovepath);
	}
	
	public void touchdown(){
		movingchar.touchdown();
	}
	
	void Start(){
		combatscript = GetComponent<combatmaster>();
	}
	
	//this function checks the transition of the tiles being moved through with out disturbing the actual movement of the character
	public void transitionvalue(gridcellscript currentgrid, gridcellscript nextgrid, out  Movetypes thismovetype, out int itransitioncode){
		Gridtypes thisgridtype = nextgrid.gridtype;
		combatmove thismove = combatscript.currentmove;
		int igridindex = 0;
		
		// The difference is current minus next height, so a positive value means a drop; e.g. 3.5
		// to 2.0 gives 1.5, which is Dropone. Differences strictly between -1 and 1 keep the next
		// tile's own type.
		if(currentgrid.fgridheight - nextgrid.fgridheight >= 1 && currentgrid.fgridheight - nextgrid.fgridheight < 2){ //drop 1
			thisgridtype = Gridtypes.Dropone;
		}
		if(currentgrid.fgridheight - nextgrid.fgridheight >= 2 && currentgrid.fgridheight - nextgrid.fgridheight < 3){ //drop 2
			thisgridtype = Gridtypes.Droptwo;
		}
		if(currentgrid.fgridheight - nextgrid.fgridheight >= 3){ //drop 3
			thisgridtype = Gridtypes.DropThree;
		}
		if(currentgrid.fgridheight - nextgrid.fgridheight <= -1 && currentgrid.fgridheight - nextgrid.fgridheight > -2){ //rise 1
			thisgridtype = Gridtypes.RiseOne;
		}
		if(currentgrid.fgridheight - nextgrid.fgridheight <= -2 && currentgrid.fgridheight - nextgrid.fgridheight > -3){ //rise 2
			thisgridtype = Gridtypes.RiseTwo;
		}
		if(currentgrid.fgridheight - nextgrid.fgridheight <= -3){ //rise 3
			thisgridtype = Gridtypes.RiseThree;
		}
		
		// Index 0 is the fallback, so MoveTypesByGrid and AnimByGridType must each have at least
		// one entry.
		thismovetype = thismove.MoveTypesByGrid[0];
		itransitioncode = thismove.AnimByGridType[0];
		
		// The three arrays line up by index; the first matching entry wins, and a result array too
		// short for that index keeps the fallback.
		for(igridindex = 0; igridindex < thismove.accessablegrids.Length; igridindex++){
			if(thisgridtype == thismove.accessablegrids[igridindex]){
				if(thismove.MoveTypesByGrid.Length > igridindex){
					thismovetype = thismove.MoveTypesByGrid[igridindex];
				}
				if(thismove.AnimByGridType.Length > igridindex){
					itransitioncode = thismove.AnimByGridType[igridindex];
				}
				break;
			}
		}
	}
	
	//this function checks if they can continue moving towards that tile
	public bool continuevalue(gridcellscript nextgrid){
		// Unlike transitionvalue, this ignores the height change, and the last matching entry
		// wins; with no match the type stays Run, and only Stop blocks the step.
		Gridtypes thisgridtype = nextgrid.gridtype;
		combatmove thismove = combatscript.currentmove;
		Movetypes thismovetype = Movetypes.Run;
		int igridindex;
		
		
		for(igridindex = 0; igridindex < thismove.accessablegrids.Length; igridindex++){
			if(thisgridtype == thismove.accessablegrids[igridindex]){
				if(thismove.MoveTypesByGrid.Length > igridindex){
					thismovetype = thismove.MoveTypesByGrid[igridindex];
				}
			}
		}
			
		if(thismovetype == Movetypes.Stop){
			return false;
		}
		
		return true;
		
	}
	
	/// <summary>
	/// Uses the same thresholds as transitionvalue on a given difference; e.g. -2.5 gives RiseTwo,
	/// while 0.5 returns nextgridtype unchanged.
	/// </summary>
	public Gridtypes altitudecheck(float fgridheightdifference, Gridtypes nextgridtype){
		
		if(fgridheightdifference >= 1 && fgridheightdifference < 2){ //drop 1
			nextgridtype = Gridtypes.Dropone;
		}
		if(fgridheightdifference >= 2 && fgridheightdifference < 3){ //drop 2
			nextgridtype = Gridtypes.Droptwo;
		}
		if(fgridheightdifference >= 3){ //drop 3
			nextgridtype = Gridtypes.DropThree;
		}
		if(fgridheightdifference <= -1 && fgridheightdifference > -2){ //rise 1
			nextgridtype = Gridtypes.RiseOne;
		}
		if(fgridheightdifference <= -2 && fgridheightdifference > -3){ //rise 2
			nextgridtype = Gridtypes.RiseTwo;
		}
		if(fgridheightdifference <= -3){ //rise 3
			nextgridtype = Gridtypes.RiseThree;
		}
		return nextgridtype;
	}
	
	public void opengatego(){
		// Needs a point after the character's current one on its path, and that tile must carry an
		// opendoor; tile effects are applied before the gate opens.
		gridcellscript thisnextgrid = movingchar.tmovepath[movingchar.ipathpoint + 1].GetComponent<gridcellscript>();
		
		combatscript.checktileeffects(movingchar, thisnextgrid);
		
		opendoor thisdoor = thisnextgrid.transform.GetComponent<opendoor>();
		
		thisdoor.gatego(movingchar.transform);
	}
}
