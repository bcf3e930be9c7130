/*
 * Builds jigsaw, memory, ordered-tap, oyster and tap-round boards in code and drives them with
 * simulated touches and taps, asserting on sprites, active objects, played animation keys and
 * spawned balloons. Pieces and tappables are boxes whose colliders serve as their tap areas.
 * DragTo begins a touch at one point, moves it to another for fifteen frames and then ends it. In
 * Character, every entry raises its own key when it starts, and a listener records those keys in
 * played; the constructor counts every GameboardCompletionEvent. Asleep and Wire let components
 * that reference each other be created first and given their fields before they wake.
 */
using System.Collections.Generic;
using System.Linq;
using Alverix;
using Princess;
using UnityEngine;
using Utils;
using Xunit;

public class BoardsOneTests : EngineTest
{
    /// <summary>
    /// 4410 samples at 44100 Hz make a 0.1 second clip, reused as every lock, pop and completion
    /// sound.
    /// </summary>
    readonly AudioAsset sound = Host.Asset<AudioAsset>(("audioClip", AudioClip.Create("pop", 4410, 1, 44100, false)));
    /// <summary>
    /// Keys of the AnimationStartEvents from Character controllers, in the order they started.
    /// </summary>
    readonly List<string> played = new List<string>();
    int completions;

    /// <summary>
    /// xUnit builds a new instance for each test, so completions starts at zero in each one; the
    /// listener counts events raised on GlobalEvents.
    /// </summary>
    public BoardsOneTests() { GlobalEvents.AddListener<GameboardCompletionEvent>(e => completions++); }

