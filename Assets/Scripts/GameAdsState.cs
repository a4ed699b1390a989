/*
 * Keeps the first GameAdsState as a static instance that survives scene loads; later copies
 * destroy their objects.
 */
using UnityEngine;

public class GameAdsState : MonoBehaviour {
    public static GameAdsState adState;
    public bool adsState;

    void Start()
    {
        if(adState == null)
        {
            adState = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
