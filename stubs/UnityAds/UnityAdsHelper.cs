// Stand-in for UnityAdsHelper (the helper script of the Unity Ads samples): isInitialized follows Advertisement.
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsHelper : MonoBehaviour
{
    public static bool isInitialized
    {
        get { return Advertisement.isInitialized; }
    }
}
