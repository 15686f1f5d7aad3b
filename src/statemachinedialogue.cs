using UnityEngine;
using System.Collections.Generic;

//the dialogue master: runs the conversation or intrigue an npc's fsm describes, on the dialogue panel.
//each reply state runs twice: laid out (bispreview) its actions build the reply, clicked they act.

public class statemachinedialogue : MonoBehaviour {

	public static bool bisindialogue;
	public static bool bisintrigue;
	public bool bispreview;

	//the dialogue panel
	public UILabel lbnpcquote;				//the npc's line
	public UILabel lbpcquote;				//the line the pc said last
	public UITexture pcportrait;
	public UITexture npcportrait;
	public GameObject odialogueparent;		//the reply list, with a UITable and tablecheck
	public GameObject oreplyprefab;			//a reply: UILabel and dialoguereply

	//who's talking
	public GameObject opc;
	public GameObject onpc;
	public int ipcarraypos;
	private PlayMakerFSM convofsm;
	private string snodestate;
	private dialoguereply currentreply;
	private List<dialoguereply> replies=new List<dialoguereply>();
	private walkmaster walkscript;

	//the intrigue
	public GameObject[] ointriguenpcs;		//its npcs, the hub's own first
	public GameObject[] ointriguearray;
	public int[] ihubs;						//the pc slot paired with each npc slot, 0 for none
	public bool[] bunlockednodes;

	void Awake () {
		walkscript=GetComponent<walkmaster>();
	}

	//talking to an npc starts its fsm (left disabled by the scene, so it waits for this) from the top, with the active pc
	public void startdialogue(GameObject onewnpc){
		bisindialogue=true;
		bisintrigue=false;
		bispreview=false;
		onpc=onewnpc;
		opc=walkmaster.oactivepc;
		convofsm=onewnpc.GetComponent<PlayMakerFSM>();
		lbpcquote.text="";
		defaultportraits();
		convofsm.Fsm.SetState(convofsm.Fsm.StartState);
	}

	//the npc's line is keyed by the node's state name, blank when there is none
	public void newnpcquote(){
		string s=Localization.Get(convofsm.Fsm.ActiveStateName);
		lbnpcquote.text=(s==null) ? "" : s;
	}

	//clears the last replies and starts laying out the new ones
	public void newnode(){
		clearreplies();
		snodestate=convofsm.Fsm.ActiveStateName;
		bispreview=true;
	}

	void clearreplies(){
		//hidden at once, so the table lays out only the new ones
		foreach(dialoguereply r in replies){
			r.gameObject.SetActive(false);
			Destroy(r.gameObject);
		}
		replies.Clear();
		currentreply=null;
	}

	//a new reply on the list, remembering the state it came from
	public void newreply(){
		GameObject oreply=(GameObject)Instantiate(oreplyprefab);
		oreply.name="reply "+(replies.Count+1);
		oreply.transform.parent=odialogueparent.transform;
		oreply.SetActive(true);
		currentreply=oreply.GetComponent<dialoguereply>();
		currentreply.masterscript=this;
		currentreply.sstate=convofsm.Fsm.ActiveStateName;
		replies.Add(currentreply);
	}

	//a greyed or null reply does nothing, a live one sends the fsm back to its state, where its actions now act
	public void replyclicked(dialoguereply reply){
		if(reply.bgreyed || reply.bnull || bispreview){
			return;
		}
		currentreply=reply;
		convofsm.Fsm.SetState(reply.sstate);
	}

	//a portrait set on a reply shows while the reply is hovered
	public void replyhover(dialoguereply reply, bool bisover){
		if(reply.tpreview==null){
			return;
		}
		UITexture portrait=reply.bpreviewnpc ? npcportrait : pcportrait;
		if(bisover){
			reply.tbefore=portrait.mainTexture;
			portrait.mainTexture=reply.tpreview;
		}
		else{
			portrait.mainTexture=reply.tbefore;
		}
	}

