/*
 * Combat grid cell that reads its coordinates from its GameObject name. While
 * combatmaster.bcontrolson is true, it forwards hover and click events to the parent
 * combatgridmain, and it records which character stands on it.
 */
using UnityEngine;

public class gridcellscript : MonoBehaviour {
	
	public Gridtypes gridtype;
	
	public float fgridheight;
	public int icoord1;
	public int icoord2;
	public charactercombatmovement whosingrid;
	public combatgridmain maingridscript;
	Renderer thisrend;
	public combatzonescript hexzone;
	public combatzonemaster zonemaster;
	public GameObject ozoneparticle;
	
	// Use this for initialization
	void Awake () {
		maingridscript=gameObject.transform.parent.GetComponent<combatgridmain>();
		thisrend=GetComponentInChildren<Renderer>();
		
		thisrend.receiveShadows=true;
		whatcoordisthis();
	}

	/// <summary>
	/// Parses the name the same way as gridcelleditorcolors: "(3, 5)" gives icoord1 3 and icoord2
	/// 5.
	/// </summary>
	void whatcoordisthis(){
		string sname=this.name;
		sname=sname.Replace("(", string.Empty);
		sname=sname.Replace(")", string.Empty);
		sname=sname.Replace(",", string.Empty);
		string[] mytempstring;
		mytempstring=sname.Split(' ');
		icoord1=int.Parse(mytempstring[0]);
		icoord2=int.Parse(mytempstring[1]);
	}
	
	
	void OnHover (bool isOver){
		if(combatmaster.bcontrolson==true){
			maingridscript.mouseovercell(isOver, icoord1, icoord2, this);
		}
	}

	void OnClick() {
		if(combatmaster.bcontrolson==true){
			maingridscript.cellclickedon(icoord1, icoord2, this);
		}
	}
		
	public void occupygrid(charactercombatmovement thischar){
		whosingrid=thischar;
	}

	/// <summary>
	/// Also reports the cleared coordinates to combatgridmain, whereas occupygrid only sets the
	/// field.
	/// </summary>
	public void cleargrid(){
		whosingrid=null;
		maingridscript.clearhomegrid(icoord1, icoord2, this);
	}
}
