/*
 * Per-character combat state built on the bane slots of characterbasesheet. Awake caches the
 * Animator and the movement component and finds the combat master by object name. Start then adds
 * the level to defence and accuracy. pchuddata binds the HUD widgets, and must run before
 * guicopattack touches the hit point bar. copdmg applies damage, previewdmg computes it without
 * changing anything, and guicopattack shows the result on the HUD.
 */
using UnityEngine;

public class charactercombatsheet : characterbasesheet {
    public GameObject ohud;
    public combatmaster combatscript;
    UISlider hpbar;
    UILabel pcname;
    public UILabel preview;
    HUDText textfloat;
    /// <summary>
    /// guicopattack divides by 100 for the bar, so 100 is a full bar.
    /// </summary>
    public int ihitpoints = 100;
    public int ilevel = 5;
	
	
    
    public int idefence;
    public int iaccuracy;
    public int iaggro;
    public bool hudvisible = true;
    public UITexture[] hudbanetextures = new UITexture[5];

    //new menu vars
    public WeaponTypes[] WeaponType = new WeaponTypes[1];   //adding weapon sfx dropdown

    public combatpower[] attacks = new combatpower[5];
    public combatpower[] boosters = new combatpower[5];
    public combatpower[] moves = new combatpower[5];
    public bool bisthreatening;   //std setting by foetype
    public bool bisthreatened;
    public FightingStyles FightingStyle;
    public FoeTypes FoeType;
    public creaturetypes creaturetype;

    public bool bisprimaryFMtarget;
    public bool bdodgingthreat;
    public bool bispc;
    public bool bisdead;
    public Animator anim;
    public charactercombatmovement movescript;

