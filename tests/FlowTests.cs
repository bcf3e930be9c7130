/*
 * Builds small state-machine graphs in code and drives them with events, taps, keys and elapsed
 * time to check scene flow and gameboard bookkeeping. Each node names a prefab registered with the
 * host, and each link carries one condition. Machine runs a frame so the entry node's prefab is in
 * the scene before any check. State reads the current node's name. Step's two default frames let a
 * sent event move the machine and the next node start. Results are read from PlayerPrefs keys,
 * Dependencies services and captured log lines.
 */
using System.Linq;
using Alverix;
using Princess;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Utils;
using Xunit;

public class FlowTests : EngineTest
{
    // A node whose prefab (registered under the node's name) is made by build.
    static Node NewNode(string name, bool entry, System.Action<GameObject> build = null)
    {
        if (build != null) Host.Prefab(name, build);
        // A node built without a prefab gets an empty object list. Setting name is what State
        // reads back.
        var node = Host.Asset<Node>(("gameObjects", build == null ? new string[0] : new[] { name }), ("entryPoint", entry), ("nodeName", name));
        node.name = name;
        return node;
    }

    static void Link(Node from, Node to, LinkCondition condition)
    {
        // Each link holds exactly one condition; the link must be added to its source node to be
        // followed.
        from.AddLink(Host.Asset<Link>(("from", from), ("to", to), ("conditions", new[] { condition })));
    }

    static void On(Node from, Node to, string stateEvent)
    {
        // The event is named by its full type name, as the builders below pass it.
        Link(from, to, Host.Asset<EventReceivedCondition>(("event", stateEvent)));
    }

    static StateMachine Machine(params Node[] nodes)
    {
        // The canvas asset lists every node, and Add sets it before Awake. The single frame lets
        // the machine enter the entry node.
        var machine = Add<StateMachine>(new GameObject("State Machine"), ("stateCanvas", Host.Asset<StateCanvas>(("nodes", nodes.ToList()))));
        Host.Frame();
        return machine;
    }

    /// <summary>
    /// Finds the first StateMachine in the scene, so each test builds only one.
    /// </summary>
    static string State => Object.FindObjectOfType<StateMachine>().CurrentNode.name;

