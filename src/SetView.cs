using System.Security.Cryptography;
using HutongGames.PlayMaker;
using UnityEngine;

//this script sets the camera view during dialogue.

[ActionCategory("3Masters Dialogue")]
[Tooltip("This sets the camera view, while it is locked during dialogue. You'll need a transform on the map to use this- an invisible empty gameobject will do, as will any character.")] 
public class SetView : FsmStateAction {

	//Refrences ect...
	private statemachinedialogue diagscript;
	private convodeets convoscript;
	
	[Tooltip("The camer will drift onto and lock at this gameobject's location.")]
	public FsmGameObject olocation;




	
	/// <summary>
	/// olocation must be set, since its transform is read directly; only that Transform reaches the
	/// master.
	/// </summary>
	public override void OnEnter()
	{
		//First I get the master script.
		convoscript = Owner.GetComponent<convodeets>();
		diagscript = convoscript.masterscript;
		
		//I get the transform for the view
		Transform viewtransform = olocation.Value.transform;
		
		//Then I call this for the script
		diagscript.setview(viewtransform);
		
		Finish ();
	}
	
}