    void Awake()
    {
        anim = GetComponent<Animator>();
        movescript = GetComponent<charactercombatmovement>();


        // An object named "C1 Combat Master" must exist at Awake; otherwise GetComponent is called
        // on null and throws.
        GameObject gcombatmaster = GameObject.Find("C1 Combat Master");
        combatscript = gcombatmaster.GetComponent<combatmaster>();
        bisthreatening = threatbyfoetype();
        bisthreatened = false;
        bdodgingthreat = false;
        
        

        
      

    }
    // Use this for initialization
    void Start () {
        // Runs once. For example, at the default level 5, an inspector defence of 10 becomes 15.
        idefence = idefence + ilevel;
        iaccuracy = iaccuracy + ilevel;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// The HUD object must have children named "Name Label", "Preview Label" and "Bane 0" to "Bane
    /// 4". The loop also reads five banelist slots, so banelist needs at least five entries.
    /// </summary>
    public void pchuddata(GameObject ochild)
    {
        ohud = ochild;
        hpbar = ochild.GetComponentInChildren<UISlider>();
        textfloat = ochild.GetComponent<HUDText>();
     Transform oname = ochild.transform.Find("Name Label");
     Transform opreview = ochild.transform.Find("Preview Label");
     preview = opreview.gameObject.GetComponent<UILabel>();
     pcname = oname.gameObject.GetComponent<UILabel>();
        pcname.text = this.gameObject.name;
        //  on hud find "Bane 0" to "Bane 4" children panels with textures in them

        for(int i = 0; i < 5; ++i)
        {
        Transform obanestrip = ochild.transform.Find("Bane " + i);
        hudbanetextures[i] =  obanestrip.gameObject.GetComponent<UITexture>();
            if (banelist[i])
            {
                hudbanetextures[i].mainTexture = banelist[i].tbanepic;
            }
        }


    }
    public void copabane(banedata banetocop)
    {

        combatscript.banemanagerscript.checkbane(banetocop, gameObject);

    }

    /// <summary>
    /// Base damage is the attack's damage plus the booster's. The bonus is (accuracy + booster
    /// accuracy - defence) times the crit factor times the base, with a floor of 0. Example:
    /// accuracy 15, defence 12, crit 2, base 5 gives a bonus of 30; hit points go from 100 to 65.
    /// </summary>
    public void copdmg(int iattackeraccuracy, bool bprimarydmg, combatattack thisattack, combatbooster thisbooster)
    {
        int idmg;
        int icritfac;
        if (bprimarydmg)
        {
            idmg = thisattack.iprimarydmg + thisbooster.iprimarydmg;
            icritfac = thisattack.iprimarycritfactor + thisbooster.iprimarycritfactor;

        }
        else //aka is secondary dmg calc
        {
            idmg = thisattack.isecondarydmg + thisbooster.isecondarydmg;
            icritfac = thisattack.isecondarycritfactor + thisbooster.isecondarycritfactor;
        }

        int igdmg = (iattackeraccuracy + thisbooster.iaccuracy - idefence) * icritfac * idmg;
        if (igdmg <0)
        {
            igdmg = 0;
        }
            // Base damage always lands, even when the bonus is floored at 0. Hit points can go
            // below zero.
            ihitpoints = ihitpoints - (idmg + igdmg);
            if (ihitpoints <= 0)
            {
                bisdead = true;
            }
    }
    
    /// <summary>
    /// Uses the same formula as copdmg, but subtracts iaggro along with defence and changes no
    /// state. With iaggro 1, the example from copdmg previews 25 instead of 35.
    /// </summary>
    public void previewdmg(int iattackeraccuracy, bool bprimarydmg, combatattack thisattack, combatbooster thisbooster, out int idmgpreview, out int ihpleft)
    {
        int idmg;
        int icritfac;
        if (bprimarydmg)
        {
            idmg = thisattack.iprimarydmg + thisbooster.iprimarydmg;
            icritfac = thisattack.iprimarycritfactor + thisbooster.iprimarycritfactor;

        }
        else //aka is secondary dmg calc
        {
            idmg = thisattack.isecondarydmg + thisbooster.isecondarydmg;
            icritfac = thisattack.isecondarycritfactor + thisbooster.isecondarycritfactor;
        }

        int igdmg = (iattackeraccuracy + thisbooster.iaccuracy - (idefence+iaggro)) * icritfac * idmg;
        if (igdmg < 0)
        {
            igdmg = 0;
        }
            //for preview we send the values back to combatmaster
            idmgpreview = idmg + igdmg;
            ihpleft = ihitpoints - (idmg + igdmg);
        
    }

    public void guicopattack()
    {
        // Float division, so 65 hit points give a bar value of 0.65.
        hpbar.value = ihitpoints/100f;
        combatscript.refreshcharacterbanes(gameObject);
        if (bisdead)
        {
            anim.SetBool("Dead", true);

        }
    }

    public void animationgainboon()
    {

        combatscript.refreshcharacterbanes(gameObject);
    }

    /// <summary>
    /// imod is added as given, so a negative value lowers defence; modaggro and modaccuracy work
    /// the same way.
    /// </summary>
    public void moddefence(int imod)
    {

        idefence = idefence + imod;

    }

    public void modaggro(int imod)
    {

        iaggro = iaggro + imod;

    }

    public void modaccuracy(int imod)
    {

        iaccuracy = iaccuracy + imod;

    }

    public void goInvisible()
    {
        activatehud(false);
    }
        /// <summary>
        /// Shows the HUD again, then refreshes the bar, the banes and the death state.
        /// </summary>
        public void goVisible()
    {
        activatehud(true);

        guicopattack();
    }
    /// <summary>
    /// Before pchuddata has run, ohud is null and this does nothing.
    /// </summary>
    public void activatehud(bool bactive)
    {
        //for deathrattle
        if (ohud)
        {
            ohud.SetActive(bactive);
        }
    }

    /// <summary>
    /// Only FoeTypes.Monster counts as threatening.
    /// </summary>
    public bool threatbyfoetype()  //once in awake, all characters determine if they are threatening enemies
    {
        if(FoeType  == FoeTypes.Monster)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
}
