// Stand-in for the Google Mobile Ads Unity plug-in, an ad service that can't be reached here. No
// network: LoadAd makes an ad ready and Show uses it up. Each Show and Hide prints what would be on screen.
using System;

namespace GoogleMobileAds.Api;

public static class MobileAds
{
    public static void Initialize(string appId) { }
}

public class AdRequest
{
    public class Builder
    {
        public AdRequest Build() => new AdRequest();
    }
}

public class AdSize { public static readonly AdSize Banner = new AdSize(); }
public enum AdPosition { Bottom }
public class Reward : EventArgs { }

public class BannerView
{
    public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
    public void LoadAd(AdRequest request) { }
    public void Show() => Console.WriteLine("[ad] banner shown at the bottom");
    public void Hide() => Console.WriteLine("[ad] banner hidden");
}

public class InterstitialAd
{
    bool loaded;

    public InterstitialAd(string adUnitId) { }
    public void LoadAd(AdRequest request) => loaded = true;
    public bool IsLoaded() => loaded;
    public void Destroy() => loaded = false;

    public void Show()
    {
        loaded = false;
        Console.WriteLine("[ad] interstitial shown");
    }
}

public class RewardBasedVideoAd
{
    public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
    public event EventHandler<EventArgs> OnAdClosed;
    public event EventHandler<Reward> OnAdRewarded;
    bool loaded;
    public bool onScreen;

    public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
    public bool IsLoaded() => loaded;

    public void Show()
    {
        loaded = false;
        onScreen = true;
        Console.WriteLine("[ad] rewarded video shown");
    }

    // Stand-in only: the viewer closes the video, rewarded when it was watched to the end.
    public void Close(bool watchedToEnd)
    {
        onScreen = false;
        Console.WriteLine("[ad] rewarded video closed");
        if (watchedToEnd)
            OnAdRewarded?.Invoke(this, new Reward());
        OnAdClosed?.Invoke(this, EventArgs.Empty);
    }

    internal static void Reset() => Instance = new RewardBasedVideoAd();
}
