/*
 * Loads an AdMob interstitial on start and again after each close. It grants the ad reward of
 * coins when that ad is closed, or when a Unity Ads show result reports it finished. The close
 * event only sets a static flag; Update sees the flag on the main loop, calls GetCoin, then
 * requests a new ad through InitAdMob. The interstitial and the flag are static, so all AdsManager
 * instances share one ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
public class AdsManager : MonoBehaviour {

  public string gameId;
  public string m_adUnitId;

  /// <summary>
  /// Created by the first InitAdMob that finds it null and reused after that; later calls only
  /// request a new load.
  /// </summary>
  static InterstitialAd m_adMobVideo = null;
  static bool m_adClosed;
    public bool enableTestMode = true;

  void Start () {
    InitAdMob();
  }
 

   
    /// <summary>
    /// The close handler only sets a flag. The reward is granted here in the frame loop, and the
    /// next ad is requested, since a shown interstitial cannot be shown again.
    /// </summary>
    void Update () {
      if (m_adClosed)
      {
        GetCoin();
        m_adClosed = false;
        InitAdMob();
      }
    }

  public static bool isLoaded() {
   if ((Advertisement.isInitialized && Advertisement.IsReady()) 
     || m_adMobVideo.IsLoaded())
      return true;

    return false;
  }

  /// <summary>
  /// Does nothing when no ad has loaded; the reward comes later through the close flag, not from
  /// here.
  /// </summary>
  public static void ShowVideo() {
    if (m_adMobVideo.IsLoaded()) {
      m_adMobVideo.Show();
    } 

  }

  static void HandleShowResult (ShowResult result) {
    switch (result)
    {
    case ShowResult.Finished:
      GetCoin();
      break;
    case ShowResult.Skipped:
      break;
    case ShowResult.Failed:
      break;
    }
  }

  void InitAdMob() {
    if (m_adMobVideo == null) {
      m_adMobVideo = new InterstitialAd(m_adUnitId);
      
   m_adMobVideo.OnAdClosed += HandleOnAdClosed;
    }
    m_adClosed = false;
    AdRequest request = new AdRequest.Builder().Build();
    m_adMobVideo.LoadAd(request);
  }
  void HandleOnAdClosed (object sender, System.EventArgs args)
  {
    m_adClosed = true;
  }
  static void GetCoin() {
    CharManager.coin += GameSetting.moneyForAds;
    GameControl.Save();
    Camera.main.gameObject.GetComponent<AudioSource>().clip = Sounds.coinForAds;
    Camera.main.gameObject.GetComponent<AudioSource>().Play();
    GameEventManager.ShowEarnedCoin();
  }
}
