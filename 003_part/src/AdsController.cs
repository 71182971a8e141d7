/*
 * Keeps one object alive across scene loads and gives static calls that run its interstitial
 * routine either at once or after a delay.
 */
using UnityEngine;


public class AdsController : MonoBehaviour {

    private static AdsController instance;
    private static bool isInterstisialAdReady;


    private static bool firstObject = true;
	void Awake() {
        if (firstObject)
        {
            // Only the first copy is kept across scene loads; any later copy destroys its own game
            // object.
            firstObject = false;
            DontDestroyOnLoad(gameObject);
            return;
        }

        Destroy(gameObject);
	}

	// Use this for initialization
	void Start() {
        instance = this;
	}
    
    public static void loadAndShowInterstitial()
    {
        instance.startLoadAndShow();
    }

    public static void loadAndShowInterstitialDelayed(float delayTime)
    {
        // Invoke finds the method by its name string, so renaming startLoadAndShow breaks delayed
        // calls.
        instance.Invoke("startLoadAndShow", delayTime);
    }    

    void startLoadAndShow()
    {

    }

    public static void trackEvent(string name)
    {

    }
    

#region Interstisals event handler
	void OnInterstisialsLoaded()
	{
	}
	
	void OnInterstisialsOpen()
	{
	}
	
	void OnInterstisialsClosed()
	{
	}	
#endregion
}
