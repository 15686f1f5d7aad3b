using UnityEngine;

public class objecttooltip : MonoBehaviour {
	
	private Transform tnamelabel;
	private Transform tpicture;
	private GameObject ocontainer;
	public string sdefaltdescription;
	private UILabel description;
	private UITexture portrait;
	public Texture tdefaulttexture;
	private bool bmousoveredtooltip;
	
	void Start(){
		// Needs children "Container/Name Label" with a UILabel and "Container/Texture" with a
		// UITexture.
		tnamelabel = gameObject.transform.Find("Container/Name Label");
		tpicture = gameObject.transform.Find("Container/Texture");
		ocontainer = transform.Find("Container").gameObject;
		description = tnamelabel.GetComponent<UILabel>();
		portrait = tpicture.GetComponent<UITexture>();
		portrait.mainTexture = tdefaulttexture;
		bmousoveredtooltip = false;
	}
	
	public void showbaloon(string sstring){
		// A null text shows the default description and marks it as a mouse-over tooltip, so only
		// a clear with bismouseleaving true hides it. Any other text drops that mark.
		if(sstring == null){
			sstring = sdefaltdescription;
			bmousoveredtooltip = true;
		}
		else{
			bmousoveredtooltip = false;
		}
		description.text = sstring;
		ocontainer.SetActive(true);
	}
	
	public void clearbaloon(bool bismouseleaving){
		// Other tooltips close on any clear call.
		if(!bmousoveredtooltip || bismouseleaving){
			ocontainer.SetActive(false);
			bmousoveredtooltip = false;
		}
	}
}
