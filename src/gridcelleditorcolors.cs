/*
 * In edit mode, recolours this cell through the parent combatgridmain every frame. When play
 * starts, it asks that grid to clear the cell and destroys this component. Coordinates are parsed
 * from the GameObject's name.
 */
using UnityEngine;

///<summary>
/// this is attached to each of the cells created by combatgridmain
/// should be deleted on start
///</summary>

[ExecuteInEditMode]
public class gridcelleditorcolors : MonoBehaviour {
	private combatgridmain maingridscript;
	public int icoord1;
	public int icoord2;

	void Awake () {
		maingridscript=gameObject.transform.parent.GetComponent<combatgridmain>();
		whatcoordisthis();
	}

	void Start () {
		if(Application.isPlaying==true){
			maingridscript.clearcell(icoord1, icoord2);
			Destroy(this);
		}
	}
	
	/// <summary>
	/// A name like "(3, 5)" loses its brackets and comma to become "3 5", which splits into 3 and
	/// 5. Other formats make int.Parse throw.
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
	
	void Update () {
		if(Application.isPlaying==false&&maingridscript!=null){
			maingridscript.colorcell(icoord1, icoord2);
		}else if(maingridscript==null){
			maingridscript=gameObject.transform.parent.GetComponent<combatgridmain>();
		}
	}
}
