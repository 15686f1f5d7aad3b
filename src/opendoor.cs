/*
 * Opens the door on a grid tile. It updates line of sight for the tile, chooses a swing direction
 * from where the opener stands, sets the door's animator flags, and marks this tile and every tile
 * in extragrids Open.
 */
using UnityEngine;

public class opendoor : MonoBehaviour {
	
	public Transform thisdoor;
	public gridcellscript[] extragrids = new gridcellscript[]{};
	private gridcellscript thisgrid;
	private Animator anim;
	
	void Start(){
		anim = thisdoor.GetComponent<Animator>();
		thisgrid = GetComponent<gridcellscript>();
		
	}
	
	public void gatego(Transform topener){
		thisgrid.maingridscript.losscript.changeblocklos(thisgrid);
		// Heights are zeroed so that only the horizontal direction to the opener counts.
		Vector3 vopenerpos = topener.position;
		vopenerpos.y = 0.0f;
		Vector3 vdoorpos = thisdoor.position;
		vdoorpos.y = 0.0f;
		
		Vector3 velocityvec = vopenerpos - vdoorpos;
		
		Quaternion trotvec = Quaternion.LookRotation(velocityvec);
		
		float rotationangle = Quaternion.Angle(thisdoor.rotation, trotvec);
		
		// An angle over 90 degrees between the door's facing and the direction to the opener
		// swings the gate out.
		if(rotationangle > 90){
			anim.SetBool("gateswingout", true);
		}
		else{
			anim.SetBool("gateswingout", false);
		}
		anim.SetBool("gateopen", true);
		
		thisgrid.gridtype = Gridtypes.Open;
		
		for(var i = 0; i < extragrids.Length; i++){
			extragrids[i].gridtype = Gridtypes.Open;
		}
	}
}
