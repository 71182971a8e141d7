/*
 * Plays the assigned clip whenever InputManager reports a click on this object's name.
 */
using UnityEngine;

public class ClickSound : MonoBehaviour {
    public AudioClip sound;
    void Update() {
        if(InputManager.clickedButton == this.gameObject.name) {
            SoundEffects.playSound(sound);
        }
    }
}
