/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded video for the other scripts. Start
 * initialises the SDK and stores network reachability in "isInternet", which decides whether the
 * banner is loaded or hidden and whether GameManager counts restarts for interstitials. The
 * rewarded flow goes like this: RequestRewardBasedVideo clears "rewardedFromAd" and loads an ad,
 * UserOptToWatchAd shows it, and a reward sets the flag. If the ad closes without a reward,
 * GameManager.EndGame is called.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class addMobManager : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd AD;
    private RewardBasedVideoAd rewardBasedVideo;
    private InterstitialAd fullScreenAd;

    [SerializeField]
    string appID = "YOUR_ADMOB_APP_ID";

    /// <summary>
    /// The first instance to wake becomes the shared one.
    /// </summary>
    public static addMobManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Destroys only this duplicate component, not its GameObject.
            Destroy(this);
        }
    }

    // Use this for initialization
    void Start()
    {


        MobileAds.Initialize(appID);
        // Stores 0 when there is no network route at all and 1 otherwise; only the banner request
        // depends on it.
        PlayerPrefs.SetInt("isInternet", Application.internetReachability == NetworkReachability.NotReachable ? 0 : 1);
        if (PlayerPrefs.GetInt("isInternet") == 1)
        {
            RequestBanner();
        }
        RequestFullScreenAd();
        RequestRewardBasedVideo();
    }

    public void RequestBanner()
    {

        string adUnitID = "YOUR_BANNER_AD_UNIT_ID";
        bannerView = new BannerView(adUnitID, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
        bannerView.Show();
    }

    public void HideBanner()
    {
        // bannerView is only created when online, so the hide is skipped otherwise.
        if (PlayerPrefs.GetInt("isInternet") == 1)
        {
            bannerView.Hide();
        }
    }

    public void RequestFullScreenAd()
    {
        string adUnitID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        // Destroys the previous interstitial, if there is one, before loading a new one; on the
        // first call the ?. skips the null.
        fullScreenAd?.Destroy();
        fullScreenAd = new InterstitialAd(adUnitID);

        AdRequest request = new AdRequest.Builder().Build();
        fullScreenAd.LoadAd(request);

    }

    public void ShowFullScreenAd()
    {
        // An ad that has not loaded yet is skipped silently, with no retry.
        if (fullScreenAd.IsLoaded())
        {
            fullScreenAd.Show();
        }
    }

    /*REWARDEDAD METHODS*/
    public void RequestRewardBasedVideo()
    {
        // Clears the reward flag for each new load, so an earlier reward does not carry over.
        PlayerPrefs.SetInt("rewardedFromAd", 0);
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        this.rewardBasedVideo.OnAdClosed += onRewardedVideoAdClosed;

        string adUnitID = "YOUR_REWARDED_AD_UNIT_ID";
        AdRequest request = new AdRequest.Builder().Build();

        this.rewardBasedVideo.LoadAd(request, adUnitID);
    }

    public void UserOptToWatchAd()
    {
        //Show the ad

        if (this.rewardBasedVideo.IsLoaded())
        {
            // Removing the handler before adding it keeps this closed handler attached only once.
            this.rewardBasedVideo.OnAdClosed -= onRewardedVideoAdClosed;
            this.rewardBasedVideo.OnAdClosed += onRewardedVideoAdClosed;
            this.rewardBasedVideo.OnAdRewarded += onRewardedVideoAdCompleted;


            this.rewardBasedVideo.Show();
        }
    }

    void OnDestroy()
    {
        // Detaches from the shared ad instance so it stops calling back into this destroyed
        // component.
        RewardBasedVideoAd.Instance.OnAdClosed -= onRewardedVideoAdClosed;
        RewardBasedVideoAd.Instance.OnAdRewarded -= onRewardedVideoAdCompleted;
    }

    public bool rewardVideoIsLoaded()
    {
        // Returns false before RequestRewardBasedVideo has run as well as while the ad is still
        // loading.
        if (rewardBasedVideo == null || !rewardBasedVideo.IsLoaded())
        {
            return false;
        }
        return true;
    }

    public void onRewardedVideoAdClosed(object sender, EventArgs args)
    {
        // Closing without a reward ends the run; the GameManager is found by search because this
        // class holds no reference to it.
        if (PlayerPrefs.GetInt("rewardedFromAd") == 0)
        {
            GameManager gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
            gameManager.EndGame();
        }
    }

    public void onRewardedVideoAdCompleted(object sender, Reward args)
    {
        // onRewardedVideoAdClosed reads this flag; when it is set, closing the ad leaves the
        // continued run going.
        PlayerPrefs.SetInt("rewardedFromAd", 1);
    }
}
