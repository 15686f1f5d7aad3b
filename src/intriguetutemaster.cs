using UnityEngine;

//keeps the intrigue tutorial flag: while it's up the pc buttons don't change the selection
public class intriguetutemaster : MonoBehaviour {

	public static bool bisintute;
}
