/*
 * Runs each gameboard minigame end to end. Each test builds the board from plain GameObjects,
 * drives it with simulated swipes, taps and frame time, and then checks what is visible. The
 * constructor builds a balloon prefab for the test instance. Character builds a Spine character
 * that records animation start keys into played and wires a GeneralGameboardFunctions to that
 * prefab. Character must run before Intro or any board wired with events, because it assigns the
 * shared events and skeleton fields those read. Completion is checked through played, through a
 * Balloons count of ten, or through an object being activated.
 */
using System.Collections.Generic;
using System.Linq;
using Alverix;
using Princess;
using Spine;
using Spine.Unity;
using UnityEngine;
using Utils;
using Xunit;
using Object = UnityEngine.Object;

public class BoardsTwoTests : EngineTest
{
    /// <summary>
    /// Key of the completion clip. Boards are told to play it, and played is searched for it.
    /// </summary>
    const string Done = "CompletedGameboard";
    /// <summary>
    /// Clip keys in the order their start events fire. It is shared by every Character built in a
    /// test, so the two-pass test clears it on each pass.
    /// </summary>
    readonly List<string> played = new List<string>();
    /// <summary>
    /// Bus of the latest Character. Intro raises on it and boards are handed it, so it is null
    /// until Character runs.
    /// </summary>
    LocalEvents events;
    /// <summary>
    /// Prefab handed to every Character's GeneralGameboardFunctions. Its spawned copies are what
    /// Balloons counts.
    /// </summary>
    readonly GameObject balloon;
    /// <summary>
    /// Skeleton of the latest Character. SlotsChanger is handed it, and the whale test reads the
    /// Body attachment from it.
    /// </summary>
    SkeletonAnimation skeleton;

    public BoardsTwoTests()
    {
        // The box collider is added first so that GetComponent<Collider2D> finds it as the
        // balloon's tap area.
        balloon = Host.Prefab("Balloon", go =>
        {
            go.AddComponent<BoxCollider2D>();
            Add<BalloonController>(go, ("tapArea", go.GetComponent<Collider2D>()), ("balloonRenderer", go.AddComponent<SpriteRenderer>()), ("popSounds", new[] { Sound() }));
        });
    }

