/*
 * Button handlers that select a player character through the walkmaster on this object. Each one
 * moves the shared focus point to that character first.
 */
using UnityEngine;

public class universalgui : MonoBehaviour {

	public GameObject[] pcs;

	public UILabel[] selectpclabels= new UILabel[5];

	walkmaster walkscript;

	void Awake(){
		walkscript=gameObject.GetComponent<walkmaster>();
	}

	/// <summary>
	/// Assumes opcs slot 0 is filled; walkmaster.selectpc then sets vfocus again itself.
	/// </summary>
	public void selectpcone () {
		walkmaster.vfocus=walkscript.opcs[0].transform.position;
		walkscript.selectpc(walkscript.opcs[0]);
	}

	public void selectpctwo () {
		walkmaster.vfocus=walkscript.opcs[1].transform.position;
		walkscript.selectpc(walkscript.opcs[1]);
	}

	public void selectpcthree () {
		walkmaster.vfocus=walkscript.opcs[2].transform.position;
		walkscript.selectpc(walkscript.opcs[2]);
	}


	public void selectpc(GameObject opc){
		walkmaster.vfocus=opc.transform.position;
		walkscript.selectpc(opc);
	}
}