	void greyreply(){
		currentreply.bgreyed=true;
		currentreply.redraw();
	}

	void nullreply(){
		currentreply.bnull=true;
		currentreply.gameObject.SetActive(false);
	}

	//every test string must pass. while a reply is laid out a failed one greys it, or nulls it when it starts with null_
	public bool dialoguecheck(string teststrings, bool testbool, int testint, GameObject otesttarget){
		bool bpass=true;
		if(string.IsNullOrEmpty(teststrings)){
			return true;
		}
		//the strings are split by commas
		foreach(string stest in teststrings.Replace(" ","").Split(',')){
			string sname=stest;
			bool bisnull=sname.StartsWith("null_");
			if(bisnull){
				sname=sname.Substring(5);
			}
			//no target: check_npc strings test the npc, the rest the pc
			GameObject otarget=otesttarget;
			if(otarget==null){
				otarget=sname.StartsWith("check_npc") ? onpc : opc;
			}
			//the target's variable, else the static one; one not set up yet is false and 0
			int ival=0;
			bool bval=false;
			variabledeets vd=otarget.GetComponent<variabledeets>();
			if(vd==null || !findvariable(vd.svariablenamess,vd.ivariablecount,vd.ivariablevals,vd.bvariablebools,sname,ref ival,ref bval)){
				findvariable(variabledeets.sstaticvariablenamess,variabledeets.istaticvariablecount,variabledeets.istaticvariablevals,variabledeets.bstaticvariablebools,sname,ref ival,ref bval);
			}
			//a non-zero testint makes it an int test: at or above it when testbool is ticked, below it when not
			bool btest=(testint!=0) ? (testbool ? ival>=testint : ival<testint) : bval==testbool;
			if(!btest){
				bpass=false;
				if(bispreview && currentreply){
					if(bisnull){
						nullreply();
					}
					else{
						greyreply();
					}
				}
			}
		}
		return bpass;
	}

	bool findvariable(string[] snames, int icount, int[] ivals, bool[] bbools, string sname, ref int ival, ref bool bval){
		for(int i=0;i<icount;i++){
			if(snames[i]==sname){
				ival=ivals[i];
				bval=bbools[i];
				return true;
			}
		}
		return false;
	}

	//laid out, the line goes on the reply unless alt text took its place; clicked, the pc says it
	public void pcdialogue(string sdialogueindex, bool bdialogueimpact){
		if(!bispreview){
			lbpcquote.text=currentreply.sline;
			return;
		}
		if(!currentreply.balttext){
			currentreply.sline=getline(sdialogueindex);
			currentreply.bimpact=bdialogueimpact;
			currentreply.redraw();
		}
	}

	string getline(string skey){
		string s=Localization.Get(skey);
		return (s==null) ? "" : s;
	}

	//when one of the reply's knacks has one of the tags, this line replaces the reply's
	public void pctagalttext(string stags, string sdialogueindex, bool bdialogueimpact, int isequence){
		if(!bispreview){
			return;
		}
		foreach(string sknacktag in currentreply.sknacktags){
			if(hastag(sknacktag,stags)){
				currentreply.sline=getline(sdialogueindex);
				currentreply.bimpact=bdialogueimpact;
				currentreply.balttext=true;
				//with a sequence on the reply, the alt text's impact shows once isequence has moved on
				if(currentreply.bsequence){
					currentreply.brevealed=sequences()[isequence]>0;
				}
				currentreply.redraw();
				return;
			}
		}
	}

	//tags are split by commas, and one shared is a match
	bool hastag(string sknacktags, string stags){
		if(string.IsNullOrEmpty(sknacktags) || string.IsNullOrEmpty(stags)){
			return false;
		}
		string[] sknackparts=sknacktags.Replace(" ","").Split(',');
		foreach(string s in stags.Replace(" ","").Split(',')){
			if(System.Array.IndexOf(sknackparts,s)>=0){
				return true;
			}
		}
		return false;
	}

