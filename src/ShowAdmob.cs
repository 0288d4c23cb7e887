/*
 * Sets up ironSource and Facebook, keeps a bottom banner and an interstitial loaded, and shows
 * rewarded videos and rate-limited interstitials. Awake keeps a single persistent instance and
 * initializes the SDKs. Start then subscribes to banner and rewarded-video events and requests the
 * first ads. ShowAd stores a callback that the rewarded event later invokes. ShowInterstitial uses
 * the timestamp field to keep a minimum gap between shows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class ShowAdmob : MonoBehaviour {
    static ShowAdmob mInstance=null;
	/// <summary>
	/// Holds the Time.time of the last interstitial attempt. It starts at Awake's time, so the
	/// first gap is also measured from startup.
	/// </summary>
	float timecallshowinter;
    UnityEvent onSuccessEvent;

    /// <summary>
    /// Sets the timestamp directly; a value of 0 or less makes the next ShowInterstitial skip the
    /// gap check.
    /// </summary>
    public void settimeshowad(float time)
    {
        timecallshowinter = time;
    }
    public static ShowAdmob Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<ShowAdmob>();
            }

            return mInstance;
        }
    }
    void Awake () {
        // A duplicate is destroyed before any SDK call, so initialization runs once.
        if (mInstance)
        {
            Destroy(gameObject);
            return;
        }

        mInstance = this;

        IronSource.Agent.reportAppStarted ();
        // With client-side callbacks, the reward event is raised inside the app, and
        // RewardedVideoAdRewardedEvent depends on that event.
        IronSourceConfig.Instance.setClientSideCallbacks (true);

        string advertisingId = IronSource.Agent.getAdvertiserId();
        print ("unity-script: IronSource.Agent.getAdvertiserId : " + advertisingId);

        print ("unity-script: IronSource.Agent.validateIntegration");
        IronSource.Agent.validateIntegration ();
        
        print("unity-script: unity version" + IronSource.unityVersion());

        // SDK init
        print("unity-script: IronSource.Agent.init");
        IronSource.Agent.setUserId("uniqueUserId");
        // Initializes all four ad units. This happens in Awake, so it runs before the banner and
        // interstitial loads requested from Start.
        IronSource.Agent.init("YOUR_IRONSOURCE_APP_KEY", IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.OFFERWALL, IronSourceAdUnits.BANNER);
        DontDestroyOnLoad(gameObject);
		timecallshowinter=Time.time;
        // Init Facebook
		if(!Facebook.Unity.FB.IsInitialized){
			Facebook.Unity.FB.Init(OnInitComplete,OnHideUnity);
        } else {
            Facebook.Unity.FB.ActivateApp();
        }
    }

    private void OnInitComplete()
    {
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("OnHideUnity");
    }

    public void SetAdmobGoogle () {
        //Add Rewarded Video Events
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        //Add Banner Events
        IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
        IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
        IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
        IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
        IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
        IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;
        // These are the initial loads; the banner result comes back through BannerAdLoadedEvent or
        // BannerAdLoadFailedEvent.
        RequestBanner ();
        RequestInterstitial ();// 请求插屏
    }

    void Start () {
        SetAdmobGoogle ();
    }

    void OnApplicationPause(bool isPaused)
    {
        // Forwards pause and resume to ironSource.
        IronSource.Agent.onApplicationPause(isPaused);    
    }

    void Update () {
    }

    /************* Banner Delegates *************/
    //Invoked once the banner has loaded
    void BannerAdLoadedEvent() {
        // showBanner only logs, so this handler adds no display call of its own.
        showBanner ();
    }
    //Invoked when the banner loading process has failed.
    void BannerAdLoadFailedEvent(IronSourceError error) {
        // A failed load hides the banner, and nothing here retries the load.
        hideBanner ();
    }
    // Invoked when end user clicks on the banner ad
    void BannerAdClickedEvent() {
    }
    //Notifies the presentation of a full screen content following user click
    void BannerAdScreenPresentedEvent() {
    }
    //Notifies the presented screen has been dismissed
    void BannerAdScreenDismissedEvent() {
    }
    //Invoked when the user leaves the app
    void BannerAdLeftApplicationEvent() {
    }

    /************* RewardedVideo Delegates *************/
    void RewardedVideoAdOpenedEvent() {
    }
    void RewardedVideoAdClosedEvent() {
    }
    // The video availability has changed
    void RewardedVideoAvailabilityChangedEvent(bool available) {
    }
    void RewardedVideoAdStartedEvent() {
    }
    void RewardedVideoAdEndedEvent() {
    }
    // The user completed to watch the video, and should be rewarded.
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement) {
        // Invokes the callback from the most recent ShowAd; each ShowAd call replaces the previous
        // one.
        onSuccessEvent.Invoke();
    }
    // The rewarded video ad was failed to show.
    void RewardedVideoAdShowFailedEvent(IronSourceError error){
    }
    private void RequestBanner() {
		IronSource.Agent.loadBanner(IronSourceBannerSize.SMART_BANNER, IronSourceBannerPosition.BOTTOM);
    }


    // Call this function to request interstitial ad
    public void RequestInterstitial() {
        IronSource.Agent.loadInterstitial();
    }
	public void hideBanner(){
		IronSource.Agent.hideBanner ();
	}
	public void showBanner(){
        Debug.Log("qq  showAdmob banner");
      
	}
    public void ShowAd(UnityEvent onSuccessEvent)
    {
        this.onSuccessEvent = onSuccessEvent;
        // The reward is not returned here; it arrives later through RewardedVideoAdRewardedEvent.
        IronSource.Agent.showRewardedVideo();
    }
    public void ShowInterstitial()
    {
        Debug.Log("qq  showAdmob 插屏");
        // For example, with timerad at 30 and the last attempt at 100, a call at 120 gives 20 < 30
        // and returns, while a call at 135 continues.
        if (timecallshowinter > 0 && Time.time - timecallshowinter < GlobalVariable.timerad) {
            return;
        }
        // The stamp is updated before the readiness check, so an attempt with no ad ready still
        // starts a new gap.
        timecallshowinter =Time.time;
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
        // Loads the next interstitial after every attempt, shown or not, so a later call can find
        // one ready.
        IronSource.Agent.loadInterstitial();
    }
}
