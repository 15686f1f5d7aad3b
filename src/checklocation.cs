/*
 * Prints the object's local position each time it changes between frames.
 */
using UnityEngine;

public class checklocation : MonoBehaviour {
    public Vector3 vpcloc;

    void Start()
    {
        vpcloc = transform.position;

    }

    void Update()
    {


        // Unity's Vector3 equality allows a tiny tolerance, so very small movements are not
        // reported.
        if (vpcloc != transform.localPosition)
        {
            vpcloc = transform.localPosition;
            print("********************************>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>NEW POSITION: " + transform.localPosition);
        }

    }

}
