using UnityEngine;

//a pc reply on the dialogue panel: it remembers the fsm state it came from, and clicking it sends the fsm back there
public class dialoguereply : MonoBehaviour {

	public statemachinedialogue masterscript;
	public string sstate;
	public bool bgreyed;
	public bool bnull;

	public string sline="";
	public bool bimpact;
	public bool balttext;				//alt text replaced the line
	public bool bsequence;
	public bool brevealed;				//the impact shows
	public string screed="";
	public string[] sknacks=new string[0];
	public string[] sknacktags=new string[0];
	public string starget="";

	//a portrait shown while hovered
	public Texture tpreview;
	public bool bpreviewnpc;
	public Texture tbefore;

	void OnClick(){
		masterscript.replyclicked(this);
	}

	void OnHover(bool bisover){
		masterscript.replyhover(this,bisover);
	}

	public void redraw(){
		string s=sline+screed;
		if(sknacks.Length>0){
			s=s+" ("+string.Join(", ",sknacks)+starget+")";
		}
		if(brevealed){
			s=s+(bimpact ? " +" : " -");
		}
		//greyed out in the label's own colour code
		if(bgreyed){
			s="[808080]"+s+"[-]";
		}
		GetComponent<UILabel>().text=s;
	}
}
