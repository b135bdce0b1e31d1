using UnityEngine;

/// <summary>
/// Kept across scenes: hands the game's interstitials on to Mediation and opens the
/// customer-service and privacy-policy pages.
/// </summary>
public class AdController : MonoBehaviour
{
    public static AdController instance;
    public string kefuUrl;
    public string yinsiUrl;

    public static AdController GetInstance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Interstitial as a screen opens.
    /// </summary>
    public void ChaPing()
    {
        Mediation.instance.ShowAd();
    }

    /// <summary>
    /// Interstitial with a win, lose or pause panel.
    /// </summary>
    public void OnPanelCha()
    {
        Mediation.instance.ShowAd();
    }

    /// <summary>
    /// Opens the customer-service page.
    /// </summary>
    public void KeFuM()
    {
        Application.OpenURL(kefuUrl);
    }

    /// <summary>
    /// Opens the privacy-policy page.
    /// </summary>
    public void YinSiM()
    {
        Application.OpenURL(yinsiUrl);
    }
}
