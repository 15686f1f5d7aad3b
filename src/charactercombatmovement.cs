using UnityEngine;
using System.Collections;

/// <summary>
/// Moves one character along a tile path, spends moves per tile entered, switches sight range while
/// moving and plays hit and knockback reactions. It requires an Animator, and a
/// charactercombatsheet on the same object.
/// </summary>
public class charactercombatmovement : MonoBehaviour
{
	//locators
	public gridcellscript currentgrid;
	public gridcellscript homegrid;
	public Vector3 vmovematchdestination;
	Vector3 vmatchdestination;
    public Vector3 vattackorigin;
    Quaternion gethitfromthisangle;

	public combatmaster combatscript;
    public managecombatmoves combatmovescript;
    private charactercombatsheet charcombatsheet;
    //LOS
    FoWPlayerUnit thisplayerlos;
    public int istandingsightrange;
    public int imovingsightrange;
    //animation
	public Animator anim;
    bool bdoorisopen;
	
    // TILE CONTROL
	int ipathlength;
	public int ipathpoint;
	public Transform[] tmovepath = new Transform[1];
	bool bnewtile;
	bool bismoving;
	bool bspecialmove;
    Vector3 vdestination;
	// Use this for initialization
	void Awake ()
	{
		//get character animator comp
		anim = GetComponent<Animator>();
        //set up LOS
        if (this.gameObject.tag == "PC")
        {
            thisplayerlos = GetComponent<FoWPlayerUnit>();
            // The cast to byte wraps values outside 0..255, so sight ranges must stay in that
            // range.
            thisplayerlos.ViewRadiusInTiles = (byte)istandingsightrange;
        }
        
        bdoorisopen = false;

        charcombatsheet = GetComponent<charactercombatsheet>();
        // This runs after anim and charcombatsheet are fetched, because fightstyle uses both.
        fightstyle(charcombatsheet.FightingStyle);
        GameObject combatmastertest = GameObject.Find("C1 Combat Master");
        // If no combat master is found, combatscript and combatmovescript keep whatever the
        // inspector assigned.
        if (combatmastertest)
        {
            combatscript = combatmastertest.GetComponent<combatmaster>();
            combatmovescript = combatmastertest.GetComponent<managecombatmoves>();
        }
	}
		
	// Use this for initialization
	void Start ()
	{
            if (this.gameObject.tag == "PC")
            {
            }
	}
	
