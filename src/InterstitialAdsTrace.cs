/*
 * Keeps one static component reference, with Create building a host GameObject on demand when none
 * exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InterstitialAdsTrace : MonoBehaviour
{
    public static InterstitialAdsTrace instance;

    private void Awake()
    {
        Singleton();
    }

    private void Singleton()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public static void Create()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("Interstitial Trace");
            // AddComponent runs Awake at once, which assigns instance.
            obj.AddComponent<InterstitialAdsTrace>();
        }
    }
}
