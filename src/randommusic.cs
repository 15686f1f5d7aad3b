using UnityEngine;

public class randommusic : MonoBehaviour {
	
	public AudioClip[] asongs = new AudioClip[10];
	
	void Start(){
		AudioSource audio = gameObject.GetComponent<AudioSource>();
		// Integer Random.Range excludes its upper bound, so this picks an index from 0 to 9.
		// asongs needs at least 10 entries.
		audio.clip = asongs[Random.Range(0, 10)];
		audio.Play();
	}
}
