/*
 * Turns the attached AudioSource on while TimerUtil.paused is true and off otherwise, checked
 * periodically.
 */
using UnityEngine;

public class GameMusicScript : MonoBehaviour 
{
	private AudioSource audioSource;
	private int counter=1;
	
	// Update is called once per frame
	void Update () 
	{
		counter++;
		// The counter restarts at 1, so this check runs once every 29 frames.
		if(counter%30==0){
			audioSwitcher();
			counter=1;
		}
	}
	
	void audioSwitcher(){
		if(audioSource==null){
			audioSource = GetComponent<AudioSource>();
		}
		if(TimerUtil.paused){
			audioSource.enabled   = true;
		}else{
			audioSource.enabled = false;
		}
	}
}
