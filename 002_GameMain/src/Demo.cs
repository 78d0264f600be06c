/*
 * Drives a screen for trying out Google Mobile Ads. Ad unit IDs typed into input fields feed
 * banner, interstitial and rewarded video requests, and every request adds a test device. Banners
 * pile up in BannerViewList until HideBanner destroys them. Loading an interstitial or rewarded
 * video restarts a coroutine that checks every frame whether the ad is ready and toggles tip
 * objects to match. Showing the ad stops that coroutine. Every ad event handler only logs its
 * sender and arguments through Debug.LogError and changes no state.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using admob = GoogleMobileAds.Api;

public class Demo : MonoBehaviour
{
    /// <summary>
    /// Shown by Check while the rewarded video has not loaded yet.
    /// </summary>
    public GameObject m_goWaitTip;
    /// <summary>
    /// Shown by Check once the rewarded video has loaded; hidden again when the video is shown.
    /// </summary>
    public GameObject m_goFinishedTip;
    /// <summary>
    /// Turned on by CheckInterstitial while the interstitial is loaded; ShowInterstitial turns it
    /// off before showing.
    /// </summary>
    public GameObject m_goInterstitialTip;
    /// <summary>
    /// Holds the app ID that Oninitia passes to MobileAds.Initialize.
    /// </summary>
    public InputField m_inputAppID;
    /// <summary>
    /// Holds the ad unit ID read by all four banner Load methods when each is called.
    /// </summary>
    public InputField m_inputBannerView;
    public InputField m_inputInterstitialAd;
    public InputField m_inputReward;

    /// <summary>
    /// Replaced by every LoadInterstitial call and null until the first one, which is why
    /// ShowInterstitial checks for null.
    /// </summary>
    private InterstitialAd interstitial;
    /// <summary>
    /// Set to the SDK's shared RewardBasedVideoAd.Instance by LoadRewardBasedVideo and null before
    /// that. Check assumes it is already set.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Passes whatever app ID is in the input field to the SDK. The log uses LogError, like every
    /// handler in this class.
    /// </summary>
    public void Oninitia( )
    {
        MobileAds.Initialize( m_inputAppID.text );
        Debug.LogError( "Oninitia" );
    }

    /// <summary>
    /// Holds every banner made by the Load methods so that ShowBanner and HideBanner can act on all
    /// of them at once. A second Load call adds another banner and does not replace the first.
    /// </summary>
    private List<BannerView> BannerViewList = new List<BannerView>( );

    /// <summary>
    /// Each banner Load method builds a new banner from the current m_inputBannerView text,
    /// attaches the same five logging handlers, loads it and adds it to the list. The four methods
    /// differ only in AdPosition.
    /// </summary>
    public void LoadBannerViewOnTop( )
    {
        // Create a 320x50 banner at the top of the screen.
        BannerView bannerView = new BannerView( m_inputBannerView.text, AdSize.Banner, AdPosition.Top );

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += OnBannerLoad;
        // Called when an ad is opened.
        bannerView.OnAdOpening += OnBannerOpening;
        // Called when an ad is closed.
        bannerView.OnAdClosed += OnBannerClose;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdLeavingApplication += OnBannerLeavingApplication;

        // A failed load is only logged, and the banner stays in the list even if it never loads.
        bannerView.OnAdFailedToLoad += OnBannerOnAdFailedToLoad;

        // Create an ad request for the test device.
        AdRequest request = new AdRequest.Builder( ).AddTestDevice( "YOUR_TEST_DEVICE_ID" ).Build( );
        // Load the banner with the request.
        bannerView.LoadAd( request );

        BannerViewList.Add( bannerView );
    }

    /// <summary>
    /// Same as LoadBannerViewOnTop but anchored at AdPosition.Bottom.
    /// </summary>
    public void LoadBannerViewOnDown( )
    {
        // Create a 320x50 banner at the bottom of the screen.
        BannerView bannerView = new BannerView( m_inputBannerView.text, AdSize.Banner, AdPosition.Bottom );

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += OnBannerLoad;
        // Called when an ad is opened.
        bannerView.OnAdOpening += OnBannerOpening;
        // Called when an ad is closed.
        bannerView.OnAdClosed += OnBannerClose;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdLeavingApplication += OnBannerLeavingApplication;

        bannerView.OnAdFailedToLoad += OnBannerOnAdFailedToLoad;

        // Create an ad request for the test device.
        AdRequest request = new AdRequest.Builder( ).AddTestDevice( "YOUR_TEST_DEVICE_ID" ).Build( );
        // Load the banner with the request.
        bannerView.LoadAd( request );

        BannerViewList.Add( bannerView );
    }

    /// <summary>
    /// Anchors the banner at AdPosition.TopLeft and otherwise matches LoadBannerViewOnTop.
    /// </summary>
    public void LoadBannerViewOnLeft( )
    {
        BannerView bannerView = new BannerView( m_inputBannerView.text, AdSize.Banner, AdPosition.TopLeft );
        bannerView.OnAdLoaded += OnBannerLoad;
        bannerView.OnAdOpening += OnBannerOpening;
        bannerView.OnAdClosed += OnBannerClose;
        bannerView.OnAdLeavingApplication += OnBannerLeavingApplication;
        bannerView.OnAdFailedToLoad += OnBannerOnAdFailedToLoad;
        // Create an ad request for the test device.
        AdRequest request = new AdRequest.Builder( ).AddTestDevice( "YOUR_TEST_DEVICE_ID" ).Build( );
        // Load the banner with the request.
        bannerView.LoadAd( request );

        BannerViewList.Add( bannerView );
    }

    /// <summary>
    /// Anchors the banner at AdPosition.BottomRight and otherwise matches LoadBannerViewOnTop.
    /// </summary>
    public void LoadBannerViewOnBottomRight( )
    {
        BannerView bannerView = new BannerView( m_inputBannerView.text, AdSize.Banner, AdPosition.BottomRight );
        bannerView.OnAdLoaded += OnBannerLoad;
        bannerView.OnAdOpening += OnBannerOpening;
        bannerView.OnAdClosed += OnBannerClose;
        bannerView.OnAdLeavingApplication += OnBannerLeavingApplication;
        bannerView.OnAdFailedToLoad += OnBannerOnAdFailedToLoad;
        // Create an ad request for the test device.
        AdRequest request = new AdRequest.Builder( ).AddTestDevice( "YOUR_TEST_DEVICE_ID" ).Build( );
        // Load the banner with the request.
        bannerView.LoadAd( request );

        BannerViewList.Add( bannerView );
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void HideBanner( )
    {
        // Hides, destroys, then forgets every listed banner. After this, ShowBanner reaches only
        // banners loaded later.
        if ( BannerViewList != null && BannerViewList.Count > 0 )
        {
            foreach ( BannerView view in BannerViewList )
            {
                view.Hide( );
                view.Destroy( );
            }

            // The list is cleared only after the loop, because changing a List while foreach walks
            // it throws an exception.
            BannerViewList.Clear( );
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void ShowBanner( )
    {
        // Does nothing when no banner is listed, for example right after HideBanner has emptied
        // the list.
        if ( BannerViewList != null && BannerViewList.Count > 0 )
        {
            foreach ( BannerView view in BannerViewList )
            {
                view.Show( );
            }
        }
    }

    //加载插屏广告
    public void LoadInterstitial( )
    {
        // Each call makes a new InterstitialAd and attaches its handlers to that object. The
        // field's reference to the earlier one is overwritten.
        string adUnitId = m_inputInterstitialAd.text;
        interstitial = new InterstitialAd( adUnitId );
        interstitial.OnAdLoaded += OnInterstitialLoad;
        interstitial.OnAdOpening += OnInterstitialOpening;
        interstitial.OnAdClosed += OnInterstitialClose;
        interstitial.OnAdLeavingApplication += OnInterstitialLeavingApplication;
        interstitial.OnAdFailedToLoad += OnInterstitialOnAdFailedToLoad;
        AdRequest request = new AdRequest.Builder( ).AddTestDevice( "YOUR_TEST_DEVICE_ID" ).Build( );
        interstitial.LoadAd( request );

        //检查

        StopCoroutine( "CheckInterstitial" );
        // Stopping and then starting by name keeps a single CheckInterstitial loop running. In
        // Unity a string-started coroutine can only be stopped by its string, so both calls use
        // the name.
        StartCoroutine( "CheckInterstitial" );
    }

    //显示插屏广告
    public void ShowInterstitial( )
    {
        // Just returns until an interstitial exists and reports it has loaded, so pressing show
        // early has no effect.
        if ( interstitial != null && interstitial.IsLoaded( ) )
        {
            // Polling stops first so that CheckInterstitial cannot switch the tip back on after it
            // is hidden here.
            StopCoroutine( "CheckInterstitial" );

            m_goInterstitialTip.SetActive( false );

            interstitial.Show( );

           
        }
    }

    //加载奖励视频
    public void LoadRewardBasedVideo( )
    {
        // The ad unit ID is read when the method is called and passed to LoadAd below.
        string adUnitId = m_inputReward.text;
        // Instance is shared, so every call works on the same object; the handlers are removed
        // before they are added, so each is attached once. The ad unit ID goes to LoadAd instead
        // of a constructor.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded -= OnRewardBasedVideoLoad;
        rewardBasedVideo.OnAdOpening -= OnRewardBasedVideoOpening;
        rewardBasedVideo.OnAdClosed -= OnRewardBasedVideoClose;
        rewardBasedVideo.OnAdLeavingApplication -= OnRewardBasedVideoLeavingApplication;
        rewardBasedVideo.OnAdFailedToLoad -= OnRewardBasedVideoOnAdFailedToLoad;
        rewardBasedVideo.OnAdLoaded += OnRewardBasedVideoLoad;
        rewardBasedVideo.OnAdOpening += OnRewardBasedVideoOpening;
        rewardBasedVideo.OnAdClosed += OnRewardBasedVideoClose;
        rewardBasedVideo.OnAdLeavingApplication += OnRewardBasedVideoLeavingApplication;
        rewardBasedVideo.OnAdFailedToLoad += OnRewardBasedVideoOnAdFailedToLoad;

        AdRequest request = new AdRequest.Builder()
                .AddTestDevice("YOUR_TEST_DEVICE_ID")
                .Build( );
        rewardBasedVideo.LoadAd( request, adUnitId );

        //检查

        StopCoroutine( "Check" );
        // Restarts Check by name so only one loop polls the shared video, as in LoadInterstitial.
        StartCoroutine( "Check" );
    }

    //显示奖励视频
    public void ShowRewardBasedVideo( )
    {
        // Only a loaded video is shown. Afterwards polling stops and both tips are hidden, so
        // neither stays lit over the video.
        if ( rewardBasedVideo != null && rewardBasedVideo.IsLoaded( ) )
        {
            rewardBasedVideo.Show( );


            StopCoroutine( "Check" );

            m_goWaitTip.SetActive( false );
            m_goFinishedTip.SetActive( false );
        }

    }



    /// <summary>
    /// Loops for as long as it runs and has no exit of its own; it ends only when stopped by name.
    /// It reads rewardBasedVideo with no null check, so it relies on LoadRewardBasedVideo having
    /// set the field before starting it.
    /// </summary>
    private IEnumerator Check( )
    {
        while ( true )
        {
            // Loaded shows the finished tip and hides the wait tip; not loaded does the reverse.
            // So exactly one of the two is on after each pass.
            if ( rewardBasedVideo.IsLoaded( ) )
            {
                m_goWaitTip.SetActive( false );
                m_goFinishedTip.SetActive( true );
            }
            else
            {
                m_goWaitTip.SetActive( true );
                m_goFinishedTip.SetActive( false );
            }

            // Yielding 0 waits one frame, so the tips follow the load state frame by frame.
            yield return 0;
        }
    }

    /// <summary>
    /// The same per-frame polling for the interstitial, with one tip that is on only while IsLoaded
    /// is true. It relies on LoadInterstitial having created the interstitial first.
    /// </summary>
    private IEnumerator CheckInterstitial( )
    {
        while ( true )
        {
            if ( interstitial.IsLoaded( ) )
            {
                m_goInterstitialTip.SetActive( true );
            }
            else
            {
                m_goInterstitialTip.SetActive( false );
            }

            yield return 0;
        }
    }


    #region BannerView CallBack
    /// <summary>
    /// The banner handlers are shared by every banner, so sender is the only way to tell which
    /// banner raised the event.
    /// </summary>
    public void OnBannerLoad( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnBannerLoad : {0},{1}", sender, e ) );
    }

    public void OnBannerOpening( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnBannerOpening : {0},{1}", sender, e ) );
    }
    public void OnBannerClose( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnBannerClose : {0},{1}", sender, e ) );
    }
    public void OnBannerLeavingApplication( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnBannerLeavingApplication : {0},{1}", sender, e ) );
    }
    public void OnBannerOnAdFailedToLoad( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnBannerOnAdFailedToLoad : {0},{1}", sender, e ) );
    }
    #endregion



    #region Interstitial CallBack

    /// <summary>
    /// The interstitial handlers only log. Readiness is tracked by CheckInterstitial polling, not
    /// by these events.
    /// </summary>
    public void OnInterstitialLoad( object sender, System.EventArgs e )
    {

        Debug.LogError( string.Format( "OnInterstitialLoad : {0},{1}", sender, e ) );

    }
    public void OnInterstitialOpening( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnInterstitialOpening : {0},{1}", sender, e ) );

    }
    public void OnInterstitialClose( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnInterstitialClose : {0},{1}", sender, e ) );
    }
    public void OnInterstitialLeavingApplication( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnInterstitialLeavingApplication : {0},{1}", sender, e ) );
    }
    public void OnInterstitialOnAdFailedToLoad( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnInterstitialOnAdFailedToLoad : {0},{1}", sender, e ) );
    }

    #endregion

    #region RewardBasedVideo CallBack
    /// <summary>
    /// The rewarded video handlers only log. They are attached to the shared instance once, because
    /// LoadRewardBasedVideo removes them before adding them again.
    /// </summary>
    public void OnRewardBasedVideoLoad( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnRewardBasedVideoLoad : {0},{1}", sender, e ) );
    }
    public void OnRewardBasedVideoOpening( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnRewardBasedVideoOpening : {0},{1}", sender, e ) );
    }
    public void OnRewardBasedVideoClose(object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnRewardBasedVideoClose : {0},{1}", sender, e ) );
    }
    public void OnRewardBasedVideoLeavingApplication( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnRewardBasedVideoLeavingApplication : {0},{1}", sender, e ) );
    }
    /// <summary>
    /// A load failure is only logged, and Check keeps showing the wait tip because IsLoaded stays
    /// false.
    /// </summary>
    public void OnRewardBasedVideoOnAdFailedToLoad( object sender, System.EventArgs e )
    {
        Debug.LogError( string.Format( "OnRewardBasedVideoOnAdFailedToLoad : {0},{1}", sender, e ) );
    }
  
    #endregion

}
