using UnityEngine;
using UnityEngine.UI;

public class checklayer : MonoBehaviour {

    void Awake()
    {
        // Logs the layer this object is on at startup.
        print("gui Camera layer initialized on layer: " + this.gameObject.layer);
    }

    // Update is called once per frame
    void Update () {
	    
	}
}
