using UnityEngine;

public class attackroutine : MonoBehaviour {
    public int[] iattackanimations = new int[4];
    public AudioClip aattackshout;
    public AudioClip aattackbase;
    public AudioClip ahitnoise;
    public AudioClip ahitshout;
    public AudioClip abuffsound;
	/// <summary>
	/// Fourteen slots, 0 to 6 for the primary attack and 7 to 13 for the secondary, laid out as
	/// below.
	/// </summary>
	public float[] ftimingtweaks = new float[14];
    public GameObject oparticleweaponaura;
    public GameObject oparticleprojectile;
    public GameObject oparticleblast;
    public GameObject oparticleimpact;
    public GameObject oparticlebuff;

    //timing tweak references:
    //ftimingtweaks[0] = tweak for base animation of primary attack
    //ftimingtweaks[1] = tweak for animation of primary attack hit
    //ftimingtweaks[2] = speed of primary attack de-actuation effect
    //ftimingtweaks[3] = speed of primary attack hit down effect
    //ftimingtweaks[4] = speed of primary attack hit up effect
    //ftimingtweaks[5] = speed of primary attack miss down effect
    //ftimingtweaks[6] = speed of primary attack miss up effect
	
	//ftimingtweaks[7] = tweak for base animation of secondary attack
	//ftimingtweaks[8] = tweak for animation of secondary attack hit
	//ftimingtweaks[9] = speed of secondary attack de-actuation effect
	//ftimingtweaks[10] = speed of secondary attack hit down effect
	//ftimingtweaks[11] = speed of secondary attack hit up effect
	//ftimingtweaks[12] = speed of secondary attack miss down effect
	//ftimingtweaks[13] = speed of secondary attack miss up effect
}