    static Sprite Face(string name)
    {
        // A 100x100 texture with its pivot at the centre.
        var sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// Inactive unless asked otherwise, so components added afterwards wait for activation before
    /// waking.
    /// </summary>
    static GameObject Spot(string name, float x = 0, float y = 0, bool active = false)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static SpriteRenderer Renderer(string name) => new GameObject(name).AddComponent<SpriteRenderer>();

    /// <summary>
    /// The component sits on an inactive object named after its type and wakes only when Wire
    /// activates it.
    /// </summary>
    static T Asleep<T>() where T : Component => Spot(typeof(T).Name).AddComponent<T>();

    static T Wire<T>(T component, params (string, object)[] fields) where T : Component
    {
        // Fields are set first and the object is activated last, so Awake and OnEnable see them.
        foreach (var (field, value) in fields) Host.Set(component, field, value);
        component.gameObject.SetActive(true);
        return component;
    }

    /// <summary>
    /// The caller's fields come first, followed by the fixed ones.
    /// </summary>
    static (string, object)[] With((string, object)[] fields, params (string, object)[] more) => fields.Concat(more).ToArray();

    /// <summary>
    /// Counts the balloons any board has spawned; a finished board is expected to produce ten.
    /// </summary>
    int Balloons => Object.FindObjectsOfType<BalloonController>().Length;

    GeneralGameboardFunctions Board()
    {
        // The balloon prefab: a sprite, a box collider used as its tap area, and the shared pop
        // sound.
        GameObject balloon = Host.Prefab("Balloon", go =>
        {
            var look = go.AddComponent<SpriteRenderer>();
            look.sprite = Face("balloon");
            Add<BalloonController>(go, ("tapArea", go.AddComponent<BoxCollider2D>()), ("balloonRenderer", look), ("popSounds", new[] { sound }));
        });
        return Add<GeneralGameboardFunctions>(new GameObject("Board"), ("balloon", balloon), ("completionAudioAsset", sound));
    }

    AnimationController Character(Spine.SkeletonData data, params string[] keys)
    {
        // A null data gets a fresh skeleton. Data passed in, such as the oyster slots, keeps its
        // slots and gains one 1-second animation per key.
        data = data ?? new Spine.SkeletonData();
        var go = Spot("Character");
        var entries = keys.Select(key =>
        {
            data.AddAnimation(key, 1);
            var child = new GameObject(key);
            child.transform.SetParent(go.transform);
            // Each entry raises its own key when it starts, and the listener added below collects
            // it into played.
            Add<SendEventOnStart>(child, ("event", key));
            return Add<AnimationEntry>(child, ("key", key), ("spineAnimation", key));
        }).ToList();
        go.AddComponent<SkeletonAnimation>().skeletonDataAsset = new Spine.Unity.SkeletonDataAsset(data);
        var events = go.AddComponent<LocalEvents>();
        // Wire activates the character last, after the entries, skeleton and dispatcher are set.
        var controller = Wire(go.AddComponent<AnimationController>(), ("skeletonAnimation", go.GetComponent<SkeletonAnimation>()), ("eventDispatcher", events), ("animations", entries));
        events.AddListener<AnimationStartEvent>(e => played.Add(e.Key));
        return controller;
    }

    T Piece<T>(float x, float y, float targetX, float targetY, params (string, object)[] fields) where T : JigsawElement
    {
        // Box gives the piece a collider, which the draggable uses as its tap area.
        var go = Box("Piece", x, y);
        // Order matters: the lock asserts read child 0 as Placed and child 1 as Loose.
        new GameObject("Placed").transform.SetParent(go.transform);
        new GameObject("Loose").transform.SetParent(go.transform);
        var drag = Add<Draggable>(go, ("tapArea", go.GetComponent<Collider2D>()), ("convertToWorldPoint", true));
        // Each piece gets one active target Spot and locks when it is within 1 unit of it.
        return Add<T>(go, With(fields, ("draggable", drag), ("target", new[] { Spot("Target", targetX, targetY, true).transform }),
            ("maxDistanceFromTarget", 1f), ("LockSound", sound)));
    }

    Jigsaw Puzzle<T>(out T[] pieces, bool spawn, (string, object)[] pieceFields, params (string, object)[] fields) where T : JigsawElement
    {
        // Both pieces start low at y -3 and target the same x at y 3, four units left and right of
        // centre.
        pieces = new[] { Piece<T>(-4, -3, -4, 3, pieceFields), Piece<T>(4, -3, 4, 3, pieceFields) };
        var root = new GameObject("Jigsaw");
        // With spawn, the inventory hides its items on start and the spawner deals them onto the
        // spawn points at x -3 and 3.
        var inventory = Add<Inventory>(root, ("items", pieces.Cast<InventoryItem>().ToList()), ("dissableOnStart", spawn));
        if (spawn) Add<InstantInventorySpawner>(root, ("inventory", inventory), ("spawnPoints", new[] { Spot("A", -3, -3, true).transform, Spot("B", 3, -3, true).transform }));
        return Add<Jigsaw>(root, With(fields, ("inventory", inventory), ("gameboard", Board())));
    }

    /// <summary>
    /// Overload for plain JigsawElement pieces, with no spawner and no piece fields.
    /// </summary>
    Jigsaw Puzzle(out JigsawElement[] pieces, params (string, object)[] fields) { return Puzzle(out pieces, false, new (string, object)[0], fields); }

    void DragTo(Vector3 from, Vector3 to, bool hold = false)
    {
        // Began, then fifteen Moved frames at the destination, then Ended. With hold the touch
        // never ends, which leaves the piece held for mid-drag asserts.
        Host.Touch(ScreenAt(from.x, from.y), TouchPhase.Began);
        Host.Frame();
        for (int i = 0; i < 15; i++)
        {
            Host.Touch(ScreenAt(to.x, to.y), TouchPhase.Moved);
            Host.Frame();
        }
        if (hold) return;
        Host.Touch(ScreenAt(to.x, to.y), TouchPhase.Ended);
        Host.Frame();
    }

    /// <summary>
    /// Drags a piece from where it is onto its first target.
    /// </summary>
    void Place(JigsawElement piece) { DragTo(piece.transform.position, Host.Get<Transform[]>(piece, "target")[0].position); }

    void Tap(Component c) { Host.Tap(ScreenAt(c.transform.position.x, c.transform.position.y)); }

    T Tappable<T>(float x, params (string, object)[] fields) where T : Tap
    {
        // Tappables sit at y -3 at the given x, with their collider as the tap area.
        var go = Box(typeof(T).Name, x, -3);
        return Add<T>(go, With(fields, ("tapArea", go.GetComponent<Collider2D>()), ("convertToWorldPoint", true)));
    }

    [Fact]
    public void JigsawDealsPiecesLocksTheCurrentOneOnItsTargetAndCompletesWithBalloons()
    {
        GameObject done = Spot("Done"), shown = Spot("Shown on lock");
        // order and jigsaw reference each other, so order is created asleep and wired once the
        // jigsaw exists.
        var order = Asleep<OrderedJigsawSpawner>();
        var jigsaw = Puzzle(out OrderedJigsawElement[] pieces, true, new (string, object)[] { ("order", order) }, ("delay", 1f), ("enableOnCompletion", done));
        Wire(order, ("jigsaw", jigsaw), ("spawner", jigsaw.GetComponent<InventorySpawner>()));
        Assert.All(pieces, p => Assert.False(p.gameObject.activeSelf));
        Host.Frame();
        // Mapping inactive pieces to 0 makes this assert also require that both pieces are active.
        Assert.Equal(new[] { -3f, 3f }, pieces.Select(p => p.gameObject.activeSelf ? p.transform.position.x : 0).OrderBy(x => x));
        var first = (OrderedJigsawElement)order.Current;
        var second = pieces.Single(p => p != first);
        Add<JiggsawEnableOnLock>(jigsaw.gameObject, ("jigsaw", jigsaw), ("jigsawElements", new[] { first }), ("objectsToActivate", new[] { shown }), ("enable", true));

        // second is not the current piece, so it does not lock even on its target.
        Place(second);
        Assert.False(second.Locked);
        // Locking first shows Placed, hides Loose and the piece itself, activates shown, and makes
        // second the current piece.
        Place(first);
        Assert.True(first.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(first.transform.GetChild(1).gameObject.activeSelf || first.gameObject.activeSelf);
        Assert.True(first.Locked && shown.activeSelf);
        Assert.Same(second, order.Current);
        Assert.Equal(0, Balloons);

        // The last lock completes the board: ten balloons appear at once, but done waits for the 1
        // second delay.
        Place(second);
        Assert.Equal(10, Balloons);
        Assert.False(done.activeSelf);
        Host.Run(1.1f);
        Assert.True(done.activeSelf);

        // A piece within reach of two targets takes only the first.
        var twin = Piece<JigsawElement>(0, -3, 0, 3);
        var spare = Spot("Spare", 0, 3, true);
        // twin gets a second target at the same point as its first.
        Host.Set(twin, "target", new[] { Host.Get<Transform[]>(twin, "target")[0], spare.transform });
        Place(twin);
        // spare, the second target, stays active.
        Assert.True(twin.Locked && spare.activeSelf);
    }

    [Fact]
    public void ObjectActivatorShowsObjectsAfterTheIntroAndSendsPiecesThere()
    {
        // With animateOnStart the piece is already at y 10 as soon as it is added.
        var piece = Piece<JigsawElement>(0, 0, 4, 3, ("animateOnStart", true));
        Assert.Equal(10, piece.transform.position.y);
        var spot = Spot("Spot", 2, -1);
        var events = new GameObject("Events").AddComponent<LocalEvents>();
        Add<ObjectActivator>(new GameObject("Activator"), ("ActivateSendEvent", events), ("objectsToActivate", new[] { spot }), ("elements", new[] { piece }));
        // IntroCompleted shows the spots and sends the pieces toward them; after 5 seconds the
        // piece is within 0.32 of spot.
        events.Invoke(new AnimationStopEvent("IntroCompleted"));
        Assert.True(spot.activeSelf);
        Host.Run(5);
        Assert.InRange(Vector3.Distance(piece.transform.position, spot.transform.position), 0, 0.32f);
    }

    [Fact]
    public void PrincessBoardsFollowThePiecesAndComplete()
    {
        var jigsaw = Puzzle(out var pieces);
        SpriteRenderer panda = Renderer("Panda"), picture = Renderer("Picture"), lion = Renderer("Lion"), tiger = Renderer("Tiger"),
            together = Renderer("Together"), dragon = Renderer("Dragon");
        together.gameObject.SetActive(false);
        GameObject heart = Spot("Heart"), skeleton = Spot("Dragon Skeleton");
        Sprite[] moods = { Face("sad"), Face("happy"), Face("done") }, stages = { Face("one"), Face("two") };
        // Four board controllers watch one jigsaw, each given its own Board.
        Add<GameboardController>(jigsaw.gameObject, ("pandaSprites", moods), ("gameBoardJigsaw", jigsaw), ("spriteToChange", panda),
            ("changeAnimCooldown", 0.5f), ("gameboardFunctions", Board()), ("completeAudio", sound));
        Add<OrderedSpriteChanger>(jigsaw.gameObject, ("spritesToChangeTo", stages), ("gameBoardJigsaw", jigsaw), ("currentSprite", picture),
            ("jigsawElements", pieces), ("gameboardFunctions", Board()), ("delay", 3));
        Add<Gameboard12Controller>(jigsaw.gameObject, ("lionSprites", moods), ("tigerSprites", moods), ("gameBoardJigsaw", jigsaw), ("lion", lion),
            ("tiger", tiger), ("tigerAndLion", together), ("hearth", heart), ("gameboardFunctions", Board()),
            ("lionDraggable", pieces[0].GetComponent<Draggable>()), ("completeAnimDelay", 0.05f), ("completeAnimSprites", stages));
        Add<Gameboard16Controller>(jigsaw.gameObject, ("dragonSprites", moods), ("dragonWithSkeleton", skeleton), ("gameBoardJigsaw", jigsaw),
            ("spriteToChange", dragon), ("gameboardFunctions", Board()), ("dragElements", new[] { pieces[1].GetComponent<Draggable>() }),
            ("delay", 2), ("completeAudio", sound));
        Host.Frame();
        // Piece 1 is hidden until piece 0 is placed.
        Assert.False(pieces[1].gameObject.activeSelf);
        Assert.True(lion.sprite == moods[0] && dragon.sprite == moods[0]);

        // Holding piece 0 mid-drag makes lion and tiger happy; dragon watches only piece 1.
        DragTo(pieces[0].transform.position, Vector3.zero, true);
        Assert.True(lion.sprite == moods[1] && tiger.sprite == moods[1] && dragon.sprite == moods[0]);
        // Placing piece 0 makes panda happy, moves picture to stage one, returns lion to sad and
        // reveals piece 1.
        Place(pieces[0]);
        Assert.True(panda.sprite == moods[1] && picture.sprite == stages[0] && lion.sprite == moods[0]);
        Assert.True(pieces[1].gameObject.activeSelf);
        // After the 0.5 second changeAnimCooldown, panda returns to sad.
        Host.Run(0.6f);
        Assert.Same(moods[0], panda.sprite);

        DragTo(pieces[1].transform.position, Vector3.zero, true);
        Assert.True(dragon.sprite == moods[1] && lion.sprite == moods[0]);
        // The final placement shows the finished sprites and objects and hides the single
        // characters, but completion waits for the delays.
        Place(pieces[1]);
        Assert.True(panda.sprite == moods[2] && picture.sprite == stages[1]);
        Assert.True(together.gameObject.activeSelf && heart.activeSelf && skeleton.activeSelf);
        Assert.False(lion.gameObject.activeSelf || tiger.gameObject.activeSelf || dragon.gameObject.activeSelf);
        Assert.Equal(0, completions);
        Host.Run(3.2f);
        // Four completions, the number of Boards this test builds, arrive only after 3.2 seconds,
        // past the longest delay of 3.
        Assert.Equal(4, completions);
    }

    MemoryElement[] Memory(GameObject complete, params int[] ids)
    {
        var root = new GameObject("Cards");
        var cards = ids.Select(id =>
        {
            // Each card is a box at (0, -3) with a Button on its collider.
            var card = Box("Card", 0, -3, 1.5f);
            var button = Add<Utils.Button>(card, ("area", card.GetComponent<Collider2D>()));
            return Add<MemoryElement>(card, ("id", id), ("button", button), ("sRenderer", card.AddComponent<SpriteRenderer>()), ("rotationSpeed", 15f));
        }).ToArray();
        // One back per card at x = -3 + 2i, so four cards land at -3, -1, 1 and 3.
        var backs = ids.Select((id, i) => Box("Back", -3 + 2 * i, 0).transform).ToArray();
        var inventory = Add<Inventory>(root, ("items", cards.Cast<InventoryItem>().ToList()));
        Add<MemoryInventorySpawner>(root, ("inventory", inventory), ("spawnPoints", backs));
        Add<MemoryGame>(root, ("inventory", inventory), ("enableOnComplete", complete));
        // One frame lets the spawner deal the cards before the test taps them.
        Host.Frame();
        return cards;
    }

    [Fact]
    public void MemoryOpensPairsKeepsMatchesAndClosesMisses()
    {
        var complete = Spot("Complete");
        // With ids 0, 0, 1, 1, cards 0 and 1 match, and so do cards 2 and 3.
        var cards = Memory(complete, 0, 0, 1, 1);
        Assert.Equal(new[] { -3f, -1f, 1f, 3f }, cards.Select(c => c.transform.position.x).OrderBy(x => x));
        var faces = cards.Select(c => c.GetComponent<SpriteRenderer>()).ToArray();
        Assert.All(faces, r => Assert.False(r.enabled));

        // A miss: both faces show at 0.5 seconds and are closed again by 2 seconds.
        Tap(cards[0]);
        Tap(cards[2]);
        Host.Run(0.5f);
        Assert.True(faces[0].enabled && faces[2].enabled);
        Host.Run(1.5f);
        Assert.False(faces[0].enabled || faces[2].enabled);

        // A match stays open and locks both cards.
        Tap(cards[0]);
        Tap(cards[1]);
        Host.Run(2);
        Assert.True(faces[0].enabled && faces[1].enabled && cards[0].IsLocked && cards[1].IsLocked);
        Assert.False(complete.activeSelf);

        // The last pair leaves every face open and shows complete.
        Tap(cards[3]);
        Tap(cards[2]);
        Host.Run(1);
        Assert.True(complete.activeSelf);
        Assert.All(faces, r => Assert.True(r.enabled));
    }

    [Fact]
    public void MemoryWithALoneCardLogsAndStops()
    {
        var complete = Spot("Complete");
        // With ids 0, 0, 1, id 1 has no pair: the game logs it, and a tap no longer reveals a
        // card.
        var cards = Memory(complete, 0, 0, 1);
        Assert.Contains(logs, l => l.Contains("[Memory] There's just 1 element with ID 1"));
        Tap(cards[0]);
        Host.Run(1);
        Assert.False(cards[0].GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void OrderedTapAsksForEachItemInTurnAndCompletes()
    {
        var character = Character(null, "give 0", "give 1", "wrong", "done");
        var events = new GameObject("Events").AddComponent<LocalEvents>();
        var cloud = Spot("Cloud");
        var wish = Renderer("Wish");
        // The game and its elements reference each other, so the game is wired only after the
        // elements exist.
        var game = Asleep<OrderedTapGame>();
        var sprites = new[] { Face("apple"), Face("pear") };
        // Items sit at x -2 and 2, and item i carries sprite i.
        var items = sprites.Select((sprite, i) => Tappable<TapElement>(-2 + 4 * i, ("tapID", i), ("orderedTapGame", game), ("tapSprite", sprite))).ToArray();
        Wire(game, ("askCloud", cloud), ("itemCloudSprite", wish), ("controller", character), ("localEvent", events), ("tapElements", items),
            ("actionAnimations", new[] { "give 0", "give 1" }), ("roundsRequired", 2), ("playOnFail", "wrong"), ("completeAnimation", "done"), ("completeDelay", 1));

        // IntroCompleted opens the cloud with the first wish.
        events.Invoke(new AnimationStopEvent("IntroCompleted"));
        Assert.True(cloud.activeSelf);
        Assert.Same(sprites[0], wish.sprite);
        // Tapping the wrong item only plays playOnFail.
        Tap(items[1]);
        Assert.Equal(new[] { "wrong" }, played);
        // The right item plays its round's action, hides the cloud and disables the other item.
        Tap(items[0]);
        Assert.Equal("give 0", played.Last());
        Assert.False(cloud.activeSelf || items[1].enabled);

        // ObjectGiven moves on to the next wish.
        events.Invoke(new AnimationStopEvent("ObjectGiven"));
        Assert.Same(sprites[1], wish.sprite);
        Tap(items[1]);
        Assert.Equal("give 1", played.Last());
        // After the second and last round, ObjectGiven leaves the cloud closed, and done follows
        // after the 1 second completeDelay.
        events.Invoke(new AnimationStopEvent("ObjectGiven"));
        Assert.False(cloud.activeSelf);
        Host.Run(1.1f);
        Assert.Equal("done", played.Last());
    }

    [Fact]
    public void OystersOpenOnTapAndTheRoundsEndOnThePearl()
    {
        var data = new Spine.SkeletonData();
        // Each slot starts on its closed oyster and can switch to its open look or to the pearl.
        for (int i = 0; i < 3; i++) data.AddSlot("Oyster " + i, "Oyster " + i, "Open " + i, "6_Open_Oyster_Pearl");
        var character = Character(data, "miss 0", "miss 1", "found", "done");
        var slots = Add<SlotsChanger>(new GameObject("Slots"), ("mySkeletonAnimation", character.GetComponent<SkeletonAnimation>()), ("myAnimController", character));
        var events = new GameObject("Events").AddComponent<LocalEvents>();
        var finder = Asleep<OysterPearlFinder>();
        // Oysters sit at x -3, 0 and 3, each tied to its own slot and open attachment.
        var oysters = Enumerable.Range(0, 3).Select(i => Tappable<OysterElement>(-3 + 3 * i, ("tapID", i), ("oysterPearlFinder", finder),
            ("slotKey", "Oyster " + i), ("attachmentKey", "Open " + i))).ToArray();
        Wire(finder, ("controller", character), ("localEvent", events), ("slotChanger", slots), ("oysterElements", oysters), ("minObjects", 2), ("maxObjects", 3),
            ("actionAnimations", new[] { "miss 0", "miss 1" }), ("roundsRequired", 2), ("playOnFail", "found"), ("completeAnimation", "done"), ("completeDelay", 1));
        Host.Frame();
        events.Invoke(new AnimationStopEvent("IntroCompleted"));
        var skeleton = character.GetComponent<SkeletonAnimation>().Skeleton;
        string Shown(int i) => skeleton.FindSlot("Oyster " + i).Attachment.Name;

        // A miss opens the oyster and plays the round's miss animation.
        Tap(oysters[0]);
        Assert.Equal("Open 0", Shown(0));
        Assert.Equal("miss 0", played.Last());
        // In this test oyster 2 holds the pearl: its slot shows the pearl, playOnFail plays, and
        // every oyster hides.
        Tap(oysters[2]);
        Assert.Equal("6_Open_Oyster_Pearl", Shown(2));
        Assert.Equal("found", played.Last());
        Assert.All(oysters, o => Assert.False(o.gameObject.activeSelf));
        // After 1 second the oysters return with every slot closed for round two.
        Host.Run(1.1f);
        Assert.All(oysters, o => Assert.True(o.gameObject.activeSelf));
        Assert.Equal(new[] { "Oyster 0", "Oyster 1", "Oyster 2" }, Enumerable.Range(0, 3).Select(Shown));

        // The second pearl ends the last of the two rounds, and done plays after completeDelay.
        Tap(oysters[2]);
        Assert.All(oysters, o => Assert.False(o.gameObject.activeSelf));
        Host.Run(1.1f);
        Assert.Equal("done", played.Last());
    }

    [Fact]
    public void TapRoundsPlayEachRoundAndThenTheEnd()
    {
        var character = Character(null, "eat 0", "eat 1", "done", "lick", "melted");
        var manager = Tappable<GameboardManager>(-3, ("tapsRequired", 2), ("roundsRequired", 2), ("actionAnimations", new[] { "eat 0", "eat 1" }),
            ("controller", character), ("completeAnimation", "done"), ("playCompleteAnimation", true));
        // With tapsRequired 2, every second tap plays the next round's animation, so four taps
        // give eat 0 and eat 1.
        for (int i = 0; i < 4; i++) Tap(manager);
        Assert.Equal(new[] { "eat 0", "eat 1" }, played);
        // The fifth tap, after both rounds, plays done.
        Tap(manager);
        Assert.Equal("done", played.Last());

        played.Clear();
        var cone = Renderer("Ice cream");
        var stages = new[] { Face("full"), Face("half"), Face("gone") };
        var iceCream = Tappable<IcereamController>(3, ("tapsRequired", 2), ("roundsRequired", 2), ("iceCream", cone), ("iceCreamStages", stages),
            ("controller", character), ("completeAnimation", "melted"), ("TapAnimation", "lick"));
        // Every two taps move the cone one stage on. lick plays after the first round, and the
        // last round ends with melted.
        Tap(iceCream);
        Tap(iceCream);
        Assert.Same(stages[1], cone.sprite);
        Assert.Equal(new[] { "lick" }, played);
        Tap(iceCream);
        Tap(iceCream);
        Assert.Same(stages[2], cone.sprite);
        Assert.Equal("melted", played.Last());
    }
}