	/// <summary>
	/// The path needs at least two tiles and must start on currentgrid. Movement always looks ahead
	/// to tmovepath[ipathpoint + 1].
	/// </summary>
	public void charmovego (Transform[] tthismovepath )
	{
        // Controls stay off for the whole move. touchdown turns them off again at the end before
        // handing over to continuemove.
        combatmaster.bcontrolson = false;
        movementloson();
		//put move path into local array
		System.Array.Resize<Transform>( ref tmovepath, tthismovepath.Length);
		tthismovepath.CopyTo(tmovepath, 0);
		//store local array size
		
		ipathlength = tmovepath.Length;
		//starting point of movement along path
		ipathpoint = 0;
        //make sure the first tile of the path matches character's current tile
        gridcellscript firsttile = tmovepath[0].GetComponent<gridcellscript>();
		if (currentgrid == firsttile)
		{
			//find destination from last step on list
			vdestination = tmovepath[ipathlength-1].position;
            // Y is dropped so only horizontal distance counts toward arrival.
            vdestination.y = 0f;
			//turn movement phase on
			bismoving = true;
            anim.SetBool("movement", true);
            //move to transition
			movetransition();
		}
		else
		{
            Debug.Log("ERROR:::::::::::::::::::::::::::::::::::::::::::: CURRENTGRID: "+currentgrid+" IS NOT THE SAME AS THE START OF TMOVEPATH: "+ firsttile);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{	
		//when you move to a new tile
		if( bnewtile && bismoving )
		{
			// The flag is cleared first so each new tile gets exactly one transition.
			bnewtile = false;
			movetransition();
		}
		//while in path (not in start or end special frames)
		else if( !bspecialmove && bismoving )
		{	
			//get rid of Y coords in local versions
			Vector3 vlocaldestination = transform.position;
			vlocaldestination.y = 0f;
			float fdistancetodestination = Vector3.Distance(vdestination, vlocaldestination );
			//send to anim parameter
			anim.SetFloat("Dist", fdistancetodestination );

			//get rid of Y coords in local versions
			Vector3 vlocalnextpoint = tmovepath[ipathpoint + 1].position;
			vlocalnextpoint.y = 0f;
			//find distance from next grid point to player character
			//check to see if player character is on the next tile
			float fprogress = Vector3.Distance(vlocalnextpoint, vlocaldestination);
            // Being within 0.45 units horizontally of the next tile's centre counts as having
            // entered it.
            if (fprogress < 0.45f)
			{
				//move target onto the next tile when player character is on top of current tile
				ipathpoint += 1;
                // One move is spent per tile entered on a walk.
                combatscript.imovesleft -= 1;
                //check for end of path
                touchdown();
			}
		}
	}

    /// <summary>
    /// Asks managecombatmoves how to get from currentgrid to the next tile. Door, Skip and Jump set
    /// bspecialmove, which stops Update's per-tile check, so touchdown must then come from outside
    /// Update.
    /// </summary>
    void movetransition()
	{
		gridcellscript nextgrid = tmovepath[ipathpoint + 1].GetComponent<gridcellscript>();

        int ispecialanimation;
        Movetypes movetype;

        combatmovescript.transitionvalue(currentgrid, nextgrid, out movetype, out ispecialanimation);

        if (nextgrid.gridtype == Gridtypes.Door)
        {
            bspecialmove = true;
        }
        if (movetype == Movetypes.Jump)
        {
            bspecialmove = true;
            teleporttransition(ispecialanimation, nextgrid);
        }
        if (movetype == Movetypes.Skip)
        {
            bspecialmove = true;
            specialtransition(ispecialanimation, nextgrid);


        }
        if (movetype == Movetypes.Run)
		{
            standardtransition(ispecialanimation);


        }
    }

    void standardtransition(int ispecialanimation)
    {
        //calculate distance to next point on path when this grid is entered
        Vector3 voffset = tmovepath[ipathpoint + 1].position - transform.position;
        voffset.y = 0f;
        transform.rotation = Quaternion.LookRotation(voffset);
        anim.SetInteger("special", ispecialanimation );
    }

    /// <summary>
    /// Skips ahead over tiles while continuevalue allows, spending one move per tile. The bound
    /// keeps the index on the path: with 5 tiles starting at 0, the loop stops at 3 at most, and
    /// the final step lands on 4.
    /// </summary>
    void specialtransition(int ispecialanimation, gridcellscript nextgrid)
    {

        while (combatmovescript.continuevalue(nextgrid) && ipathpoint < ipathlength - 2)
        {
            combatscript.imovesleft -= 1;
            //move target onto the next tile when player character is on top of current tile
            ipathpoint += 1;
            nextgrid = tmovepath[ipathpoint + 1].GetComponent<gridcellscript>();
        }
        combatscript.imovesleft -= 1;
        //move target onto the next tile when player character is on top of current tile
        ipathpoint += 1;
        vmatchdestination = tmovepath[ipathpoint].position;
        Vector3 voffset = vmatchdestination - transform.position;
        voffset.y = 0f;
        transform.rotation = Quaternion.LookRotation(voffset);

        // Gives the specialmove state behaviours a reference to this character.
        specialmove[] checkspecialmove = anim.GetBehaviours<specialmove>();
        for (int i = 0; i < checkspecialmove.Length; i++)
        {
            checkspecialmove[i].thischar = this;
        }

        anim.SetInteger("special", ispecialanimation);
    }
    /// <summary>
    /// A jump lands on the last tile of the path and spends all remaining moves, however long the
    /// path is.
    /// </summary>
    void teleporttransition(int ispecialanimation, gridcellscript nextgrid)
    {
        combatscript.imovesleft = 0;
        ipathpoint = ipathlength - 1;
        vmatchdestination = tmovepath[ipathpoint].position;
        Vector3 voffset = vmatchdestination - transform.position;
        voffset.y = 0f;
        transform.rotation = Quaternion.LookRotation(voffset);

        specialmove[] checkspecialmove = anim.GetBehaviours<specialmove>();
        for (int i = 0; i < checkspecialmove.Length; i++)
        {
            checkspecialmove[i].thischar = this;
        }

        anim.SetInteger("special", ispecialanimation);
    }

    /// <summary>
    /// Makes the reached tile current and applies its effects. At the last tile it restores
    /// standing sight, stops the movement animation and calls continuemove. Otherwise bnewtile
    /// makes the next Update start the next transition.
    /// </summary>
    public void touchdown()
	{

            currentgrid = tmovepath[ipathpoint].GetComponent<gridcellscript>();
            combatscript.checktileeffects(this, currentgrid);
            // walkmaster.oactivemover must be set when this runs.
            walkmaster.vfocus = walkmaster.oactivemover.transform.position;
            //check to see if you've reached the end of the path
            bspecialmove = false;

            if (ipathpoint == ipathlength - 1)
            {
                //reset LOS to standing
                movementlosoff();
                //extra moves turn movement off
                bismoving = false;
                //stop motion targets from tracking
                anim.SetFloat("Dist", 0);
                anim.SetInteger("special", 0);
                anim.SetBool("movement", false);
                combatmaster.bcontrolson = false;
                combatscript.continuemove();
            }
            //if not...
            else
            {
                //start special move and turn off until new tile is reached
                bnewtile = true;
                bspecialmove = false;
            }
    }

	void OnTriggerEnter( Collider other)
	{
		if(other.gameObject.tag == "Grid")
		{	
		}
	}

	/// <summary>
	/// Frees the old home tile, occupies currentgrid, and marks the sheet threatened only for the
	/// three threatened tile types. currentgrid must not be null.
	/// </summary>
	public void newhomegrid()
	{
		
		if(homegrid)
		{
			homegrid.cleargrid();
		}
		homegrid = currentgrid;
		homegrid.occupygrid(this);
        if(homegrid.gridtype == Gridtypes.Threatened || homegrid.gridtype == Gridtypes.ActorThreatened || homegrid.gridtype == Gridtypes.Threatenedbutlast)
        {
            charcombatsheet.bisthreatened = true;
        }
        else
        {
            charcombatsheet.bisthreatened = false;
        }
    }
	/// <summary>
	/// homegrid must be set; there is no null check here.
	/// </summary>
	public void nohomegrid()
	{
		homegrid.cleargrid();
		homegrid = null;
	}

	public void specialmovepath( float fstart, float fend)
	{
		StartCoroutine(matchspecialmove( fstart, fend));
	}
	
	/// <summary>
	/// Waits until layer 0 is out of its transition before matching. The rotation weight of 0
	/// matches position only.
	/// </summary>
	IEnumerator matchspecialmove( float fstart, float fend)
	{
		while (anim.IsInTransition(0))
			yield return null;
		anim.MatchTarget(vmatchdestination,  Quaternion.identity,  AvatarTarget.Root,  new MatchTargetWeightMask(new Vector3(1f,1f,1f), 0),  fstart,  fend);
	}

    /// <summary>
    /// currentgrid moves to the destination, and the old tile is cleared, before the knockback
    /// animation plays.
    /// </summary>
    public void forcedmovepath(gridcellscript FMdestination, Transform tattacktarget, int iFManimation)
    {
        print("FORCED MOVE PATH TO THIS DESTINATION: " + FMdestination);
        tattacktarget = attackloc(tattacktarget);
        //clear grid
        currentgrid.cleargrid();
        //get final hex destination
        currentgrid = FMdestination;
        //save attack origin
        vattackorigin = tattacktarget.position;
        //take final destination and translate to a vector 3
        vmovematchdestination = FMdestination.transform.position;
        // The match target sits one unit above the destination tile.
        vmovematchdestination.y = vmovematchdestination.y + 1;

            //get knockback animations to know about character so it can use turntoface
            knockbackfly[] checkknockbackfly = anim.GetBehaviours<knockbackfly>();
            for (int i = 0; i < checkknockbackfly.Length; i++)
            {
                checkknockbackfly[i].thischar = this;
            }
            pronestand[] checkpronestand = anim.GetBehaviours<pronestand>();
            for (int i = 0; i < checkpronestand.Length; i++)
            {
                checkpronestand[i].thischar = this;
            }

        //get rid of Y coord
        vattackorigin.y = 0;
        //get current location
        Vector3 vhere = transform.position;
        //get rid of Y coord
        vhere.y = 0;
        //record offset
        Vector3 voffset = vattackorigin - vhere;
        //find angle it will take for enemy to turn to face attacker
        gethitfromthisangle = Quaternion.LookRotation(voffset);
        //find angle
        float ffaceangle = Quaternion.Angle(transform.rotation, gethitfromthisangle);
        //if angle is too great for backwards, flip
        if (ffaceangle > 90f)
        {
            // If the attacker is more than 90 degrees off the current facing, the target rotation
            // is flipped 180 degrees and the backward animation is flagged.
            gethitfromthisangle *= Quaternion.Euler(0, 180, 0);
            //tells animator whether backward animation is used or not
            anim.SetBool("Backturned", true);

        }
        else
        {
            anim.SetBool("Backturned", false);
        }


        //set forced move in animator, which triggers animation, which causes FSMs to start
        anim.SetBool("reaction" , true);
        anim.SetInteger("special", iFManimation);
    }
    public void fknockbackpath(float fstart, float fend)
    {
        //reset LOS to standing
        movementloson();
        StartCoroutine(findKBhex(fstart, fend, gethitfromthisangle));
    }

    IEnumerator findKBhex(float fstart, float fend, Quaternion gethitfromthisangle)
    {
        while (anim.IsInTransition(0))
            yield return null;
        // Unlike matchspecialmove, rotation is matched fully here, toward gethitfromthisangle.
        anim.MatchTarget(vmovematchdestination, gethitfromthisangle , AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1f, 1f, 1f), 1), fstart, fend);
    }

