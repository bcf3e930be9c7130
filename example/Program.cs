// The start. It does Unity's part and no more: it builds the first scene in code (a main camera,
// the background music and a StateMachine whose StateCanvas holds the main menu, the game-one
// select screen and gameboard 1, a memory game), makes the nodes' prefabs from the game's own
// components and registers them with Resources, runs the frame loop, and reads the player's input
// from standard input. Positions are screen pixels of a 1024x768 screen, (0, 0) bottom left.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Alverix;
using Princess;
using UnityEngine;
using Utils;

public static class Program
{
    const string Help = "commands: tap X Y | drag X1 Y1 X2 Y2 | key NAME | wait SECONDS | look | quit";

    public static void Main(string[] args)
    {
        // With exactly two arguments, "--seed N", Random is seeded so that runs which draw from it
        // repeat. Any other arguments are ignored, and a seed that is not an integer throws before
        // the scene is built.
        if (args.Length == 2 && args[0] == "--seed") UnityEngine.Random.InitState(int.Parse(args[1]));
        BuildScene();
        Console.WriteLine(Help);
        // Half a second of frames lets Start run, so the StateMachine has entered its entry node
        // before Look reads CurrentNode.
        Host.Run(0.5f);
        Look();
        string line;
        // The loop ends on quit or at the end of input, when ReadLine gives null.
        while (!Application.HasQuit && (line = Console.ReadLine()) != null)
        {
            // Repeated spaces give no empty words, so "tap  512 384" still splits into three
            // words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                switch (words[0])
                {
                    // Each input is followed by half a second of frames, so its effects, including
                    // a state change taken in a later Update, show in the Look that follows.
                    case "tap": Host.Tap(Point(words, 1)); Host.Run(0.5f); break;
                    case "drag": Host.Drag(Point(words, 1), Point(words, 3)); Host.Run(0.5f); break;
                    case "key": Host.PressKey(Enum.Parse<KeyCode>(words[1], true)); Host.Run(0.5f); break;
                    case "wait": Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                    case "look": break;
                    // continue skips Look, and the loop condition then stops on HasQuit.
                    case "quit": Application.Quit(); continue;
                    default: Console.WriteLine(Help); continue;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine(Help);
                continue;
            }
            Look();
        }
        // When input runs out without "quit", Quit still runs before the finish count is read.
        if (!Application.HasQuit) Application.Quit();
        // GetInt gives 0 for a key that was never set.
        Console.WriteLine("Gameboard 1 finished " + PlayerPrefs.GetInt("num_times_finished_1") + " time(s) in all.");
    }

    static Vector2 Point(string[] words, int at)
    {
        // Invariant culture makes "1.5" parse whatever the locale. For example, "drag 100 200 300
        // 400" gives Point(words, 1) = (100, 200) and Point(words, 3) = (300, 400).
        return new Vector2(float.Parse(words[at], CultureInfo.InvariantCulture), float.Parse(words[at + 1], CultureInfo.InvariantCulture));
    }

