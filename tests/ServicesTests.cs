/*
 * Tests the game's service components inside a simulated engine host: ad settings fetched from a
 * local ads server with a PlayerPrefs copy as fallback, interstitials and banners, sharing and
 * rating links, localized texts, a web view, a three-finger debug console, and small sprite,
 * movement and frame-rate helpers. Each test builds GameObjects through Add with name-value pairs,
 * advances simulated time with Host.Run or Host.Frame, and checks Host's opened URLs and GUI
 * calls, the captured logs or PlayerPrefs. Later steps inside a test often depend on state that
 * earlier steps left, such as the ads copy saved by a server fetch, so step order matters.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Alpha;
using GoogleMobileAds.Api;
using UnityEngine;
using Utils;
using Xunit;

/// <summary>
/// PlayerPrefs keys such as Ads-Removed and StartUp are set inside tests to steer the code under
/// test.
/// </summary>
public class ServicesTests : EngineTest
{
    // One object per ad in the form the ads-configuration server sends: name, type, key, first and second start.
    static string AdsFile()
    {
        // The path is fixed, so every call overwrites the same file, and a test can rewrite it in
        // place before serving it.
        string path = Path.Combine(Path.GetTempPath(), "services-tests-ads.json");
        // Doubled braces are literal braces for string.Format; {0} is the ad name, {1} its key and
        // {2} the second-start flag. ADBootUp gets 0 there and the other two ads get 1, which the
        // CheckBootUpAd checks depend on.
        string ad = "{{\"trail_marker\":\"{0}\",\"adv_type\":\"interstitial\",\"api_key\":\"{1}\",\"show_in_first_time\":\"1\",\"show_in_second_time\":\"{2}\"}}";
        File.WriteAllText(path, "[" + string.Format(ad, "ADBootUp", "boot-key", 0) + "," + string.Format(ad, "ADBannerA", "top-key", 1) + "," + string.Format(ad, "ADIdle10", "idle-key", 1) + "]");
        return path;
    }

    /// <summary>
    /// InitializeAds is a coroutine, so it runs on the CoroutineRunner from Dependencies and the
    /// host is pumped until HasAdsData is set. The assertion fails if that never happens.
    /// </summary>
    static GetAdsData FetchAds()
    {
        var ads = new GetAdsData();
        Dependencies.Get<CoroutineRunner>().StartCoroutine(ads.InitializeAds());
        Assert.True(Host.RunUntil(() => ads.HasAdsData));
        return ads;
    }

    /// <summary>
    /// Each call gives a new Sprite, which Assert.Same needs to tell the swapped sprite from the
    /// first one.
    /// </summary>
    static Sprite NewSprite() { return Sprite.Create(new Texture2D(9, 9), new Rect(0, 0, 9, 9), Vector2.zero); }

    [Fact]
    public void GetAdsDataReadsTheServersAdsAndFallsBackToItsCopy()
    {
        PlayerPrefs.SetInt("adsBundleVersion", 1);
        GetAdsData ads;
        // The server is disposed right after this fetch, so the next fetch finds no server.
        using (new AdsConfigServer.AdsServer(AdsServerPort, AdsFile())) ads = FetchAds();
        Assert.EndsWith("bundleid=com.studio.example.game.A", ads.url);
        Assert.True(ads.CheckIfAdExistByString("ADBannerA"));
        Assert.Equal("idle-key", ads.GetAdCodeByString("ADIdle10"));
        Assert.False(ads.CheckIfAdExistByString("ADBannerB"));
        // A missing name is logged rather than thrown.
        Assert.Contains("[GetAdsData] Ad by the name : \"ADBannerB\" not found or doesn't exist!", logs);
        // At StartUp 1 the first-time flag, which is "1" in every record, allows the boot ad. At
        // StartUp 2 the second-time flag decides: 0 for ADBootUp, 1 for ADIdle10.
        PlayerPrefs.SetInt("StartUp", 1);
        Assert.True(ads.CheckBootUpAd("ADBootUp"));
        PlayerPrefs.SetInt("StartUp", 2);
        Assert.False(ads.CheckBootUpAd("ADBootUp"));
        Assert.True(ads.CheckBootUpAd("ADIdle10"));

        // No server: the copy kept in PlayerPrefs is read.
        var offline = FetchAds();
        // The key can only come from the copy that the earlier fetch saved.
        Assert.Equal("boot-key", offline.GetAdCodeByString("ADBootUp"));

        // A record short of its five fields is passed over.
        string path = AdsFile();
        // The file holds one "[", so Replace puts an ADOld record with just a name in front. The
        // next assertion shows the full records after it still load.
        File.WriteAllText(path, File.ReadAllText(path).Replace("[", "[{\"trail_marker\":\"ADOld\"},"));
        using (new AdsConfigServer.AdsServer(AdsServerPort, path)) ads = FetchAds();
        Assert.Equal("top-key", ads.GetAdCodeByString("ADBannerA"));

        // Once Ads-Removed is 1, lookups report no ad and an empty key, even for data already
        // loaded.
        PlayerPrefs.SetInt("Ads-Removed", 1);
        Assert.False(offline.CheckIfAdExistByString("ADBootUp"));
        Assert.Equal(string.Empty, offline.GetAdCodeByString("ADBootUp"));
    }

    [Fact]
    public void AdMobScriptShowsALoadedInterstitialAndRunsItsClosedCallback()
    {
        var admob = new AdMobScript();
        int closed = 0;
        admob.onInterstitialClosed += () => closed++;
        // The id is 1-based: slot 33 is stored at index 32, and 40 at index 39.
        admob.InterstitialCreator(33, "boot-key");
        Assert.True(admob.getInterstitialList[32].IsLoaded());
        // In the host the shown ad closes at once. The callback runs once, the slot is cleared and
        // the time scale ends at 1.
        admob.ShowInterstitial(33);
        Assert.Equal(1, closed);
        Assert.Null(admob.getInterstitialList[32]);
        Assert.Equal(1f, Time.timeScale);

        // An empty bottom key gives only a top banner. The private views are read by field name.
        admob.BannerLoop("top-key", string.Empty);
        var top = Host.Get<BannerView>(admob, "bannerViewTop");
        Assert.True(top.IsShown);
        Assert.Null(Host.Get<BannerView>(admob, "bannerViewBottom"));
        // Passing both keys destroys the earlier top view and shows a new bottom view.
        admob.BannerLoop("top-key", "bottom-key");
        Assert.True(top.IsDestroyed);
        Assert.True(Host.Get<BannerView>(admob, "bannerViewBottom").IsShown);

        admob.InterstitialCreator(40, "idle-key");
        // With ads removed, ShowInterstitial does nothing: the callback count stays 1 and the ad
        // stays loaded.
        PlayerPrefs.SetInt("Ads-Removed", 1);
        admob.ShowInterstitial(40);
        Assert.Equal(1, closed);
        Assert.True(admob.getInterstitialList[39].IsLoaded());
    }

    [Fact]
    public void RefreshAdsDataLoadsTheAdsShowsTheIdleAdWhenUntouchedAndBannersAfterThirtySeconds()
    {
        // The entry node's name is the main-menu state, and the state machine is passed to
        // RefreshAdsData.
        var node = Host.Asset<Node>(("entryPoint", true), ("nodeName", "State: Main Menu"));
        node.name = "State: Main Menu";
        var machine = Add<StateMachine>(new GameObject("State Machine"), ("stateCanvas", Host.Asset<StateCanvas>(("nodes", new List<Node> { node }))));
        var admob = Dependencies.Get<AdMobScript>();
        using (new AdsConfigServer.AdsServer(AdsServerPort, AdsFile()))
        {
            // The finger goes down before the component exists, so the screen counts as touched
            // from the start.
            Host.Touch(ScreenAt(0, 0), TouchPhase.Began);
            Add<RefreshAdsData>(new GameObject("Ads"), ("refreshRate", 100f), ("idleInterstitialCooldown", 60f), ("stateMachine", machine));
            // Adding the component sets StartUp to 1 straight away.
            Assert.Equal(1, PlayerPrefs.GetInt("StartUp"));
            // The server must still be running until the idle ad in slot 40 (index 39) has been
            // created.
            Assert.True(Host.RunUntil(() => admob.getInterstitialList[39] != null));
        }
        Assert.True(admob.getInterstitialList[32].IsLoaded());

        // A finger on the screen keeps the idle ad back; ten untouched seconds show it.
        Host.Run(11);
        Assert.NotNull(admob.getInterstitialList[39]);
        // After the finger lifts, 8.5 s is not enough. Two more seconds (10.5 untouched) show the
        // ad, and showing it empties the slot.
        Host.Touch(ScreenAt(0, 0), TouchPhase.Ended);
        Host.Run(8.5f);
        Assert.NotNull(admob.getInterstitialList[39]);
        Host.Run(2);
        Assert.Null(admob.getInterstitialList[39]);
        Assert.Contains("[AdMobScript] Closing current interstitial", logs);

        // Counting the load wait, at least 31.5 simulated seconds pass before the top banner is
        // checked as shown.
        Assert.Null(Host.Get<BannerView>(admob, "bannerViewTop"));
        Host.Run(10);
        Assert.True(Host.Get<BannerView>(admob, "bannerViewTop").IsShown);
    }

    [Fact]
    public void SharingButtonsUseTheAppInfoAndTheEnglishTexts()
    {
        var go = new GameObject("Sharing");
        // OpenedUrls is in call order: the plain link, the store page, the feedback mail, then the
        // referral mail.
        Add<GoToURL>(go, ("URL", "http://studio.example/more")).GoToTheURL();
        go.AddComponent<RateMe>().GoToStore();
        go.AddComponent<GoToMail>().GoToTheMail();
        // isReferal switches the mail to the sharing form with no recipient.
        Add<GoToMail>(go, ("isReferal", true)).GoToTheMail();
        go.AddComponent<FacebookSharing>().ShareToFacebook();
        Assert.Equal("http://studio.example/more", Host.OpenedUrls[0]);
        Assert.Equal("market://details?id=com.bravirio.GAME.GAME.VERSION", Host.OpenedUrls[1]);
        // The body is escaped with EscapeDataString, so the expected text uses the platform's own
        // newline escaped the same way.
        string newLine = System.Uri.EscapeDataString(System.Environment.NewLine);
        Assert.StartsWith("mailto:info@studio.example?subject=Feedback%3AGameName&body=Feedback%3A%20" + newLine + "Specs%3A%20", Host.OpenedUrls[2]);
        Assert.Equal("mailto:?subject=GameName&body=Check%20out%20this%20app%21" + newLine + "Link%3A%20http%3A%2F%2Fonelink.to%2FID", Host.OpenedUrls[3]);
        // In the host the share is only logged, followed by its success message.
        Assert.Contains("[FB] Share link http://onelink.to/ID \"GameName\" \"Join the fun!\" image http://studio.example/share.png", logs);
        Assert.Contains("ShareLink success!", logs);

        var rate = new GameObject("Rate").AddComponent<UnityEngine.UI.Text>();
        rate.gameObject.AddComponent<SetRateMeText>();
        // The text is set only after one frame has run.
        Host.Frame();
        Assert.Equal("Rate us!", rate.text);
    }

    [Fact]
    public void TextsFollowTheSystemLanguage()
    {
        // The culture is restored in finally so later tests see the default language.
        var culture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        try
        {
            var view = NewWebView(out _, out var page);
            var twitter = Add<Twitter>(new GameObject("Twitter"), ("webview", view));
            var rate = new GameObject("Rate").AddComponent<UnityEngine.UI.Text>();
            rate.gameObject.AddComponent<SetRateMeText>();
            Host.Frame();
            Assert.Equal("Notez-nous !", rate.text);
            twitter.ShareToTwitter();
            // The share loads the tweet intent into the web view with the French text and lang=fr,
            // and makes the page visible.
            Assert.Equal("http://twitter.com/intent/tweet?text=GameName%20-%20Viens%20t%27amuser%20avec%20nous%20%21%20%3A%20http%3A%2F%2Fonelink.to%2FID&lang=fr", page.Url);
            Assert.True(page.GetVisibility());
        }
        finally { CultureInfo.CurrentUICulture = culture; }
    }

    /// <summary>
    /// The top bar starts inactive. The component gets the page, the start URL and the bar's
    /// transform.
    /// </summary>
    static WebViewComponent NewWebView(out GameObject topBar, out WebViewObject page)
    {
        var go = new GameObject("Web View");
        topBar = new GameObject("Top Bar");
        topBar.SetActive(false);
        page = go.AddComponent<WebViewObject>();
        return Add<WebViewComponent>(go, ("webViewObject", page), ("URL", "http://studio.example/apps"), ("topBar", topBar.transform));
    }

    [Fact]
    public void WebViewOpensOverTheMenuAndEscapeReturnsToIt()
    {
        var view = NewWebView(out var topBar, out var page);
        var keys = new List<string>();
        // The listener records event keys in the order they are raised.
        GlobalEvents.AddListener<WebViewEvent>(e => keys.Add(e.Key));
        var menu = new GameObject("Menu");
        var button = Add<MainMenuWebviewButton>(new GameObject("More Apps"), ("webview", view), ("objectsToDissable", new[] { menu }));
        // One frame lets the button load the URL, set a top margin of 38 and disable the listed
        // menu objects.
        Host.Frame();
        Assert.Equal("http://studio.example/apps", page.Url);
        Assert.Equal((0, 38, 0, 0), page.Margins);
        Assert.False(menu.activeSelf);

        view.ShowPage();
        Assert.True(topBar.activeSelf && page.GetVisibility());
        // Escape hides the bar and the page and enables the menu again. The events run Open, then
        // Closed.
        Host.PressKey(KeyCode.Escape);
        Assert.False(topBar.activeSelf || page.GetVisibility());
        Assert.True(menu.activeSelf);
        Assert.Equal(new[] { "Open", "Closed" }, keys);
    }

    static DebugMenu NewDebugMenu()
    {
        // The root stays inactive while the console child and DebugMenu are added, then is
        // activated, so the menu starts with the console already under it.
        var root = new GameObject("Debug Menu");
        root.SetActive(false);
        new GameObject("Console").AddComponent<ConsoleDebugMenu>().transform.SetParent(root.transform);
        var menu = root.AddComponent<DebugMenu>();
        root.SetActive(true);
        return menu;
    }

    static void HoldThreeFingers(float seconds)
    {
        // Fingers 0–2 touch down at x 100, 200 and 300, then time runs with all three held.
        for (int finger = 0; finger < 3; finger++) Host.Touch(new Vector2(100 + 100 * finger, 100), TouchPhase.Began, finger);
        Host.Run(seconds);
    }

    [Fact]
    public void ThreeFingersForThreeSecondsOpenTheDebugMenuWithTheConsole()
    {
        var menu = NewDebugMenu();
        // At 2.9 s the menu is still closed. At 3.1 s it is open.
        HoldThreeFingers(2.9f);
        Assert.False(menu.IsOpen);
        Host.Run(0.2f);
        Assert.True(menu.IsOpen);
        Debug.Log("hello console");
        Host.Frame();
        // The first four GUI calls are the box, the console tab, the close button and Pause.
        Assert.Equal(new[] { "Box ", "Button ConsoleDebugMenu", "Button X", "Button Pause" }, Host.Gui.Take(4));
        Assert.Contains("Label [Log] hello console", Host.Gui);

        // This click hits Pause. Two frames pass before the time scale reads 0 and the label
        // becomes Unpause.
        Host.Click(new Vector2(880, 60));
        Host.Frame();
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Button Unpause", Host.Gui);
        // This click hits the close button X.
        Host.Click(new Vector2(950, 60));
        Host.Frame();
        Assert.False(menu.IsOpen);
        Host.Frame();
        Assert.Empty(Host.Gui);
    }

    [Fact]
    public void LiftingAFingerRestartsTheWaitAndTheConsoleKeepsTheNewestLinesThatFit()
    {
        var menu = NewDebugMenu();
        HoldThreeFingers(2);
        // Finger 2 lifts after 2 s, and two frames let that register. Another 2 s hold would total
        // 4 s without the reset, yet the menu stays closed until 3.1 s of the new hold.
        Host.Touch(new Vector2(300, 100), TouchPhase.Ended, 2);
        Host.Frame();
        Host.Frame();
        HoldThreeFingers(2);
        Assert.False(menu.IsOpen);
        Host.Run(1.1f);
        Assert.True(menu.IsOpen);

        for (int i = 0; i < 40; i++) Debug.Log("line " + i);
        Host.Frame();
        var lines = Host.Gui.Where(g => g.StartsWith("Label")).ToList();
        Assert.Equal(28, lines.Count); // (768 - 70 - 80) / 22 rows fit
        Assert.Equal("Label [Log] line 39", lines.Last());
    }

    [Fact]
    public void SpriteHelpersChangeLayersShadowsSpritesAndAlpha()
    {
        var sprite = Box("Sprite", 0, 0).AddComponent<SpriteRenderer>();
        sprite.sprite = NewSprite();
        sprite.sortingOrder = 3;
        var mesh = new GameObject("Skeleton").AddComponent<MeshRenderer>();
        var particles = new GameObject("Particles").AddComponent<ParticleSystem>();
        var particleRenderer = particles.gameObject.AddComponent<MeshRenderer>();
        var layer = Add<ChangeSpriteLayer>(new GameObject("Layer"), ("spriteRenderer", new[] { sprite }), ("skeletonAnimations", new[] { mesh }), ("particleRenderers", new[] { particles }));
        // ChangeSpriteLayer adds 10 to the sprite's order (3 to 13) and sets the mesh and particle
        // renderers to 10. Disabling it restores 3 and 0.
        Assert.Equal((13, 10, 10), (sprite.sortingOrder, mesh.sortingOrder, particleRenderer.sortingOrder));
        layer.enabled = false;
        Assert.Equal((3, 0, 0), (sprite.sortingOrder, mesh.sortingOrder, particleRenderer.sortingOrder));

        // DropShadow adds a child named DropShadow-Sprite that copies the sprite, one order below
        // it (2), black at 0.65 alpha, offset to (0.04, -0.03).
        sprite.gameObject.AddComponent<DropShadow>();
        var shadow = sprite.transform.Find("DropShadow-Sprite").GetComponent<SpriteRenderer>();
        Assert.Equal((sprite.sprite, 2, new Color(0, 0, 0, 0.65f)), (shadow.sprite, shadow.sortingOrder, shadow.color));
        Assert.Equal(new Vector3(0.04f, -0.03f, 0), shadow.transform.localPosition);

        var changed = NewSprite();
        var element = Add<ChangeSpriteOnTouchElement>(sprite.gameObject, ("collisionArea", sprite.GetComponent<Collider2D>()), ("spriteRenderer", sprite), ("spriteToChangeTo", changed));
        int raised = 0;
        element.onSpriteChanged += e => raised++;
        // At x 3 the sponge does not reach the element's collider. Moved to x 0.5 it overlaps, the
        // sprite is swapped and the event is raised at least once.
        var sponge = Box("Sponge", 3, 0);
        Add<ChangeSpriteOnTouch>(new GameObject("Wipe"), ("elements", new[] { element }), ("collidersToListenTo", new[] { sponge.GetComponent<Collider2D>() }));
        Host.Frame();
        Assert.Equal(0, raised);
        sponge.transform.position = new Vector3(0.5f, 0, 0);
        Host.Frame();
        Assert.Same(changed, sprite.sprite);
        Assert.True(raised > 0);

        // The fade takes about one second: near half alpha at 0.5 s, near zero at 1.1 s, and
        // fromAlpha brings it back to full in 1.1 s.
        var fade = Add<AlphaFade>(new GameObject("Fade"), ("transformRenderer", mesh));
        fade.ToAlpha();
        Host.Run(0.5f);
        Assert.InRange(mesh.material.color.a, 0.4f, 0.6f);
        Host.Run(0.6f);
        Assert.InRange(mesh.material.color.a, 0, 0.05f);
        fade.fromAlpha();
        Host.Run(1.1f);
        Assert.InRange(mesh.material.color.a, 0.95f, 1);
    }

    [Fact]
    public void MovingHelpersRotateSinkAndPlaceTheBear()
    {
        var wheel = Box("Wheel", 0, 0);
        var rotate = Add<RotateOnAxis>(wheel, ("rotationAxis", new Vector3(0, 0, 2)));
        var balloon = new GameObject("Balloon");
        Add<GoingDown>(balloon, ("movement", new Vector2(0, -0.1f)), ("time", 1f), ("disableGameobject", true));
        var cloud = new GameObject("Cloud");
        var drift = Add<GoingDown>(cloud, ("movement", new Vector2(0.1f, 0)));
        var bear = new GameObject("Bear");
        bear.transform.position = new Vector3(1, 2, 0);
        bear.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        Add<MrBearPosition>(bear, ("cam", camera));
        // After 0.5 s the wheel is at 50 degrees on z, the balloon at y -2.5, and the bear is
        // placed against the camera.
        Host.Run(0.5f);
        Assert.Equal(50f, wheel.transform.eulerAngles.z, 1);
        Assert.Equal(-2.5f, balloon.transform.position.y, 1);
        Assert.True(Vector3.Distance(new Vector3(-6.1667f, -0.165f, 0), bear.transform.localPosition) < 0.001f);

        // With rotation stopped the angle stays at 50 and the wheel's collider ends up disabled.
        rotate.shouldRotate = false;
        Host.Run(1);
        Assert.Equal(50f, wheel.transform.eulerAngles.z, 1);
        Assert.False(wheel.GetComponent<Collider2D>().enabled);
        // With its one-second time and disableGameobject set, the balloon is deactivated. The
        // cloud has no time set, so it keeps drifting to x 7.5 after 1.5 s.
        Assert.False(balloon.activeSelf);
        Assert.True(drift.enabled);
        Assert.Equal(7.5f, cloud.transform.position.x, 1);
    }

    [Fact]
    public void FrameRateAndAssetUnloaderSettings()
    {
        Add<SetTargetFPS>(new GameObject("Fps"), ("targetFrameRate", 60));
        Assert.Equal(60, Application.targetFrameRate);
        // A requested rate of 20 ends as a target of 30.
        Add<FrameRateSpecifier>(new GameObject("Rate"), ("frameRate", 20));
        Assert.Equal(30, Application.targetFrameRate);

        // With a one-second interval, 2.1 s gives two Done logs. Disabling the component stops
        // further runs and logs Stopped last.
        var unloader = Add<BackgroundAssetUnloader>(new GameObject("Unloader"), ("interval", 1f));
        Host.Run(2.1f);
        Assert.Equal(2, logs.Count(l => l == "[BackgroundAssetUnloader] Done"));
        unloader.enabled = false;
        Host.Run(2);
        Assert.Equal(2, logs.Count(l => l == "[BackgroundAssetUnloader] Done"));
        Assert.Equal(new[] { "[BackgroundAssetUnloader] Started", "[BackgroundAssetUnloader] Unloading unused assets..." }, logs.Take(2));
        Assert.Equal("[BackgroundAssetUnloader] Stopped", logs.Last());
    }
}