    public void movementloson()
    {
        if (this.gameObject.tag == "PC")
        {
            thisplayerlos.ViewRadiusInTiles = (byte)imovingsightrange;
        }
    }
    public void movementlosoff()
    {
        if (this.gameObject.tag == "PC")
        {
            thisplayerlos.ViewRadiusInTiles = (byte)istandingsightrange;
            // Viewers are refreshed only when dropping back to standing range.
            combatscript.currentcombatgrid.losscript.thismanager.UpdateViewers(true);
        }
    }

 
    //attacker is attacking
    public void firespecialanimation(int ianimation)
    {
        anim.SetInteger("special", ianimation);
    }

    //target is being attacked
    public void firegethitanimation(int ianimation, Transform tattacktarget)
    {
        // Quaternion.Angle returns 0..180, so both facing values below lie in -90..90. For an
        // attacker straight ahead, ffaceangle is 0, giving -90.
        tattacktarget = attackloc(tattacktarget);
        //establish attack direction
        //find where the attack is coming from
        Vector3 vattackfrom = tattacktarget.position;
        //just look at horizontal plane
        vattackfrom.y = 0;
        //find where character is
        Vector3 vhere = transform.position;
        //just look at horizontal plane
        vhere.y = 0;
        //offset between the two = attack direction
        Vector3 voffset = vattackfrom - vhere;
        //calculate the angle for character to rotate
        gethitfromthisangle = Quaternion.LookRotation(voffset);
        //find angle
        float ffaceangle = Quaternion.Angle(transform.rotation, gethitfromthisangle);
        //find which rotation looks more forward
        float ffaceleftangle = Quaternion.Angle(transform.rotation * Quaternion.Euler(0,90,0), gethitfromthisangle);
        //correct for 90 degree offset
        //angle from character's current orientation, 90 = front, 0 = left, 180 = right
        float ffrontfacingangle = ffaceangle - 90f;
        //angle from character's current orientation, 90 = front, 0 = left, 180 = right
        float fleftfacingangle = ffaceleftangle - 90f;
        //this method just points the attack in the direction of the attack, without actually changing orientation
        //record angle in animator
        anim.SetFloat("Frontangle", fleftfacingangle);
        anim.SetFloat("Leftangle", ffrontfacingangle);
        //set attack animation
        anim.SetInteger("special", ianimation);

    }

