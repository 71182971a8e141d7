/*
 * Holds the game's clips and two audio sources behind a static instance that Awake sets. The
 * static calls send one-shot effects to effectsSource, where they overlap, and the single loop to
 * loopSource, so these calls work only once Awake has run.
 */
using UnityEngine;

/// <summary>
/// One clip for each game sound; effects play over each other, one loop plays at a time.
/// </summary>
public class SoundEffects : MonoBehaviour {
    private static SoundEffects _instance;
    public AudioSource effectsSource;
    public AudioSource loopSource;

    public AudioClip buttonClick;
    public AudioClip buttonClick2;
    public AudioClip buttonClickFail;
    public AudioClip chance;
    public AudioClip loose;
    public AudioClip police;
    public AudioClip sell;
    public AudioClip showPawnInOrder;
    public AudioClip switchClick;
    public AudioClip tradeOffer;
    public AudioClip tradeSuccess;
    public AudioClip unmortgage;
    public AudioClip win;

    public static SoundEffects instance {
        get { return _instance; }
    }

    void Awake() {
        // Every Awake overwrites the shared instance, so with two SoundEffects the one that wakes
        // last serves all calls.
        _instance = GetComponent<SoundEffects>();
    }

    public static void playSound(AudioClip clip) {
        instance.effectsSource.PlayOneShot(clip);
    }

    public static void playLoop(AudioClip clip, float volume) {
        instance.loopSource.clip = clip;
        instance.loopSource.volume = volume;
        instance.loopSource.loop = true;
        instance.loopSource.Play();
    }

    public static void stopLoop() {
        instance.loopSource.Stop();
    }
}
