// Stand-in for the HUD Text add-on of NGUI: the component type the scripts look up (no member is used).
using UnityEngine;

public class HUDText : MonoBehaviour { }