    /// <summary>
    /// 4410 samples at 44100 Hz on one channel gives a tenth of a second of audio, wrapped as an
    /// AudioAsset.
    /// </summary>
    static AudioAsset Sound() => Host.Asset<AudioAsset>(("audioClip", AudioClip.Create("s", 4410, 1, 44100, false)));
    /// <summary>
    /// Puts T on a fresh object named Board, with its fields set from the name and value pairs.
    /// </summary>
    static T Board<T>(params (string, object)[] fields) where T : Component => Add<T>(new GameObject("Board"), fields);
    static Sprite Pic() => Sprite.Create(new Texture2D(10, 10), new Rect(0, 0, 10, 10), new Vector2(0.5f, 0.5f));
    /// <summary>
    /// Counts live BalloonController objects in the scene, so each spawned balloon adds one.
    /// </summary>
    static int Balloons => Object.FindObjectsOfType<BalloonController>().Length;
    /// <summary>
    /// Returns the same object after deactivating it, so it can be nested inside other calls as the
    /// tubes are.
    /// </summary>
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }
    static GameObject Hidden(string name) => Off(new GameObject(name));

    /// <summary>A Spine character whose clips report their key into played when they start; its
    /// GeneralGameboardFunctions spawns balloons when the clip keyed Done starts.</summary>
    AnimationController Character(params string[] keys)
    {
        var go = new GameObject("Character");
        var data = new SkeletonData();
        // Dirt spots name this Body slot and its Clean attachment, which lets a wiped spot show up
        // on the skeleton.
        data.AddSlot("Body", "Dirty", "Clean");
        var entries = new List<AnimationEntry>();
        foreach (string key in keys)
        {
            // Each key gets a one-unit clip and a child entry whose SendEventOnStart carries the
            // same key. The key recorded in played therefore equals the key the board asked for.
            data.AddAnimation(key, 1);
            var child = new GameObject(key);
            child.transform.SetParent(go.transform);
            Add<SendEventOnStart>(child, ("event", key));
            entries.Add(Add<AnimationEntry>(child, ("spineAnimation", key), ("key", key)));
        }
        skeleton = Add<SkeletonAnimation>(go, ("skeletonDataAsset", new SkeletonDataAsset(data)));
        events = go.AddComponent<LocalEvents>();
        // Records the key of every clip start on this character's bus.
        events.AddListener<AnimationStartEvent>(e => played.Add(e.Key));
        // This shares the events bus, so a board that completes through that bus causes balloons
        // to spawn.
        Add<GeneralGameboardFunctions>(go, ("localEvents", new[] { events }), ("balloon", balloon), ("completionAudioAsset", Sound()));
        return Add<AnimationController>(go, ("skeletonAnimation", skeleton), ("eventDispatcher", events), ("animations", entries));
    }

    /// <summary>
    /// The draggable uses the object's own collider as its tap area, with convertToWorldPoint set
    /// to true.
    /// </summary>
    Draggable Grip(GameObject go) => Add<Draggable>(go, ("tapArea", go.GetComponent<Collider2D>()), ("convertToWorldPoint", true));

    /// <summary>
    /// A two-unit box that needs two swipes. It is tied to the given draggable, which may be null,
    /// and switches Body to Clean.
    /// </summary>
    static DirtSpot Dirt(float x, float y, Draggable sponge)
    {
        var go = Box("Dirt", x, y, 2);
        return Add<DirtSpot>(go, ("area", go.GetComponent<Collider2D>()), ("swipesRequired", 2), ("draggable", sponge), ("spineSlot", "Body"), ("spineAttachment", "Clean"));
    }

    /// <summary>
    /// Acts as the end of the intro clip by raising AnimationStopEvent keyed IntroCompleted on the
    /// shared bus.
    /// </summary>
    void Intro() => events.Invoke(new AnimationStopEvent("IntroCompleted"));
    /// <summary>
    /// Converts world points through ScreenAt and drags between them in twenty steps unless told
    /// otherwise.
    /// </summary>
    void Swipe(float x1, float y1, float x2, float y2, int steps = 20) => Host.Drag(ScreenAt(x1, y1), ScreenAt(x2, y2), steps);

    [Fact]
    public void WhaleIsWipedCleanOnlyWithTheSpongeInHandAndThenCompletes()
    {
        var whale = Character(Done);
        var changer = Add<SlotsChanger>(whale.gameObject, ("mySkeletonAnimation", skeleton), ("myAnimController", whale));
        var sponge = Box("Sponge", -4, -3);
        var tool = Grip(Box("Draggable Sponge", -4, 0));
        var dirt = Dirt(2, 0, tool);
        // Both start hidden, so the assert after Intro shows the board itself revealing them.
        Off(dirt.gameObject); Off(tool.gameObject);
        Board<SwipeConditionWhale>(("localEvent", events), ("animationController", whale),
            ("dirtSpots", new List<DirtSpot> { dirt }), ("slotChanger", changer), ("completeAnimation", Done), ("sponge", sponge), ("draggableSponge", tool.gameObject));
        Host.Frame();

        Intro();
        Assert.True(dirt.gameObject.activeSelf && tool.gameObject.activeSelf);
        Assert.False(sponge.activeSelf);

        Swipe(0, -3, 3, 0); // a bare finger over the dirt
        Assert.True(dirt.gameObject.activeSelf);

        // The drag starts on the tool at (-4,0) and crosses the dirt centred at (2,0) while the
        // sponge is held.
        Swipe(-4, 0, 3, 0);
        Assert.False(dirt.gameObject.activeSelf);
        Assert.Equal("Clean", skeleton.Skeleton.FindSlot("Body").Attachment.Name);
        // A fifth of a second lets the completion clip start and the balloons spawn.
        Host.Run(0.2f);
        Assert.Contains(Done, played);
        Assert.Equal(10, Balloons);
    }

    [Fact]
    public void MakeupUsesTheTubeOfTheColourItShows()
    {
        var clouds = new[] { Hidden("Pink"), Hidden("Blonde"), Hidden("Brown") };
        // Hair pieces reuse the cloud names, one per cloud, all hidden at first.
        var hair = clouds.Select(c => Hidden(c.name)).ToList();
        // Hidden tubes are placed at y -2, 0 and 2 for i equal to 0, 1 and 2.
        var tubes = clouds.Select((c, i) => Grip(Off(Box(c.name, -4, 2 * i - 2)))).ToArray();
        var face = Character(Done);
        // This spot has no draggable of its own.
        var dirt = Dirt(2, 0, null);
        Off(dirt.gameObject);
        Board<MakeupSwipe>(("localEvent", events), ("animationController", face), ("dirtSpots", new List<DirtSpot> { dirt }),
            ("completeAnimation", Done), ("sponge", new GameObject("Hand")), ("thinkClouds", clouds), ("tubes", tubes), ("hairPieces", hair));
        Host.Frame();

        // After the first frame the board has shown one cloud; its index names the hair piece and
        // tube that belong to it.
        int shown = System.Array.FindIndex(clouds, c => c.activeSelf);
        Assert.Single(clouds, c => c.activeSelf);
        Assert.Equal(new[] { hair[shown] }, hair.Where(h => h.activeSelf));

        Intro();
        // After Intro exactly one tube is visible, and the drag starts from the tube at the shown
        // index.
        Assert.Single(tubes, t => t.gameObject.activeSelf);
        Vector3 at = tubes[shown].transform.position;
        Swipe(at.x, at.y, 3, 0);
        Assert.False(dirt.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.Equal(10, Balloons);
    }

    [Fact]
    public void MultiMakeUpCompletesAfterItsDelayOnceEverySpotIsWiped()
    {
        var face = Character(Done);
        var brush = Grip(Box("Brush", -4, 2));
        var pad = Grip(Box("Pad", -4, -2));
        // The eyes lie on the brush's row y=2 and the cheeks on the pad's row y=-2, so each drag
        // crosses one spot only.
        DirtSpot eyes = Dirt(2, 2, brush), cheeks = Dirt(2, -2, pad);
        Off(eyes.gameObject); Off(cheeks.gameObject); Off(brush.gameObject); Off(pad.gameObject);
        Board<MultiMakeUpManger>(("localEvent", events), ("animationController", face), ("completeAnimation", Done),
            ("completionDelay", 1), ("dirtSpots", new List<DirtSpot> { eyes, cheeks }), ("draggableTools", new[] { brush.gameObject, pad.gameObject }));
        Host.Frame();
        Intro();
        Assert.True(brush.gameObject.activeSelf && pad.gameObject.activeSelf && eyes.gameObject.activeSelf);

        Swipe(-4, 2, 3, 2);
        Assert.False(eyes.gameObject.activeSelf);
        // A second and a half after wiping only the eyes, nothing has completed, because the
        // cheeks remain.
        Host.Run(1.5f);
        Assert.Empty(played);

        Swipe(-4, -2, 3, -2);
        Assert.False(cheeks.gameObject.activeSelf);
        // Half a second after the last spot is still inside the one-second completionDelay.
        Host.Run(0.5f);
        Assert.Empty(played);
        // The total of 1.5 s passes the delay, and the completion clip plays exactly once.
        Host.Run(1f);
        Assert.Equal(new[] { Done }, played);
    }

    [Fact]
    public void RockCanOnlyBeWipedAfterThreeSeconds()
    {
        var crab = Character(Done);
        var rock = Dirt(0, 0, null);
        var col = rock.GetComponent<Collider2D>();
        // This board is handed the crab's controller but not the shared events bus.
        Board<Gameboard9Checker>(("rock", rock), ("completeAnim", Done), ("animController", crab), ("col", col));
        // A swipe at the start falls inside the first three seconds and does not complete the
        // board.
        Swipe(-3, 0, 3, 0);
        Host.Run(0.5f);
        Assert.Empty(played);

        // 3.5 s have now passed and the rock's collider is enabled.
        Host.Run(3f);
        Assert.True(col.enabled);
        Swipe(-3, 0, 3, 0);
        Host.Run(0.2f);
        Assert.Equal(new[] { Done }, played);
        // After completion the rock's collider is turned off again.
        Assert.False(col.enabled);
        Assert.Equal(10, Balloons);
    }

    [Fact]
    public void SwipeRoundsCountOnlyWithTheBrushInHand()
    {
        var girl = Character("Brush1", "Brush2");
        var hair = Box("Hair", 0, 0, 4);
        var area = Add<AreaSwipe>(hair, ("area", hair.GetComponent<Collider2D>()));
        var brush = Grip(Box("Brush", -4, 0));
        GameObject[] rounds = { Hidden("Bow"), Hidden("Clip") };
        var done = Hidden("Done");
        // Each round needs three swipes and there are two rounds. Each round plays its own action
        // clip and shows its own round object.
        Board<SwipeCondition>(("conditions", new Swipe[] { area }), ("swipesToComplete", 3), ("roundsRequired", 2), ("animationController", girl),
            ("actionAnimations", new[] { "Brush1", "Brush2" }), ("gameobjectToActivateRounds", rounds), ("gameobjectToActivateOnCompletion", done),
            ("swipeDragItem", brush), ("resetSwipeOnComplete", true));
        Host.Frame();

        Swipe(-1, -1, 1, 1); // a bare finger over the hair
        Assert.False(rounds[0].activeSelf);

        // A single drag with the brush held is expected to finish both rounds, playing Brush1 then
        // Brush2.
        Swipe(-4, 0, 2, 0);
        Host.Frame();
        Assert.True(rounds[0].activeSelf && rounds[1].activeSelf && done.activeSelf);
        Assert.Equal(new[] { "Brush1", "Brush2" }, played);
    }

    [Fact]
    public void HairBrushChangesHairEachRoundAndCompletes()
    {
        // Three hair and brush stages and two unicorn frames.
        Sprite[] hair = { Pic(), Pic(), Pic() }, brushes = { Pic(), Pic(), Pic() }, unicornFrames = { Pic(), Pic() };
        var head = Box("Head", 0, 0, 4);
        var hairRenderer = head.AddComponent<SpriteRenderer>();
        var swipe = Add<MultiConditionalSwipe>(head, ("conditions", new Swipe[] { Add<AreaSwipe>(head, ("area", head.GetComponent<Collider2D>())) }));
        var brush = Grip(Box("Brush", -4, 0));
        var brushRenderer = brush.gameObject.AddComponent<SpriteRenderer>();
        var unicorn = new GameObject("Unicorn").AddComponent<SpriteRenderer>();
        var sparkles = new GameObject("Sparkles").AddComponent<ParticleSystem>();
        var completer = Hidden("Completer");
        Board<HairBrushGame>(("hairStages", hair), ("hairSpriteRenderer", hairRenderer), ("unicornAnimation", unicornFrames), ("unicorn", unicorn),
            ("brushStages", brushes), ("brush", brushRenderer), ("brushDraggable", brush),
            ("multiConditionalSwipe", swipe), ("swipesPerRound", 2), ("gameboardCompleter", completer), ("sparkles", sparkles),
            ("sparkleSound", Sound()), ("hairChangeSound", Sound()));
        Host.Frame();

        // One brush drag over the head is expected to reach the last stage, index 2, with
        // swipesPerRound at 2.
        Swipe(-4, 0, 2, 0);
        Assert.Same(hair[2], hairRenderer.sprite);
        Assert.Same(brushes[2], brushRenderer.sprite);
        Assert.True(completer.activeSelf && sparkles.isPlaying);
        // While sparkling, the unicorn shows frame 1, and 2.5 s later it is back on frame 0.
        Assert.Same(unicornFrames[1], unicorn.sprite);
        Host.Run(2.5f);
        Assert.Same(unicornFrames[0], unicorn.sprite);
    }

    [Fact]
    public void PaintGameColoursEachShapeWithTheAskedColourOnly()
    {
        var painter = Character("Paint", Done);
        var shapes = new[] { Box("Shape", -2, 2).AddComponent<SpriteRenderer>(), Box("Shape", 2, 2).AddComponent<SpriteRenderer>() };
        var ask = new GameObject("Ask").AddComponent<SpriteRenderer>();
        var completer = Hidden("Completer");
        Sprite[] asks = { Pic(), Pic() };
        // colorDevider 2 halves the palette colour that is shown as the ask.
        var game = Board<PaintGame>(("orderedspriteRenderers", shapes), ("askItemRenderer", ask), ("askItemSprites", asks), ("colorDevider", 2f),
            ("animationController", painter), ("onPaintAnimation", "Paint"), ("onCompletionAnimation", Done), ("gameboardCompleter", completer));
        Color[] colours = { Color.red, Color.yellow, Color.green, Color.blue };
        // Four pots sit at x -4.5, -1.5, 1.5 and 4.5 on y=-3. The colour index is i, and each pot
        // refers back to the game.
        var pots = colours.Select((c, i) => Add<PaintElement>(Grip(Box("Pot", -4.5f + 3 * i, -3)).gameObject, ("colorEnum", i), ("distance", 1f), ("paintGame", game))).ToArray();
        // The element list is set after the pots exist, because each pot needs the game reference
        // first.
        Host.Set(game, "elements", pots);
        Host.Frame();

        for (int round = 0; round < 2; round++)
        {
            Assert.Same(asks[round], ask.sprite);
            Color asked = ask.color;
            // This finds the palette entry whose halved RGB equals the ask. For example, red
            // (1,0,0,1) gives (0.5,0,0,1).
            int right = System.Array.FindIndex(colours, c => new Color(c.r / 2, c.g / 2, c.b / 2, c.a) == asked);
            Vector3 to = shapes[round].transform.position;
            if (round == 0)
            {
                // The wrong pot is the next one around. For example, right=3 gives pot 0.
                Vector3 wrong = pots[(right + 1) % 4].transform.position;
                Swipe(wrong.x, wrong.y, to.x, to.y);
                Assert.Equal(Color.white, shapes[0].color);
                // The wrong pot is dragged back so it no longer sits on the shape.
                Swipe(to.x, to.y, wrong.x, wrong.y);
            }
            Vector3 from = pots[right].transform.position;
            Swipe(from.x, from.y, to.x, to.y);
            Assert.Equal(asked, shapes[round].color);
        }
        Host.Run(0.2f);
        Assert.True(completer.activeSelf);
        Assert.All(pots, p => Assert.False(p.enabled));
        // Distinct is used because Paint can start more than once, once per coloured shape.
        Assert.Equal(new[] { "Paint", Done }, played.Distinct());
        Assert.Equal(10, Balloons);
    }

    [Fact]
    public void OrderedDragAsksForEachItemInTurnAndCompletes()
    {
        var chef = Character(Done);
        var pot = Box("Pot", 0, 2).AddComponent<SpriteRenderer>();
        var lid = new GameObject("Lid").AddComponent<SpriteRenderer>();
        Sprite[] changes = { Pic(), Pic(), Pic(), Pic() }, wanted = { Pic(), Pic() };
        var bubble = new GameObject("Bubble");
        var cloud = new GameObject("Cloud").AddComponent<SpriteRenderer>();
        cloud.transform.SetParent(bubble.transform);
        var game = Board<OrderedDragGame>(("spriteRenderers", new[] { pot, lid }), ("spritesToChangeTo", changes), ("itemRequiredCloud", cloud),
            ("animationController", chef), ("key", Done));
        var items = new List<GameObject> { Box("Item", -3, -3), Box("Item", 3, -3) };
        // Elements need the game reference, so the lists are set after Board.
        Host.Set(game, "orderedDragElements", items.Select(it => Add<OrderedDragElement>(it, ("draggable", Grip(it)), ("orderedDragGame", game), ("maxDistanceFromTarget", 1f))).ToList());
        Host.Set(game, "items", items.ToList());
        Host.Set(game, "itemSprites", wanted.ToList());
        Host.Frame();

        // Only one item is offered at a time, and the cloud shows the sprite at that item's index.
        var first = items.Single(it => it.activeSelf);
        Assert.Same(wanted[items.IndexOf(first)], cloud.sprite);
        Vector3 start = first.transform.position;
        Swipe(start.x, start.y, 3, 0); // dropped away from the pot: it slides back
        Host.Run(1f);
        // After one second the item is back within 0.1 of where it started.
        Assert.InRange(Vector3.Distance(start, first.transform.position), 0, 0.1f);

        Swipe(start.x, start.y, 0, 2);
        // Dropping it on the pot at (0,2) destroys the item, so the Unity null check passes.
        Assert.True(first == null);
        var second = items.Single(it => it != null && it.activeSelf);
        Assert.Same(wanted[items.IndexOf(second)], cloud.sprite);
        Assert.Same(changes[0], pot.sprite);

        Swipe(second.transform.position.x, second.transform.position.y, 0, 2);
        Host.Run(0.2f);
        Assert.True(bubble == null);
        // Four change sprites serve two renderers across two items. The first drop sets pot to
        // changes[0] and the last leaves lid at changes[3].
        Assert.Same(changes[3], lid.sprite);
        Assert.Equal(10, Balloons);
    }

    [Fact]
    public void TreasureChestOpensAfterKeysTappedPlanksMovedAndKeysDropped()
    {
        var chest = Character("Open", Done);
        var chestArea = Box("Chest", 5, 0, 2).GetComponent<Collider2D>();
        // The chest, the plank and the key start untouchable, and their colliders are enabled as
        // the board advances.
        chestArea.enabled = false;
        var keySprite = Pic();
        var tapKeys = new List<TapKey>();
        for (int i = 0; i < 2; i++)
        {
            var key = Box("Tap Key", -5 + 2 * i, 3);
            tapKeys.Add(Add<TapKey>(key, ("tapArea", key.GetComponent<Collider2D>()), ("convertToWorldPoint", true)));
        }
        var plank = Box("Plank", 0, -1, 2);
        plank.GetComponent<Collider2D>().enabled = false;
        // The plank counts as removed once it is dragged one unit from its spot.
        var spot = Add<SpotChecker>(plank, ("rangeTillRemoved", 1), ("myDraggable", Grip(plank)));
        var containers = new[] { new GameObject("Slot").AddComponent<SpriteRenderer>(), new GameObject("Slot").AddComponent<SpriteRenderer>() };
        var keyArea = Box("Key", -5, -3).GetComponent<Collider2D>();
        keyArea.enabled = false;
        var dropKey = Add<DraggableKey>(keyArea.gameObject, ("tapArea", keyArea), ("convertToWorldPoint", true), ("chestTransform", chestArea.transform));
        Board<Gameboard16>(("chestCollider", chestArea), ("animationController", chest), ("keySprite", keySprite),
            ("delay", 1), ("chestAnimationKeys", new[] { "Open", Done }), ("tapKeys", tapKeys.ToList()), ("draggableContainerKeys", new List<DraggableKey> { dropKey }),
            ("spotCheckers", new List<SpotChecker> { spot }), ("plankColliders", new[] { plank.GetComponent<Collider2D>() }), ("keyContainers", containers),
            ("keyContainerColliders", new[] { keyArea }));
        Host.Frame();

        Swipe(0, -1, 0, -4); // the plank is fixed until both keys are found
        Assert.Equal(new Vector3(0, -1, 0), plank.transform.position);
        // Tapping the first key hides it and fills the first container with the key sprite.
        Host.Tap(ScreenAt(-5, 3));
        Assert.False(tapKeys[0].gameObject.activeSelf);
        Assert.Same(keySprite, containers[0].sprite);
        Swipe(-5, -3, 5, 0); // the keys stay put while the plank covers them
        Assert.Equal(new Vector3(-5, -3, 0), dropKey.transform.position);
        Host.Tap(ScreenAt(-3, 3));
        Assert.Same(keySprite, containers[1].sprite);

        // With both keys found, the plank can move, and moving it enables the chest collider.
        Swipe(0, -1, 0, -4);
        Assert.True(chestArea.enabled);
        // The key is dragged onto the chest at (5,0) and disappears.
        Swipe(-5, -3, 5, 0);
        Assert.False(dropKey.gameObject.activeSelf);
        // Open starts at once, and the completion clip follows after the one-second delay.
        Host.Run(0.5f);
        Assert.Equal(new[] { "Open" }, played);
        Host.Run(1f);
        Assert.Equal(new[] { "Open", Done }, played);
        Assert.Equal(10, Balloons);
    }

    [Fact]
    public void FindGameShowsANewObjectEachRoundAndCompletesOnce()
    {
        var bears = Enumerable.Range(0, 3).Select(i => Hidden("Bear")).ToList();
        // These functions have no local buses, so completion is observed through GlobalEvents
        // instead of played.
        var functions = Add<GeneralGameboardFunctions>(new GameObject("Functions"), ("localEvents", new LocalEvents[0]));
        int completions = 0;
        GlobalEvents.AddListener<GameboardCompletionEvent>(e => completions++);
        Board<FindObjectTapGame>(("roundsToComplete", 2), ("generalGameboardFunctions", functions), ("mrBears", bears.ToList()));
        Host.Frame();

        var found = new HashSet<GameObject>();
        for (int round = 0; round < 2; round++)
        {
            var shown = bears.Single(b => b.activeSelf);
            // HashSet.Add returns false for a bear that was already shown, so each round must show
            // a new one.
            Assert.True(found.Add(shown));
            shown.SetActive(false); // found: the bear hides
            Host.Frame();
        }
        Host.Run(0.5f);
        // Completion is raised exactly once after the two rounds.
        Assert.Equal(1, completions);
        Assert.DoesNotContain(bears, b => b.activeSelf);
    }

    [Fact]
    public void CheckForObjectsCompletesWhenAllAreActivatedOrAllDisabled()
    {
        // The same flow runs once waiting for activation and once waiting for deactivation.
        foreach (bool disabledInstead in new[] { false, true })
        {
            // played is shared across passes, and each pass's new Character also replaces events.
            played.Clear();
            var girl = Character(Done);
            var stars = Enumerable.Range(0, 3).Select(i => new GameObject("Star")).ToList();
            // Every star starts in the state opposite to the one the board waits for.
            stars.ForEach(star => star.SetActive(disabledInstead));
            var prize = Hidden("Prize");
            Board<CheckForObjectsActivated>(("objects", stars.ToList()), ("animationController", girl), ("completeAnimation", Done),
                ("completionDelay", 1), ("soundOnComplete", Sound()), ("checkDisabledInstead", disabledInstead), ("enableOnComplete", prize));
            // Two of the three stars reach the target state, which is not enough to complete after
            // two seconds.
            stars[0].SetActive(!disabledInstead);
            stars[2].SetActive(!disabledInstead);
            Host.Run(2f);
            Assert.Empty(played);

            stars[1].SetActive(!disabledInstead);
            Host.Run(0.5f);
            Assert.Empty(played);
            // The prize appears at once, while the completion clip waits for the one-second delay.
            Assert.True(prize.activeSelf);
            Host.Run(1f);
            Assert.Equal(new[] { Done }, played);
        }
    }
}
