using UnityEngine;

/// <summary>
/// Keeps one zone on the board: its cells, their particles, who made it and how long it lasts.
/// zonecells and ozoneparticles are parallel, a flat zone's one particle sits at icount.
/// </summary>
public class combatzonemaster : MonoBehaviour {
	
	public int iduration;
	public int icount;
	public bool boneparticle;
	public charactercombatsheet zoneinitiator;
	//an aoe gives 20 cells at most, plus one particle slot for a flat zone
	public gridcellscript[] zonecells = new gridcellscript[20];
	public GameObject[] ozoneparticles = new GameObject[21];
	
	/// <summary>
	/// Takes the zone off every cell it still holds, then clears its particles and itself.
	/// </summary>
	public void destroyzone(){
		for(int i=0;i<icount;i++){
			if(zonecells[i]){
				clearzonecell(false, i, zonecells[i]);
			}
		}
		if(boneparticle){
			Destroy(ozoneparticles[icount]);
		}
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Takes one cell out of the zone. With bfindcell the cell's index is looked up, else icell is
	/// used. A cell a newer zone has taken over keeps that zone.
	/// </summary>
	public void clearzonecell(bool bfindcell, int icell, gridcellscript thiscell){
		if(bfindcell){
			for(icell=0;zonecells[icell]!=thiscell;icell++){
			}
		}
		if(thiscell.zonemaster==this){
			if(thiscell.hexzone.bblockingzone){
				thiscell.gridtype=Gridtypes.Open;	// give back the cell the blocking zone made a Zone
			}
			thiscell.hexzone=null;
			thiscell.zonemaster=null;
		}
		zonecells[icell]=null;
		Destroy(ozoneparticles[icell]);
	}
}