	//the sequences are kept on the conversation owner's variabledeets
	int[] sequences(){
		return convofsm.GetComponent<variabledeets>().isequences;
	}

	//only the reply at its sequence's stage shows, its impact once the sequence has moved on; clicked, it moves the sequence on unless it ends it
	public void sequence(int isequence, int istage, bool bsequenceend){
		int[] iseq=sequences();
		if(!bispreview){
			if(!bsequenceend){
				iseq[isequence]=iseq[isequence]+1;
			}
			return;
		}
		currentreply.bsequence=true;
		currentreply.brevealed=iseq[isequence]>0;
		currentreply.redraw();
		if(iseq[isequence]!=istage){
			nullreply();
		}
	}

	//the pc's knacks of the type go on the reply, those with the preferred tag first. none that fit greys or nulls it (the other way round when testing for fail)
	public void pcknackandcheck(string knacktype, string knackpreftag, int isecondtarget, bool bnull, bool btestforfail, bool bmusthavetag, string tagtoexclude){
		if(!bispreview){
			return;
		}
		dialoguevalues dv=opc.GetComponent<dialoguevalues>();
		List<string> sknacks=new List<string>();
		List<string> stags=new List<string>();
		for(int iround=0;iround<2;iround++){
			for(int i=0;i<dv.sknacks.Length;i++){
				if(dv.sknacktypes[i]!=knacktype || hastag(dv.sknacktags[i],tagtoexclude)){
					continue;
				}
				bool bpreferred=hastag(dv.sknacktags[i],knackpreftag);
				if((iround==0 && bpreferred) || (iround==1 && !bpreferred && !bmusthavetag)){
					sknacks.Add(dv.sknacks[i]);
					stags.Add(dv.sknacktags[i]);
				}
			}
		}
		//a second target can't be aimed at while its node is locked
		bool bfits=sknacks.Count>0 && (isecondtarget==0 || bunlockednodes[isecondtarget]);
		if(bfits==btestforfail){
			if(bnull){
				nullreply();
			}
			else{
				greyreply();
			}
		}
		else if(bfits){
			currentreply.sknacks=sknacks.ToArray();
			currentreply.sknacktags=stags.ToArray();
			if(isecondtarget>0){
				currentreply.starget=" on "+ointriguearray[isecondtarget].name;
			}
			currentreply.redraw();
		}
	}

	//laid out on a reply it shows the icon there
	public void pcicon(GameObject oicon){
		if(!bispreview){
			return;
		}
		GameObject o=(GameObject)Instantiate(oicon);
		o.name=oicon.name;
		o.transform.parent=currentreply.transform;
		o.SetActive(true);
	}

	//laid out, the reply is null when the pc has no such creed, else it shows the creed's name; clicked, that creed is the pc's
	public void newcreed(int icreed){
		dialoguevalues dv=opc.GetComponent<dialoguevalues>();
		if(!bispreview){
			dv.icurrentcreed=icreed;
			return;
		}
		if(icreed>=dv.screeds.Length || string.IsNullOrEmpty(dv.screeds[icreed])){
			nullreply();
			return;
		}
		currentreply.screed=" ["+dv.screeds[icreed]+"]";
		currentreply.redraw();
	}

	//on a reply being laid out the portrait shows while it's hovered, else at once
	public void setportrait(bool bisnpc, Texture t){
		if(bispreview){
			currentreply.tpreview=t;
			currentreply.bpreviewnpc=bisnpc;
		}
		else if(bisnpc){
			npcportrait.mainTexture=t;
		}
		else{
			pcportrait.mainTexture=t;
		}
	}

	//the defaults are the characters' own portraits
	public void setportraitdefault(bool bisnpc){
		if(bisnpc){
			setportrait(true,onpc.GetComponent<basenpcinfo>().txpcportrait);
		}
		else{
			setportrait(false,opc.GetComponent<basepcinfo>().txpcportrait);
		}
	}

