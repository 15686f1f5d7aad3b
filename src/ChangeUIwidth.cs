/*
 * Two UI helpers: tablecheck delays a table reposition, and talkstuffwidth sizes a widget from the
 * screen width.
 */
using UnityEngine;
using System;

public class tablecheck: MonoBehaviour {

	public bool bhasupdated;
	bool bmidupdate;
	UITable thistable;
	// Use this for initialization
	void Start () {
		bhasupdated=true;
		bmidupdate=false;
		thistable=GetComponent<UITable>();
	}
	
	// Update is called once per frame
	void LateUpdate () {

		// Clearing bhasupdated elsewhere starts a two-pass cycle: the first LateUpdate only sets
		// bmidupdate, and the next repositions the table and resets both flags.
		if(bhasupdated==false){
			if(bmidupdate==true){
				thistable.Reposition();
				bhasupdated=true;
				bmidupdate=false;
				}
			else{
				bmidupdate=true;
				}
		}

	}
}

public class talkstuffwidth: MonoBehaviour {

	// Use this for initialization
	void Start () {
		UIWidget thiswidget=GetComponent<UIWidget>();
		int origwidth=Screen.width;
		double adjustedwidth=origwidth/1.65;
		float adjustment=UIRoot.GetPixelSizeAdjustment(gameObject);
		adjustedwidth*=adjustment;
		thiswidget.width=Convert.ToInt32(adjustedwidth);
	}
}
