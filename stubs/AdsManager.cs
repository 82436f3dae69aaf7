// Stand-in for the ad service: kept across scenes, and an interstitial is only printed.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this);
        }
    }

    public void ShowInterstitial()
    {
        Debug.Log("interstitial ad");
    }
}