    static GameObject Child(GameObject parent, string name, bool active = true, float x = 0)
    {
        // The box is created at its world point before parenting. SetParent keeps that point, so x
        // is a world coordinate whatever the parent's position.
        var go = Box(name, x, 0);
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    // What every gameboard prefab holds: its id, analytics and the status tracker.
    static void Board(GameObject root, int id)
    {
        // Order matters: the analytics component needs the Gameboard, and the tracker needs the
        // analytics.
        var board = Add<Gameboard>(root, ("gameboardId", id));
        var analytics = Add<AnalyticComponent>(root, ("screenName", "Board " + id), ("gameBoard", board));
        Add<GameboardStatusTracker>(root, ("analyticComponent", analytics));
    }

    static void Step(int frames = 2) { for (int i = 0; i < frames; i++) Host.Frame(); }

    [Fact]
    public void StateMachineFollowsACommunicantEventAGlobalEventAndATimedCondition()
    {
        // A's prefab sends ExampleStateEvent when Space is pressed. B's prefab root gets a box
        // collider that the tap at the world origin lands on.
        var a = NewNode("A", true, go => Add<Examples.ExampleStateMachineCommunicator>(go, ("key", KeyCode.Space)));
        var b = NewNode("B", false, go => Add<EventSenderButton>(go, ("area", go.AddComponent<BoxCollider2D>()), ("event", "Alverix.GoToMainMenuEvent")));
        var c = NewNode("C", false);
        On(a, b, "Examples.ExampleStateEvent");
        On(b, c, "Alverix.GoToMainMenuEvent");
        Link(c, a, Host.Asset<TimedCondition>(("delay", 1f)));
        Machine(a, b, c);
        Assert.Equal("A", State);
        Assert.NotNull(Object.FindObjectOfType<Examples.ExampleStateMachineCommunicator>());

        Host.PressKey(KeyCode.Space);
        Assert.Equal("B", State);
        // Leaving A removes its prefab objects, so the communicator is gone.
        Assert.Null(Object.FindObjectOfType<Examples.ExampleStateMachineCommunicator>());

        Host.Tap(ScreenAt(0, 0));
        Step();
        Assert.Equal("C", State);
        Assert.Null(Object.FindObjectOfType<EventSenderButton>());

        // The timed link waits 1 second: 0.8 s keeps C, and a further 0.4 s (1.2 s in all) moves
        // to A.
        Host.Run(0.8f);
        Assert.Equal("C", State);
        Host.Run(0.4f);
        Assert.Equal("A", State);
        // Re-entered, the link's condition starts over: the event seen before does not count.
        Step(3);
        Assert.Equal("A", State);
        Host.PressKey(KeyCode.Space);
        Assert.Equal("B", State);
    }

    [Fact]
    public void PlayIsDoneAfterItsSplashAndTheInitializedLinkCarriesTheHandOff()
    {
        // Reset so the splash really plays its movie. The Play added at the end then finds the
        // flag set by this run.
        SetStatic(typeof(Play), "isPlayed", false);
        var splash = NewNode("Splash", true, root =>
        {
            var movie = Child(root, "Movie");
            Add<Play>(movie, ("path", "intro.mp4"), ("audioMixer", Resources.Load<AudioMixer>("AudioMixer")));
            Add<Initializer>(root, ("initializerObjects", new[] { movie }));
        });
        var menu = NewNode("Menu", false);
        On(splash, menu, "Utils.InitializedEvent");
        Machine(splash, menu);

        // After 1.0 s the splash is still current and the movie has been logged. By 1.5 s the
        // Initializer's InitializedEvent has carried the machine to Menu.
        Host.Run(1.0f);
        Assert.Equal("Splash", State);
        Assert.Contains("[Handheld] movie intro.mp4", logs);
        Host.Run(0.5f);
        Assert.Equal("Menu", State);
        // The music group of the mixer reads 0 once the splash is over.
        Resources.Load<AudioMixer>("AudioMixer").GetFloat("MusicGroup", out float music);
        Assert.Equal(0, music);

        // Once played, a later splash skips the movie and is done at its first frame.
        var again = new GameObject("Again");
        // Added with no fields. It reports Done only after its first frame, not on creation.
        var play = Add<Play>(again);
        Assert.False(play.Done);
        Host.Frame();
        Assert.True(play.Done);
    }

    [Fact]
    public void FinishingABoardPopsItsBalloonsRecordsItAndSavesTheCountsOnQuit()
    {
        // Reset to -1 so the check after Machine shows that entering the board set it to 3.
        SetStatic(typeof(GameboardStatus), "currentGameboard", -1);
        var pop = Host.Asset<AudioAsset>(("audioClip", AudioClip.Create("pop", 4410, 1, 44100, false)));
        var balloon = Host.Prefab("Balloon", go =>
        {
            var area = go.AddComponent<BoxCollider2D>();
            area.size = new Vector2(1, 1.5f);
            var look = go.AddComponent<SpriteRenderer>();
            look.sprite = Sprite.Create(new Texture2D(100, 150), new Rect(0, 0, 100, 150), new Vector2(0.5f, 0.5f));
            // The rise script moves the balloon by (0, 0.15). The burst script, with a 0.2 s time
            // and disableGameobject, starts disabled. BalloonController gets both in
            // scriptsToChange.
            var rise = Add<GoingDown>(go, ("movement", new Vector2(0, 0.15f)));
            var burst = Add<GoingDown>(go, ("time", 0.2f), ("disableGameobject", true));
            burst.enabled = false;
            Add<BalloonController>(go, ("tapArea", area), ("convertToWorldPoint", true), ("balloonRenderer", look),
                ("popSounds", new[] { pop }), ("scriptsToChange", new MonoBehaviour[] { rise, burst }));
        });
        var board = NewNode("Board 3", true, root =>
        {
            Board(root, 3);
            Add<GameboardCompletion>(root, ("eventOnCompletion", "Alverix.GoToMainMenuEvent"));
            var functions = Add<GeneralGameboardFunctions>(root, ("localEvents", new LocalEvents[0]), ("balloon", balloon), ("completionAudioAsset", pop));
            // CompleteOnEnable waits on an inactive child, so nothing happens until the child is
            // activated below.
            Add<CompleteOnEnable>(Child(root, "Complete", false), ("gameboardFunction", functions), ("delay", 0.5f));
        });
        var menu = NewNode("Menu", false, root => Add<AnimationAfterCompletions>(root, ("numberOfUnlocks", 2)));
        On(board, menu, "Alverix.GoToMainMenuEvent");
        Machine(board, menu);
        Assert.Equal(3, GameboardStatus.currentGameboard);

        Object.FindObjectOfType<GeneralGameboardFunctions>().transform.Find("Complete").gameObject.SetActive(true);
        // With the 0.5 s delay there are no balloons at 0.4 s, and ten after a further 0.2 s.
        Host.Run(0.4f);
        Assert.Empty(Object.FindObjectsOfType<BalloonController>());
        Host.Run(0.2f);
        var balloons = Object.FindObjectsOfType<BalloonController>();
        Assert.Equal(10, balloons.Length);

        // The balloon is moved to the origin so the tap hits its 1 by 1.5 box. After 0.3 s, past
        // the 0.2 s burst, Unity's == null reports it destroyed.
        balloons[0].transform.position = Vector3.zero;
        Host.Tap(ScreenAt(0, 0));
        Host.Run(0.3f);
        Assert.True(balloons[0] == null);
        Assert.Equal(9, Object.FindObjectsOfType<BalloonController>().Length);
        Assert.Equal("Board 3", State);

        // The others rise and pop at the top of the screen; the last one completes the board.
        Host.Run(4);
        Assert.Equal("Menu", State);
        Assert.Equal(1, PlayerPrefs.GetInt("lvl3"));
        Assert.Contains("1 out of the 2 required", logs);
        Assert.False(PlayerPrefs.HasKey("num_times_started_3"));

        // Quitting is what writes the started count for board 3.
        Application.Quit();
        Assert.Equal(1, PlayerPrefs.GetInt("num_times_started_3"));
        // SetCompleted and the tracker's finished stop both count the one finish.
        Assert.Equal(2, PlayerPrefs.GetInt("num_times_finished_3"));
    }

    [Fact]
    public void GameboardCompletionWithAnUnknownEventLogsAnErrorAndRecordsNothing()
    {
        // An event name that resolves to no type logs an error. It leaves the completion
        // unrecorded and currentGameboard unchanged.
        SetStatic(typeof(GameboardStatus), "currentGameboard", 4);
        Add<GameboardCompletion>(new GameObject("Completion"), ("eventOnCompletion", "Alverix.NoSuchEvent"));
        Host.Frame();
        GlobalEvents.Invoke(new GameboardCompletionEvent());
        Assert.Contains("Error: [GameboardCompletion] Unknown event type: Alverix.NoSuchEvent", logs);
        Assert.False(PlayerPrefs.HasKey("lvl4"));
        Assert.False(Dependencies.Get<GameboardStatusManager>().IsCompleted(4));
        Assert.Equal(4, GameboardStatus.currentGameboard);
    }

    [Fact]
    public void CompletingABoardOfTheSecondGameShowsTheInterstitialMadeForIt()
    {
        // Seeds the saved ads information with one interstitial entry. The coroutine loads it, and
        // RunUntil returns true only once HasAdsData turned true.
        PlayerPrefs.SetString("AdvertisementInformation", "[{\"trail_marker\":\"AD25B\",\"adv_type\":\"interstitial\",\"api_key\":\"board-key\",\"show_in_first_time\":\"1\",\"show_in_second_time\":\"1\"}]");
        var ads = Dependencies.Get<GetAdsData>();
        Dependencies.Get<CoroutineRunner>().StartCoroutine(ads.InitializeAds());
        Assert.True(Host.RunUntil(() => ads.HasAdsData));
        int shown = 0;
        Dependencies.Get<AdMobScript>().onInterstitialClosed += () => shown++;
        SetStatic(typeof(GameboardStatus), "currentGameboard", 25);
        // The component gets a dispatcher of its own, while the completion still arrives through
        // GlobalEvents.
        Add<GameboardCompletion>(new GameObject("Completion"), ("eventOnCompletion", "Alverix.GoToMainMenuEvent")).RegisterEventDispatcher(new EventDispatcher());
        Host.Frame();
        GlobalEvents.Invoke(new GameboardCompletionEvent());
        // One completion of board 25 closes exactly one interstitial.
        Assert.Equal(1, shown);
    }

    [Fact]
    public void BoardProgressIsTrackedPerSessionSavedOnResetAndReadBack()
    {
        // A started count of 2 saved from earlier play.
        PlayerPrefs.SetInt("num_times_started_5", 2);
        var menu = NewNode("Menu", true);
        var board = NewNode("Board 5", false, root => Board(root, 5));
        var island = NewNode("Island", false, root => Add<GameboardCompletionReset>(root));
        On(menu, board, "Examples.ExampleStateEvent");
        On(board, menu, "Alverix.GoToMainMenuEvent");
        On(menu, island, "Alverix.GoToSettingsMenuEvent");
        On(island, menu, "Alverix.GoToMainMenuEvent");
        Machine(menu, board, island);
        var status = Dependencies.Get<GameboardStatusManager>();

        GlobalEvents.Invoke(new Examples.ExampleStateEvent());
        Step();
        // Entering the board records it as the last board.
        Assert.Equal(5, status.lastBoard);
        GlobalEvents.Invoke(new GoToMainMenuEvent());
        Step();
        Assert.Equal("Menu", State);
        // Leaving without a completion logs Stop and leaves board 5 not completed.
        Assert.Contains("Stop", logs);
        Assert.False(status.IsCompleted(5));

        GlobalEvents.Invoke(new Examples.ExampleStateEvent());
        Step();
        // A completion before leaving logs the finish and marks the board completed.
        GlobalEvents.Invoke(new GameboardCompletionEvent());
        GlobalEvents.Invoke(new GoToMainMenuEvent());
        Step();
        Assert.Contains("[GameboardStatus] Finished gameboard: 5", logs);
        Assert.Contains("Finish", logs);
        Assert.True(status.IsCompleted(5));

        // The island's GameboardCompletionReset clears completion for every board and writes the
        // session's counts. Started grows from the saved 2 to 3, and stopped, finished and
        // started-after-finish are 1 each. A fresh GameboardTrackingData reads the same 3 back.
        GlobalEvents.Invoke(new GoToSettingsMenuEvent());
        Step();
        Assert.Equal("Island", State);
        Assert.Contains("[GameboardStatusManager] status of all gameboards = False", logs);
        Assert.False(status.IsCompleted(5));
        Assert.Equal(3, PlayerPrefs.GetInt("num_times_started_5"));
        Assert.Equal(1, PlayerPrefs.GetInt("num_times_started_after_finish_5"));
        Assert.Equal(1, PlayerPrefs.GetInt("num_times_stopped_5"));
        Assert.Equal(1, PlayerPrefs.GetInt("num_times_finished_5"));
        Assert.Equal(3, new GameboardTrackingData(5).NumTimesStarted);

        // Play after the reset adds to the saved counts; a board enabled again after a finish stops unfinished.
        GlobalEvents.Invoke(new GoToMainMenuEvent());
        Step();
        GlobalEvents.Invoke(new Examples.ExampleStateEvent());
        Step();
        // After a completion the tracker is disabled, enabled again and disabled. Disposing the
        // status manager writes the counts checked next.
        var tracker = Object.FindObjectOfType<GameboardStatusTracker>().gameObject;
        GlobalEvents.Invoke(new GameboardCompletionEvent());
        tracker.SetActive(false);
        tracker.SetActive(true);
        tracker.SetActive(false);
        status.Dispose();
        Assert.Equal(4, PlayerPrefs.GetInt("num_times_started_5"));
        Assert.Equal(2, PlayerPrefs.GetInt("num_times_started_after_finish_5"));
        Assert.Equal(2, PlayerPrefs.GetInt("num_times_stopped_5"));
        Assert.Equal(2, PlayerPrefs.GetInt("num_times_finished_5"));
    }

    [Fact]
    public void MenuLeadsToTheGameSelectWhoseCardOpensABoardAndComesBackToThatCard()
    {
        var music = new GameObject("Music") { tag = "Music" };
        // The music object carries the Music tag and its own AudioSource.
        Add<BackGroudMusic>(music, ("source", music.AddComponent<AudioSource>()));
        var menu = NewNode("Menu", true, root =>
        {
            var canvas = Child(root, "Canvas");
            var main = Child(canvas, "Main", false);
            Add<GameSelectButton>(Child(canvas, "Game Select"), ("main", new[] { main }));
            // MenuStart is given four objects that all start inactive: Games, Main, Main UI and
            // Carousel.
            Add<MenuStart>(root, ("games", Child(canvas, "Games", false)), ("main", main),
                ("mainUI", Child(canvas, "Main UI", false)), ("carousel", Child(canvas, "Carousel", false)));
        });
        var games = NewNode("Game One", false, root =>
        {
            var overview = Child(root, "Overview", false, -5);
            var panel = Child(root, "Panel", false, -5);
            var cards = Enumerable.Range(1, 3).Select(i => Child(panel, "Card " + i, false)).ToArray();
            Add<EventSenderButton>(cards[1], ("area", cards[1].GetComponent<Collider2D>()), ("event", "Alverix.GoToGameOne_TwoEvent"));
            var selecter = Add<GameSelecter>(panel, ("cards", cards));
            Add<GameOverview>(overview, ("selectPanle", panel), ("SelecterScript", selecter));
            Add<GameViewAtStart>(root, ("overview", overview), ("SelectPanle", panel), ("selector", selecter));
        });
        var board = NewNode("Board 22", false, root => Board(root, 22));
        On(menu, games, "Alverix.GoToGamesOneEvent");
        On(games, board, "Alverix.GoToGameOne_TwoEvent");
        On(board, games, "Alverix.GoToMainMenuEvent");
        Machine(menu, games, board);
        Step();
        // GameObject.Find returns only active objects. The filter therefore shows MenuStart turned
        // on Main, Main UI and Carousel, and left Games and Game Select off.
        Assert.Equal(new[] { "Main", "Main UI", "Carousel" }, new[] { "Main", "Main UI", "Carousel", "Games", "Game Select" }.Where(n => GameObject.Find(n) != null));

        // The loading screen instance is placed under the menu's prefab instance. The state
        // changes only on the following Step.
        GameObject.Find("Canvas").transform.Find("Game Select").GetComponent<GameSelectButton>().GameOne();
        Assert.Equal("Menu(Clone)", GameObject.Find("Banana Apps Loading Screen(Clone)").transform.parent.name);
        Step();
        Assert.Equal("Game One", State);
        var overviewNow = GameObject.Find("Overview");
        Assert.NotNull(overviewNow);
        Assert.Null(GameObject.Find("Panel"));

        // Picking game 2 hides the overview and shows the panel with only Card 2, which is
        // cards[1] and holds the sender button.
        overviewNow.GetComponent<GameOverview>().PickGame(2);
        Assert.False(overviewNow.activeSelf);
        Assert.NotNull(GameObject.Find("Panel"));
        Assert.NotNull(GameObject.Find("Card 2"));
        Assert.Null(GameObject.Find("Card 1") ?? GameObject.Find("Card 3"));

        // Card 2 was made at world x 0 before being parented under the panel at -5, so the tap at
        // the origin hits it.
        Host.Tap(ScreenAt(0, 0));
        Step();
        Assert.Equal("Board 22", State);
        Assert.Equal(22, Dependencies.Get<GameboardStatusManager>().lastBoard);

        // Coming back from the board opens Card 2 directly without the overview, and lastBoard
        // falls back to 0.
        GlobalEvents.Invoke(new GoToMainMenuEvent());
        Step();
        Assert.Equal("Game One", State);
        Assert.Null(GameObject.Find("Overview"));
        Assert.NotNull(GameObject.Find("Card 2"));
        Assert.Null(GameObject.Find("Card 1"));
        Assert.Equal(0, Dependencies.Get<GameboardStatusManager>().lastBoard);
    }

    [Fact]
    public void BackEscapeAndExitButtonsReturnToTheMenuUnlessLockedAndEscapeInTheMenuQuits()
    {
        // Reset so this run starts with no current board.
        SetStatic(typeof(GameboardStatus), "currentGameboard", -1);
        var menu = NewNode("Menu", true, root => Add<ExitGame>(root, ("inMainMenu", true)));
        var board = NewNode("Board 3", false, root =>
        {
            Board(root, 3);
            Add<ExitGame>(root);
            root.AddComponent<BackButton>();
            var exit = Child(root, "Exit", true, 3);
            Add<ExitButtonInterstitial>(exit, ("area", exit.GetComponent<Collider2D>()), ("interstitialAfterName", "ADExit"),
                ("interstitialNumber", 30), ("myImage", exit.AddComponent<Image>()));
        });
        On(menu, board, "Examples.ExampleStateEvent");
        On(board, menu, "Alverix.GoToMainMenuEvent");
        Machine(menu, board);
        // Sends the event that enters the board and checks the machine got there.
        System.Action enter = () => { GlobalEvents.Invoke(new Examples.ExampleStateEvent()); Step(); Assert.Equal("Board 3", State); };

        enter();
        // The back button leaves the board for Menu and logs that an interstitial entry it looks
        // up is not found.
        Object.FindObjectOfType<BackButton>().Click();
        Step();
        Assert.Equal("Menu", State);
        Assert.Contains(logs, l => l.Contains("\"AD3B\" not found"));

        enter();
        // While a web view is open, the back click, Escape and the exit tap all leave the board in
        // place, and the exit image is fully transparent.
        GlobalEvents.Invoke(new WebViewEvent("Open"));
        Object.FindObjectOfType<BackButton>().Click();
        Host.PressKey(KeyCode.Escape);
        Host.Tap(ScreenAt(3, 0));
        Step();
        Assert.Equal("Board 3", State);
        Assert.Equal(0, Object.FindObjectOfType<Image>().color.a);
        GlobalEvents.Invoke(new WebViewEvent("Closed"));
        // Once the view is closed, the Disable event keeps the back button from leaving. Escape
        // still leaves and logs Exit Gameboard.
        GlobalEvents.Invoke(new BackButtonCompletionEvent("Disable"));
        Object.FindObjectOfType<BackButton>().Click();
        Step();
        Assert.Equal("Board 3", State);
        Host.PressKey(KeyCode.Escape);
        Step();
        Assert.Equal("Menu", State);
        Assert.Contains("Exit Gameboard", logs);

        enter();
        // The exit button at (3, 0) leaves for Menu after its own interstitial lookup fails.
        Host.Tap(ScreenAt(3, 0));
        Step();
        Assert.Equal("Menu", State);
        Assert.Contains(logs, l => l.Contains("\"ADExit\" not found"));

        Assert.False(Application.HasQuit);
        // In the menu, ExitGame with inMainMenu quits the application on Escape.
        Host.PressKey(KeyCode.Escape);
        Assert.Contains("Quit Game", logs);
        Assert.True(Application.HasQuit);
    }
}