    /// <summary>Prints the state and what can be tapped in it, with its screen position.</summary>
    static void Look()
    {
        var machine = UnityEngine.Object.FindObjectOfType<StateMachine>();
        Console.WriteLine("== " + machine.CurrentNode.name);
        // Only active and enabled colliders are listed, so areas under inactive objects stay
        // hidden.
        foreach (var area in UnityEngine.Object.FindObjectsOfType<Collider2D>().Where(c => c.isActiveAndEnabled))
        {
            // The world centre is turned into the screen pixels that tap and drag take.
            Vector3 at = Camera.main.WorldToScreenPoint(area.bounds.center);
            var face = area.GetComponent<SpriteRenderer>();
            string shown = face != null && face.enabled && face.sprite != null ? " showing " + face.sprite.name : "";
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "   {0} at {1:0} {2:0}{3}", area.name, at.x, at.y, shown));
        }
    }

    static void BuildScene()
    {
        // The MainCamera tag is what Camera.main finds, and both Look and TapUtils use it. z -10
        // keeps the camera in front of the objects at z 0.
        var cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
        cameraObject.transform.position = new Vector3(0, 0, -10);
        cameraObject.AddComponent<Camera>();

        var music = new GameObject("Music") { tag = "Music" };
        Add<BackGroudMusic>(music, ("source", music.AddComponent<AudioSource>()));

        // 22050 samples at 44100 Hz make a half-second clip, shared by the balloon and the
        // completion sound.
        AudioAsset pop = Host.Asset<AudioAsset>(("audioClip", AudioClip.Create("pop", 22050, 1, 44100, false)));

        // StateMachine.Start enters the first node marked EntryPoint, and only the menu is marked.
        Node menu = NewNode("State: Main Menu", "Main Menu", true);
        Node gameOne = NewNode("State: Game One", "Game One", false);
        Node board = NewNode("State: Gameboard 1", "Gameboard 1", false);
        Connect(menu, gameOne, "Alverix.GoToGamesOneEvent");
        Connect(gameOne, board, "Alverix.GoToGameOne_OneEvent");
        Connect(gameOne, menu, "Alverix.GoToMainMenuEvent");
        Connect(board, menu, "Alverix.GoToMainMenuEvent");

        // Each prefab name must equal the path a node lists, because StateMachine.Enter loads it
        // with Resources.Load.
        Host.Prefab("Main Menu", root =>
        {
            var canvas = Child(root, "Canvas", 0, 0);
            var main = Child(canvas, "Main", 0, 0, false);
            var select = Add<GameSelectButton>(Child(canvas, "Game Select", 0, 0), ("main", new[] { main }));
            Add<MenuStart>(root, ("games", Child(canvas, "Games", 0, 0, false)), ("main", main),
                ("mainUI", Child(canvas, "Main UI", 0, 0, false)), ("carousel", Child(canvas, "Carousel", 0, 0, false)));
            SceneButton(Child(main, "Game One Button", 0, 0, true, 3), select, "GameOne");
        });

        Host.Prefab("Game One", root =>
        {
            var overview = Child(root, "Overview", 0, 0, false);
            var panel = Child(root, "Select Panel", 0, 0, false);
            // Card 1 starts inactive. GameSelecter.SetToCard(1) activates it, since index 0 == 1 -
            // 1.
            var card = Child(panel, "Card 1", 0, 0, false, 3);
            Add<EventSenderButton>(card, ("area", card.GetComponent<Collider2D>()), ("event", "Alverix.GoToGameOne_OneEvent"));
            var selecter = Add<GameSelecter>(panel, ("cards", new[] { card }));
            var picker = Add<GameOverview>(overview, ("selectPanle", panel), ("SelecterScript", selecter));
            // The picture calls GameOverview.PickGame(1).
            SceneButton(Child(overview, "Board 1 Picture", -3, 2, true, 1.5f), picker, "PickGame", 1);
            Add<GameViewAtStart>(root, ("overview", overview), ("SelectPanle", panel), ("selector", selecter));
            BackButton(root);
        });

        // The balloon prefab is kept in a variable so Gameboard 1 can hand it to
        // GeneralGameboardFunctions.
        GameObject balloon = Host.Prefab("Balloon", go =>
        {
            // The sprite is 100x150 pixels, which at Sprite.Create's default 100 pixels per unit
            // is 1 x 1.5 units. The collider matches that.
            go.AddComponent<BoxCollider2D>().size = new Vector2(1, 1.5f);
            var look = go.AddComponent<SpriteRenderer>();
            look.sprite = Sprite("balloon", 100, 150);
            var rise = Add<GoingDown>(go, ("movement", new Vector2(0, 0.15f)));
            // The second GoingDown starts disabled. Both instances go to BalloonController through
            // scriptsToChange.
            var burst = Add<GoingDown>(go, ("time", 0.2f), ("disableGameobject", true));
            burst.enabled = false;
            Add<BalloonController>(go, ("tapArea", go.GetComponent<Collider2D>()), ("convertToWorldPoint", true), ("balloonRenderer", look),
                ("popSounds", new[] { pop }), ("scriptsToChange", new MonoBehaviour[] { rise, burst }));
        });

        Host.Prefab("Gameboard 1", root =>
        {
            Add<Gameboard>(root, ("gameboardId", 1));
            var analytics = Add<AnalyticComponent>(root, ("screenName", "Gameboard 1"), ("gameBoard", root.GetComponent<Gameboard>()));
            Add<GameboardStatusTracker>(root, ("analyticComponent", analytics));
            Add<GameboardCompletion>(root, ("eventOnCompletion", "Alverix.GoToMainMenuEvent"));
            var functions = Add<GeneralGameboardFunctions>(root, ("localEvents", new LocalEvents[0]), ("balloon", balloon), ("completionAudioAsset", pop));
            BackButton(root);

            var complete = Child(root, "Complete", 0, 0, false);
            Add<CompleteOnEnable>(complete, ("gameboardFunction", functions), ("delay", 0.5f));

            var cards = Child(root, "Cards", 0, 0);
            var points = new List<Transform>();
            var items = new List<InventoryItem>();
            // Spawn points lie at x = -3 + 2i, that is -3, -1, 1 and 3. The id i / 2 gives 0, 0,
            // 1, 1, so the two sun cards form one pair and the two moon cards the other.
            for (int i = 0; i < 4; i++)
            {
                points.Add(Child(cards, "Card Back", -3 + 2 * i, 0).transform);
                // Every card starts at (0, -3) with a 1.5-unit collider.
                var card = Child(cards, "Card", 0, -3, true, 1.5f);
                var face = card.AddComponent<SpriteRenderer>();
                face.sprite = Sprite(i < 2 ? "sun" : "moon", 150, 150);
                var button = Add<Utils.Button>(card, ("area", card.GetComponent<Collider2D>()));
                items.Add(Add<MemoryElement>(card, ("id", i / 2), ("button", button), ("sRenderer", face), ("rotationSpeed", 15f)));
            }
            var inventory = Add<Inventory>(cards, ("items", items));
            Add<MemoryInventorySpawner>(cards, ("inventory", inventory), ("spawnPoints", points.ToArray()));
            Add<MemoryGame>(cards, ("inventory", inventory), ("enableOnComplete", complete));
        });

        var stateMachine = new GameObject("State Machine");
        // stateCanvas is set after AddComponent has already run OnEnable. This works because only
        // Start reads it, and Start runs on the next frame.
        Add<StateMachine>(stateMachine, ("stateCanvas", Host.Asset<StateCanvas>(("nodes", new List<Node> { menu, gameOne, board }))));
    }

    static Node NewNode(string name, string prefab, bool entryPoint)
    {
        var node = Host.Asset<Node>(("gameObjects", new[] { prefab }), ("entryPoint", entryPoint), ("nodeName", name));
        // Look prints this name for the current state.
        node.name = name;
        return node;
    }

    static void Connect(Node from, Node to, string stateEvent)
    {
        var condition = Host.Asset<EventReceivedCondition>(("event", stateEvent));
        from.AddLink(Host.Asset<Link>(("from", from), ("to", to), ("conditions", new LinkCondition[] { condition })));
    }

    static Sprite Sprite(string name, int width, int height)
    {
        // The texture is blank. Its pivot is the centre, and the default 100 pixels per unit
        // apply.
        var sprite = UnityEngine.Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>A child at a world position; with a size it gets a box collider of that size.</summary>
    static GameObject Child(GameObject parent, string name, float x, float y, bool active = true, float size = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        // This is a world position set after parenting, so the parent's placement does not offset
        // it.
        go.transform.position = new Vector3(x, y, 0);
        if (size > 0) go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        // Components added after this to an inactive child get Awake and OnEnable only once the
        // object is activated.
        go.SetActive(active);
        return go;
    }

    static void BackButton(GameObject root)
    {
        // Sits at the top left and calls BackButton.Click.
        var back = Child(root, "Back Button", -6, 4.3f, true, 0.8f);
        SceneButton(back, back.AddComponent<BackButton>(), "Click");
    }

    /// <summary>What a Unity UI button wired in the scene does: a click on the area calls a method.</summary>
    static void SceneButton(GameObject go, MonoBehaviour target, string method, int argument = 0)
    {
        Add<SceneButton>(go, ("area", go.GetComponent<Collider2D>()), ("target", target), ("method", method), ("argument", argument));
    }

    /// <summary>
    /// The fields are written after AddComponent. On an active object, Awake and OnEnable therefore
    /// run before they are set, and only Start and later calls see them.
    /// </summary>
    static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        foreach (var (field, value) in fields) Host.Set(component, field, value);
        return component;
    }
}

/// <summary>The host's stand-in for a Unity UI button with an onClick call set in the scene.</summary>
public class SceneButton : Utils.Button
{
    [SerializeField] private MonoBehaviour target;
    [SerializeField] private string method;
    [SerializeField] private int argument;

    protected override void OnClick()
    {
        // GetMethod finds only a public method of that name.
        var call = target.GetType().GetMethod(method);
        // The stored argument is passed only when the method takes parameters. It is always a
        // single int.
        call.Invoke(target, call.GetParameters().Length == 0 ? null : new object[] { argument });
    }
}
