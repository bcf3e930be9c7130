/*
 * Keeps the ad configuration and the ads themselves current while the scene runs. Awake records
 * whether this is the first launch and starts RefreshData, and LateUpdate reruns it every
 * refreshRate seconds. Each run waits for GetAdsData to parse, preloads the boot-up interstitial
 * and up to three idle interstitials in AdMobScript slots 33 and 40 to 42, then rebuilds the
 * banners. Between runs, CheckIdleInterstitials shows an idle interstitial once the screen has
 * gone untouched for its interval in one of the listed states. When ads are removed, refreshing
 * stops.
 */
using System.Collections;
using UnityEngine;
using Utils;

public class RefreshAdsData : MonoBehaviour
{
    private GetAdsData adsData;
    private AdMobScript admobScript;
    [SerializeField] private float refreshRate;
    [SerializeField] private float idleInterstitialCooldown;
    string topBannerUnitID;
    string bottomBannerUnitID;
    float theTimeToRefresh;
    bool mayRefresh = false;
    /// <summary>
    /// Indexes 0, 1 and 2 stand for ADIdle10, ADIdle20 and ADIdle30, which use interstitial slots
    /// 40, 41 and 42.
    /// </summary>
    private bool[] allowedIdleInterstitials = new bool[3];
    /// <summary>
    /// The Time.time at which each idle interstitial next becomes due.
    /// </summary>
    private float[] idleInterstitialTimes = new float[3];
    [SerializeField] private StateMachine stateMachine;
    bool disabled = false;
    /// <summary>
    /// True until the first refresh has waited out its 30-second banner delay.
    /// </summary>
    bool firstTime;


    private void Awake()
    {
        firstTime = true;
        adsData = Dependencies.Get<GetAdsData>();
        admobScript = Dependencies.Get<AdMobScript>();

        theTimeToRefresh = Time.time + refreshRate;


        StartCoroutine(RefreshData());
        mayRefresh = true;
        disabled = false;

        // StartUp becomes 1 on the first launch ever and 2 on every later one;
        // GetAdsData.CheckBootUpAd reads it.
        if(PlayerPrefs.HasKey("StartUp"))
        {
            PlayerPrefs.SetInt("StartUp", 2);
        }
        else
        {
            PlayerPrefs.SetInt("StartUp", 1);
        }

        
    }


    private void LateUpdate ()
    {
        if(PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            CheckIdleInterstitials();

            if (mayRefresh && Time.time > theTimeToRefresh)
            {
                StartCoroutine(RefreshData());
                theTimeToRefresh = Time.time + refreshRate;
            }
        }
        else if(!disabled)
        {
            // Runs once more so that GetAdsData empties its list. The disabled flag keeps this
            // from repeating on every frame.
            StartCoroutine(adsData.InitializeAds());
            mayRefresh = false;
            disabled = true;
        }
    }

    private IEnumerator RefreshData()
    {

        StartCoroutine(adsData.InitializeAds());

        // Polls once per frame until the new configuration is parsed. If no configuration is ever
        // parsed, the rest of this run never happens.
        while (!adsData.HasAdsData)
        {
            yield return new WaitForEndOfFrame();
        }


        if (adsData.CheckIfAdExistByString("ADBootUp") && adsData.CheckBootUpAd("ADBootUp") == true)
        {
            Debug.Log("[RefreshAdsData] Bootup ad exists and is true on this start");
            // Slot 33 (index 32) holds the boot-up interstitial. Creation is skipped if that slot
            // already holds an ad.
            admobScript.InterstitialCreator(33, adsData.GetAdCodeByString("ADBootUp"));
            Debug.Log("[RefreshAdsData] Creating interstitial to show after the splash screen");
        }

        topBannerUnitID = adsData.GetAdCodeByString("ADBannerA");
        bottomBannerUnitID  = adsData.GetAdCodeByString("ADBannerB");

        for (int i = 1; i < 4; i++)
        {
            // For i = 1 to 3 this builds ADIdle10, ADIdle20 and ADIdle30, which go into slots 40
            // to 42.
            string interstitialName = "ADIdle" + i + "0";
            if (adsData.CheckIfAdExistByString(interstitialName))
            {
                admobScript.InterstitialCreator((39 + i), adsData.GetAdCodeByString(interstitialName));
                // The first due time is set only when an idle ad becomes allowed, so later
                // refreshes do not push back a timer that is already running. Example: ad 2 first
                // comes due 20 seconds later.
                if(!allowedIdleInterstitials[i - 1])
                {
                    SetInterstitialTimer((i - 1), i);
                    allowedIdleInterstitials[i - 1] = true;
                }
            }
            else
            {
                allowedIdleInterstitials[i - 1] = false;
            }
        }

        // Only the first run delays the banners, by 30 seconds.
        if (firstTime == true)
        {
            yield return new WaitForSeconds(30);
            firstTime = false;
        }
        // This is skipped when neither banner has a key, which leaves any existing banners in
        // place.
        if (topBannerUnitID != string.Empty || bottomBannerUnitID != string.Empty)
        {
            admobScript.BannerLoop(topBannerUnitID, bottomBannerUnitID);
        }

        }

    private void CheckIdleInterstitials()
    {
        // Any touch resets all idle timers, so an idle ad needs an unbroken stretch with no
        // touches.
        if (Input.touchCount == 0)
        {
            // State names are matched as exact strings, so renaming a state node stops idle ads in
            // that state.
            if (stateMachine.CurrentNode.name == "State: Main Menu" || stateMachine.CurrentNode.name == "State: Game One" || stateMachine.CurrentNode.name == "State: GameTwo" )
            {
                if (allowedIdleInterstitials[0] && Time.time > idleInterstitialTimes[0])
                {
                    // The timer advances even when ShowInterstitial finds the slot empty or not
                    // yet loaded. Example: with a cooldown of 60 at Time.time 45.7, the next due
                    // time is 105.
                    admobScript.ShowInterstitial(40);
                    idleInterstitialTimes[0] = Mathf.Floor(Time.time + idleInterstitialCooldown);
                }
                if (allowedIdleInterstitials[1] && Time.time > idleInterstitialTimes[1])
                {
                    admobScript.ShowInterstitial(41);
                    idleInterstitialTimes[1] = Mathf.Floor(Time.time + idleInterstitialCooldown);
                }
                if (allowedIdleInterstitials[2] && Time.time > idleInterstitialTimes[2])
                {
                    admobScript.ShowInterstitial(42);
                    idleInterstitialTimes[2] = Mathf.Floor(Time.time + idleInterstitialCooldown);
                }
            }

        }
        else
        {
            ResetInterstitialTimers();
        }
    }

    /// <summary>
    /// Example: index 1 with tensOfSeconds 2 at Time.time 12.4 gives Floor(32.4) = 32.
    /// </summary>
    private void SetInterstitialTimer(int index, int tensOfSeconds)
    {
        idleInterstitialTimes[index] = Mathf.Floor(Time.time + (tensOfSeconds * 10));
    }

    /// <summary>
    /// Restores the staggered offsets of 10, 20 and 30 seconds from now.
    /// </summary>
    private void ResetInterstitialTimers()
    {
        idleInterstitialTimes[0] = Mathf.Floor(Time.time + 10);
        idleInterstitialTimes[1] = Mathf.Floor(Time.time + 20);
        idleInterstitialTimes[2] = Mathf.Floor(Time.time + 30);
    }
}
