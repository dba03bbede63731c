/*
 * Wraps the admob plugin singleton. InitAdmob subscribes OnInterstitialEvent, initializes the two
 * ad unit IDs and requests non-personalized ads. It must run before ShowInterestialAd, which uses
 * the stored instance.
 */
using admob;
using UnityEngine;


public class AdController : MonoBehaviour
{
    private Admob ad;
    public void InitAdmob()
    {

        ad = Admob.Instance();
        ad.interstitialEventHandler += OnInterstitialEvent;

        ad.initAdmob("YOUR_BANNER_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");
        ad.setNonPersonalized(true);

        Debug.Log("admob inited -------------");

    }

    public void OnInterstitialEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);
        if (eventName == AdmobEvent.onAdLoaded)
        {
            Admob.Instance().showInterstitial();
        }
    }

    public void ShowInterestialAd(){
        if(ad.isInterstitialReady()){
            ad.showInterstitial();
        }
        else{
            // If the load succeeds and the plugin reports onAdLoaded, OnInterstitialEvent shows
            // the ad.
            ad.loadInterstitial();
        }
    }
}
