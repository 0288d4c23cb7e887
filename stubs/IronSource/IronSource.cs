// Stand-in for the ironSource ads SDK (global namespace, as the SDK's classes are). Plain: banners
// "load" at once, loadInterstitial makes one interstitial ready and showInterstitial uses it up,
// and showRewardedVideo reports the video as watched. Each call logs one short line.
using System;

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string INTERSTITIAL = "interstitial";
    public const string OFFERWALL = "offerwall";
    public const string BANNER = "banner";
}

public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize SMART_BANNER = new IronSourceBannerSize("SMART");

    public IronSourceBannerSize(string description)
    {
        Description = description;
    }

    public string Description { get; private set; }
}

public enum IronSourceBannerPosition
{
    TOP,
    BOTTOM
}

public class IronSourceError
{
    public IronSourceError(int code, string description)
    {
        Code = code;
        Description = description;
    }

    public int Code { get; private set; }
    public string Description { get; private set; }

    public override string ToString()
    {
        return Code + " : " + Description;
    }
}

public class IronSourcePlacement
{
    public string PlacementName = "DefaultRewardedVideo";
    public string RewardName = "Virtual Item";
    public int RewardAmount = 1;
}

public static class IronSourceEvents
{
    public static Action onRewardedVideoAdOpenedEvent;
    public static Action onRewardedVideoAdClosedEvent;
    public static Action onRewardedVideoAdStartedEvent;
    public static Action onRewardedVideoAdEndedEvent;
    public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    public static Action onBannerAdLoadedEvent;
    public static Action onBannerAdClickedEvent;
    public static Action onBannerAdScreenPresentedEvent;
    public static Action onBannerAdScreenDismissedEvent;
    public static Action onBannerAdLeftApplicationEvent;
    public static Action<IronSourceError> onBannerAdLoadFailedEvent;
}

public class IronSourceConfig
{
    private static readonly IronSourceConfig instance = new IronSourceConfig();

    public static IronSourceConfig Instance
    {
        get { return instance; }
    }

    public void setClientSideCallbacks(bool status)
    {
        UnityEngine.Debug.Log("ironSource: setClientSideCallbacks " + status);
    }
}

public class IronSource
{
    private static readonly IronSourceAgent agent = new IronSourceAgent();

    public static IronSourceAgent Agent
    {
        get { return agent; }
    }

    public static string unityVersion()
    {
        // Returns a fixed string here, where the SDK returns its plugin version.
        return "stand-in";
    }
}

public class IronSourceAgent
{
    private bool interstitialReady;

    public void reportAppStarted()
    {
        UnityEngine.Debug.Log("ironSource: reportAppStarted");
    }

    public string getAdvertiserId()
    {
        UnityEngine.Debug.Log("ironSource: getAdvertiserId");
        return "";
    }

    public void validateIntegration()
    {
        UnityEngine.Debug.Log("ironSource: validateIntegration");
    }

    public void setUserId(string userId)
    {
        UnityEngine.Debug.Log("ironSource: setUserId " + userId);
    }

    public void init(string appKey, params string[] adUnits)
    {
        UnityEngine.Debug.Log("ironSource: init " + string.Join(",", adUnits ?? new string[0]));
    }

    public void onApplicationPause(bool isPaused)
    {
        UnityEngine.Debug.Log("ironSource: onApplicationPause " + isPaused);
    }

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
    {
        UnityEngine.Debug.Log("ironSource: loadBanner " + position);
        Action loaded = IronSourceEvents.onBannerAdLoadedEvent;
        if (loaded != null)
        {
            // The SDK loads banners in the background and may raise onBannerAdLoadFailedEvent
            // instead; here success is reported at once, inside the call.
            loaded();
        }
    }

    public void hideBanner()
    {
        UnityEngine.Debug.Log("ironSource: hideBanner");
    }

    public void loadInterstitial()
    {
        UnityEngine.Debug.Log("ironSource: loadInterstitial");
        interstitialReady = true;
    }

    public bool isInterstitialReady()
    {
        return interstitialReady;
    }

    public void showInterstitial()
    {
        if (!interstitialReady)
        {
            UnityEngine.Debug.Log("ironSource: no interstitial is ready, none shown");
            return;
        }
        UnityEngine.Debug.Log("ironSource: showInterstitial");
        interstitialReady = false;
    }

    public void showRewardedVideo()
    {
        UnityEngine.Debug.Log("ironSource: showRewardedVideo");
        Action<IronSourcePlacement> rewarded = IronSourceEvents.onRewardedVideoAdRewardedEvent;
        if (rewarded != null)
        {
            // The SDK plays the video and raises the opened, started, ended and closed events
            // around the reward, or the show-failed event; here only the rewarded event fires, at
            // once, with a default placement.
            rewarded(new IronSourcePlacement());
        }
    }
}
