using UnityEngine;

//the hud over a character: omyhud carries the objecttooltip its barks show on
public class dialoguehud : MonoBehaviour {

	public GameObject omyhud;
}