	void defaultportraits(){
		pcportrait.mainTexture=opc.GetComponent<basepcinfo>().txpcportrait;
		npcportrait.mainTexture=onpc.GetComponent<basenpcinfo>().txpcportrait;
	}

	//the camera drifts to tview and stays; on a reply it waits for the click
	public void setview(Transform tview){
		if(!bispreview){
			walkmaster.vfocus=tview.position;
			walkmaster.bviewfixed=true;
		}
	}

	//the npc talking changes; on a reply it waits for the click
	public void switchnpc(GameObject onewnpc){
		if(!bispreview){
			onpc=onewnpc;
			defaultportraits();
		}
	}

	//laid out, the reply greys when that pc isn't in the party; clicked, the talk goes on with them
	public void switchpc(GameObject onewpc){
		if(bispreview){
			if(System.Array.IndexOf(walkscript.opcs,onewpc)<0){
				greyreply();
			}
			return;
		}
		opc=onewpc;
		defaultportraits();
	}

	//another pc takes up the talk, and the node is laid out again for them
	public void newpc(GameObject onewpc, int iarraypos){
		opc=onewpc;
		ipcarraypos=iarraypos;
		//in an intrigue they talk to the npc they're paired with, else to the hub's
		if(bisintrigue){
			onpc=ointriguearray[0];
			for(int islot=1;islot<ihubs.Length;islot++){
				if(ihubs[islot]==iarraypos){
					onpc=ointriguearray[islot];
				}
			}
		}
		defaultportraits();
		convofsm.Fsm.SetState(snodestate);
	}

	//the intrigue array holds its npcs, then the party; every npc slot starts free and every node locked
	public void intriguesetup(){
		bisintrigue=true;
		List<GameObject> oslots=new List<GameObject>(ointriguenpcs);
		for(int i=0;i<walkscript.ibuttoncount;i++){
			walkscript.opcs[i].GetComponent<dialoguevalues>().iintriguearraypos=oslots.Count;
			oslots.Add(walkscript.opcs[i]);
		}
		ointriguearray=oslots.ToArray();
		ihubs=new int[ointriguearray.Length];
		bunlockednodes=new bool[ointriguearray.Length];
		ipcarraypos=opc.GetComponent<dialoguevalues>().iintriguearraypos;
		onpc=ointriguearray[0];
		defaultportraits();
	}

	//laid out, the reply is null while that npc is paired; clicked, the pc pairs up with them
	public void pcleavehub(int npcint){
		if(bispreview){
			if(ihubs[npcint]!=0){
				nullreply();
			}
			return;
		}
		ihubs[npcint]=ipcarraypos;
		onpc=ointriguearray[npcint];
		defaultportraits();
	}

	//the pc's pairing ends and they talk to the hub's npc again
	public void pcenterhub(){
		if(bispreview){
			return;
		}
		for(int islot=1;islot<ihubs.Length;islot++){
			if(ihubs[islot]==ipcarraypos){
				ihubs[islot]=0;
			}
		}
		onpc=ointriguearray[0];
		defaultportraits();
	}

	//a node (a slot of the intrigue array) locked can't be aimed at by knacks
	public void unlockintriguenode(int iintriguenode, bool bunlock){
		bunlockednodes[iintriguenode]=bunlock;
	}

	public void intriguevictory(){
		endintrigue("intriguevictory");
	}

	public void intriguedefeat(){
		endintrigue("intriguedefeat");
	}

	//the flags drop, the view is freed and the outcome shows in the npc's line
	void endintrigue(string skey){
		bisintrigue=false;
		bisindialogue=false;
		bispreview=false;
		intriguetutemaster.bisintute=false;
		walkmaster.bviewfixed=false;
		clearreplies();
		lbnpcquote.text=getline(skey);
	}
}
