/*
 * Wraps Unity Ads calls. Start publishes this component through the static instance field and
 * calls RequestInterstitial. ShowAd shows an ad on alternate calls, and ShowUnityRewarded shows a
 * placement with a callback that logs how it ended.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Mediation : MonoBehaviour
{
    public string admobAppId;
    public string admobBannerId;
    public string admobInterstitialId;
    private int adCounter;
    public static Mediation instance;

    

    public void Start()
    {
        instance = this;
        RequestInterstitial();
    }

    /// <summary>
    /// adCounter alternates between 0 and 1, so calls 1, 3, 5 and so on try an ad and calls 2, 4, 6
    /// and so on only reset it. When Unity Ads is not ready, it falls back to ShowInterstitial.
    /// </summary>
    public void ShowAd()
    {
        if (adCounter == 0)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else
            {
                ShowInterstitial();
            }
            adCounter++;
        }
        else if (adCounter == 1)
        {
            adCounter = 0;
        }
    }
    public void RequestBanner()
    {
    }

    public void RequestInterstitial()
    {
    }

    public void ShowInterstitial()
    {
        

    }

    public void ShowBanner()
    {
       
    }
    public void DestroyBanner()
    {
        
    }
    public void ShowUnity()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    /// <summary>
    /// If the zone is not ready, nothing is shown and AdCallbackHandler is never called.
    /// </summary>
    public void ShowUnityRewarded(string zone = "rewardedVideo")
    {


        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;

        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
        }
    }
    /// <summary>
    /// Only logs the result; no reward is granted here.
    /// </summary>
    void AdCallbackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
        }

    }
}
