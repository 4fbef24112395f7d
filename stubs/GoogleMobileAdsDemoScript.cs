// Stand-in for the AdMob plug-in script: no ad network here, each call logs what it would show.
// The scripts find it on the object "Admob", which it keeps across scene loads.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void RequestBanner() => Debug.Log("Admob: banner requested");

    public void ShowBanner() => Debug.Log("Admob: banner shown");

    public void HideBanner() => Debug.Log("Admob: banner hidden");

    public void RequestInterstitial() => Debug.Log("Admob: interstitial requested");

    public void ShowInterstitial() => Debug.Log("Admob: interstitial shown");

    public void RequestRewardBasedVideo() => Debug.Log("Admob: rewarded video requested");

    public void show_custom_Video() => Debug.Log("Admob: video shown");

    public void show_rewarded_Video_Admob_Unity() => Debug.Log("Admob: rewarded video shown");
}
