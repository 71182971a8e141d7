/*
 * Plays the impact sound when a collision is hard enough, with louder hits giving louder sound.
 */
using UnityEngine;

[System.Serializable]
public class SoundFX : MonoBehaviour {	
	public float impactLimit;	
	
	public AudioClip sfx;	
	float curVelocity;
	public float defaultVolume;
	
	void OnCollisionEnter(Collision collision) {
		
		// This takes the largest signed component of the relative velocity, not its length; for
		// example (-3, 2, 1) gives 2.
		curVelocity = collision.relativeVelocity.x;		
		if(curVelocity < collision.relativeVelocity.y)
			curVelocity = collision.relativeVelocity.y;
		if(curVelocity < collision.relativeVelocity.z)
			curVelocity = collision.relativeVelocity.z;
			
		if(curVelocity > impactLimit) {
			float volume = curVelocity / 5;
			
            // A defaultVolume of 0 means no cap; otherwise a speed of 4 gives 0.8, cut down to
            // defaultVolume if that is lower.
            if (!(defaultVolume == 0) && volume > defaultVolume)
				volume = defaultVolume;
				
		    GetComponent<AudioSource>().volume = volume;
			GetComponent<AudioSource>().clip = sfx;			
			GetComponent<AudioSource>().Play();
		}
	}
}
