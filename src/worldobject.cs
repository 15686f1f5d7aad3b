/*
 * Holds a description string and texture for an object in the world.
 */
using UnityEngine;

public class worldobject : MonoBehaviour {

	public string sdescript;
	public Texture ttexture;

}