	/// <summary>
	/// fyoffset is extra rotation in degrees around Y, added after facing the point.
	/// </summary>
	public void turntoface( Transform tpointtoface , float fyoffset)
	{
		//make a vector of where character should look
		Vector3 voffset = tpointtoface.position - transform.position;
		//get rid of y component
		voffset.y =0f;
		
		//turn character
		transform.rotation = Quaternion.LookRotation( voffset) * Quaternion.Euler( 0, fyoffset , 0);
	}

	public void prone( bool bgoprone )
	{
		anim.SetBool("Prone", bgoprone );
	}
    /// <summary>
    /// Returns the attacker's own transform when the attack strikes from the attacker or the target
    /// stands on the attack cell. Otherwise it returns the given transform.
    /// </summary>
    Transform attackloc(Transform attacktarget)
    {
        //if current attack animates from attacker, or if the current cell is the attacker's cell
        if ( combatscript.currentattack.bstrikefromattacker || combatscript.currentattackcell == currentgrid )
        {
            //munge attack direction transform to be from the attacker
            return combatscript.currentcombatant.transform ;
        }
        //leave transform as is
        else
        {
            return attacktarget;
        }
    }
    /// <summary>
    /// Clears the animator bool for the sheet's stored style, then sets the bool for the style
    /// chosen. Awake passes the sheet's own style.
    /// </summary>
    void fightstyle( FightingStyles styletouse )
    {
        if (charcombatsheet.FightingStyle == FightingStyles.WeaponAndShield)
            anim.SetBool("shieldwarrior", false);
        if (charcombatsheet.FightingStyle == FightingStyles.Pyromancy)
            anim.SetBool("spellcaster", false);
        if (charcombatsheet.FightingStyle == FightingStyles.Cryromancy)
            anim.SetBool("spellcaster", false);
        if (charcombatsheet.FightingStyle == FightingStyles.DualWeapons)
            anim.SetBool("dualwarrior", false);
        if (charcombatsheet.FightingStyle == FightingStyles.TwoHandedSwing)
            anim.SetBool("twohandwarrior", false);
        if (charcombatsheet.FightingStyle == FightingStyles.Spear)
            anim.SetBool("spearwarrior", false);
        if (styletouse == FightingStyles.WeaponAndShield)
            anim.SetBool("shieldwarrior", true);
        if (charcombatsheet.FightingStyle == FightingStyles.Pyromancy)
            anim.SetBool("spellcaster", true);
        if (charcombatsheet.FightingStyle == FightingStyles.Cryromancy)
            anim.SetBool("spellcaster", true);
        if (styletouse == FightingStyles.DualWeapons)
            anim.SetBool("dualwarrior", true);
        if (styletouse == FightingStyles.TwoHandedSwing)
            anim.SetBool("twohandwarrior", true);
        if (styletouse == FightingStyles.Spear)
            anim.SetBool("spearwarrior", true);
    }
}
