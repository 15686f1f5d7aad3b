/*
 * Links a fog-of-war manager's callback slots to this component's methods and keeps a per-tile
 * table of which tiles block line of sight. Awake fills the callbacks, collects every object
 * tagged "losblocker", then waits across frames for the manager's tile array before building the
 * table. Sight tests trace rounded tile points between two tiles and read that table.
 * changeblocklos can later clear blocking tiles that a cell's collider overlaps. Enemy visibility
 * changes switch the unit's HUD, while the tile and ghost hooks do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SkyBoxChanger;
using HutongGames.PlayMaker;



public class fowcallbacksmod : MonoBehaviour {
	public FoWManager thismanager;//fog of war manager
	/// <summary>
	/// Indexed [tile x, tile z], sized from the manager's tile counts, and null until
	/// waitforfowgrid has built it.
	/// </summary>
	public bool[,] bblockslos;//identifies true if blocks los
	int ilogcount;
	GameObject[] blockers;
	
	/// <summary>
	/// CheckTileLOS ignores blockers at line indices 0 through this value: with 1, that is the
	/// viewer's own tile and the next tile on the line.
	/// </summary>
	public int iignorerange=1;
	bool bcheck=true;

	private void Awake(){
		Startup();
		blockers=GameObject.FindGameObjectsWithTag("losblocker");
		// The blocker list has to be gathered before this runs, because the table build tests
		// every tile against it.
		StartCoroutine(waitforfowgrid());
	}
	
	public void Startup(){
		thismanager=GetComponent<FoWManager>();
		FoWCallbacks fowcallbackthings = (FoWCallbacks)FindObjectOfType(typeof(FoWCallbacks));
		
		if (fowcallbackthings != null){
			fowcallbackthings.VisibilityTest = CheckTileLOS;
			fowcallbackthings.OnTileBecomesVisible = OnTileBecomesVisible;
			fowcallbackthings.OnTileBecomesExplored = OnTileBecomesExplored;
			fowcallbackthings.OnTileBecomesHidden = OnTileBecomesHidden;
			fowcallbackthings.OnNonPlayerUnitBecomesVisible = OnEnemyVisible;
			fowcallbackthings.OnNonPlayerUnitBecomesHidden = OnEnemyHidden;
			fowcallbackthings.OnNonPlayerUnitBecomesExplored = OnEnemyExplored;
			fowcallbackthings.OnAddGhost = AddGhost;
			fowcallbackthings.OnRemoveGhost = RemoveGhost;
		}
	}
	
	IEnumerator waitforfowgrid(){
		while(thismanager._tiles==null){
			yield return null;
		}
		populateblocklos();
	}
	
	void populateblocklos(){
		bblockslos=new bool[thismanager._numTilesX,thismanager._numTilesZ];
		for(int i1=0; i1<=bblockslos.GetUpperBound(0);i1++){
			for(int i2=0;i2<=bblockslos.GetUpperBound(1);i2++){
				if(!bblockslos[i1,i2]){
					if(blocklos(i1,i2)){
						bblockslos[i1,i2]=true;
					}else{
						bblockslos[i1,i2]=false;
					}
				}
			}
		}
	}
	
	bool blocklos(int xloc, int zloc){
		//this determines whether the tile blocks los or not
		float fx=xloc*thismanager.WorldUnitsPerTileSide+thismanager.WorldMin.x;
		float fz=zloc*thismanager.WorldUnitsPerTileSide+thismanager.WorldMin.z;
		// Example: tile 3, with 2 world units per side and WorldMin.x of -10, gives x = -4.
		Vector3 aboveloc=new Vector3(fx, 0, fz);
		for(int i1=0;i1<blockers.Length; i1++){
			// Using each blocker's own height makes only x and z decide, as long as the blocker's
			// position lies inside its bounds vertically.
			aboveloc.y=blockers[i1].transform.position.y;
			if(blockers[i1].gameObject.GetComponent<Collider>().bounds.Contains(aboveloc)){
				return true;
			}
		}
		return false;
	}
	
	//all terrain should be cleared of any grid, but sometimes terrain bumps in grid.
	//need to occasionally set grids to notblock if terrain comes in contact
	public void changeblocklos(gridcellscript gridtoclear){
		int iloc1;
		int iloc2;
		thismanager.GetTileCoordinatesFromWorldPosition(gridtoclear.transform.position,out iloc1, out iloc2);
		// Scans a 15×15 window at offsets -7 to +7 around the cell's tile. Tile (3,20) covers x
		// -4..10 and z 13..27, and out-of-grid indices are skipped.
		int adjustx=iloc1-7;
		int adjustz=iloc2-7;
		
		for(int i1=0; i1<15; i1++){
			for(int i2=0;i2<15;i2++){
				if(adjustx+i1<0||adjustz+i2<0||adjustx+i1>bblockslos.GetUpperBound(0)||adjustz+i2>bblockslos.GetUpperBound(1)){
					continue;
				}
				if(bblockslos[adjustx+i1,adjustz+i2]==true){
					float fx=(adjustx+i1)*thismanager.WorldUnitsPerTileSide+thismanager.WorldMin.x;
					float fz=(adjustz+i2)*thismanager.WorldUnitsPerTileSide+thismanager.WorldMin.z;
					Vector3 abovething=new Vector3(fx, gridtoclear.transform.position.y, fz);
					// A tile is cleared only if it blocks and its point, at the cell's height,
					// lies in this cell's collider bounds. The cell is then retagged "Grid".
					if(gridtoclear.gameObject.GetComponent<Collider>().bounds.Contains(abovething)){
						bblockslos[adjustx+i1,adjustz+i2]=false;
						gridtoclear.tag="Grid";
					}
				}
			}
		}
	}
	
	public bool checkvisfromtransforms(Transform tfrom, Transform tto, bool bcheckvisibility){
		// With bcheckvisibility, a target on a tile that is not currently visible fails before any
		// line is traced.
		if(bcheckvisibility==true && thismanager.GetTileFromWorldPosition(tto.position).IsVisible==false){
			return false;
		}
		int ifromx, ifromz;
		thismanager.GetTileCoordinatesFromWorldPosition(tfrom.position, out ifromx, out ifromz);
		int itox, itoz;
		thismanager.GetTileCoordinatesFromWorldPosition(tto.position, out itox, out itoz);
		return CheckTileLOS(ifromx,ifromz,itox,itoz);
	}
	
	public bool CheckTileLOS(int fromTileX, int fromTileZ, int toTileX, int toTileZ){
		float deltaTileX = fromTileX - toTileX;
		float deltaTileZ = fromTileZ - toTileZ;
		//finds out change in x,z and figures who is bigger
		int steps = (int) Math.Max(Math.Abs(deltaTileX), Math.Abs(deltaTileZ));
	
		int counter=0;
		// Example: (0,0) to (4,2) gives 4 steps and fractions 0, .25, .5, .75, 1. With
		// Math.Round's half-to-even rounding, that yields points (0,0), (1,0), (2,1), (3,2),
		// (4,2).
		int[,] pointstocheck=new int[2,steps+1];
		//step is but one less than actual step, need +1 to take into account start place
		while (counter<=steps){
			float ffraction;
			// The same start and end tile gives 0 steps, and this avoids 0/0, leaving only the
			// start point.
			if (steps == 0)
				ffraction=0.0f;
			else
				ffraction=(float)counter / steps;
			//basically lerp whatever bigger number is by amount 
			float lerpedTileX = Mathf.Lerp(fromTileX, toTileX, ffraction);
			float lerpedTileZ = Mathf.Lerp(fromTileZ, toTileZ, ffraction);
			pointstocheck[0, counter]=(int)Math.Round(lerpedTileX);
			pointstocheck[1, counter]=(int)Math.Round(lerpedTileZ);
			counter++;
		}
		bool bblock=false;
		for(int i1=0; i1<=steps;i1++){
			// Past the ignored range, the first blocking tile marks the line as having entered a
			// blocker.
			if(i1>iignorerange&&bblockslos[pointstocheck[0, i1], pointstocheck[1, i1]]==true){
				bblock=true;
			}
			// Once inside a blocker, any later non-blocking tile means the line passed through it,
			// so sight fails.
			if(bblock==true&&bblockslos[pointstocheck[0, i1], pointstocheck[1, i1]]==false){
				return false;
			}
		}
		// True when no blocker was met, or when every tile from the first blocker up to the target
		// blocks, so a target standing inside a blocker stays visible.
		return true;
	}
	

	/// <summary>
	/// Each unit must carry a charactercombatsheet. Explored and hidden both pass false to
	/// activatehud; only OnEnemyVisible passes true.
	/// </summary>
	static void OnEnemyExplored(GameObject theNonPlayer)
	{
		charactercombatsheet charsheet=theNonPlayer.GetComponent<charactercombatsheet>();
		charsheet.activatehud(false);
	}

	static void OnEnemyHidden(GameObject theNonPlayer)
	{
		charactercombatsheet charsheet=theNonPlayer.GetComponent<charactercombatsheet>();
		charsheet.activatehud(false);
	}

	static void OnEnemyVisible(GameObject theNonPlayer)
	{
		charactercombatsheet charsheet=theNonPlayer.GetComponent<charactercombatsheet>();
		charsheet.activatehud(true);
	}

	void OnTileBecomesHidden(int tileX, int tileZ)
	{
	}

	void OnTileBecomesExplored(int tileX, int tileZ)
	{
	}

	void OnTileBecomesVisible(int tileX, int tileZ)
	{
	}

	/// <summary>
	/// Returning null supplies no ghost object for the unit.
	/// </summary>
	GameObject AddGhost(GameObject theNonPlayer)
	{
		return null;
	}

	void RemoveGhost(GameObject theNonPlayer, GameObject theGhost)
	{
	}
}
