/*
 * Exercises taps, buttons, swipes and out-of-bounds dragging with simulated touches, mouse presses
 * and key presses. InputTest supplies a Spine-backed AnimationController, one-second sounds and
 * listeners that record tap and release events by target name. Playback is read back by finding a
 * playing AudioSource or the controller's current entry. Swipe tests give touch positions as pixel
 * offsets from a fixed screen point. The other tests aim at world points through ScreenAt.
 */
using System.Collections.Generic;
using System.Linq;
using Alverix;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Xunit;
using Button = Utils.Button;

/// <summary>Helpers for the input groups: a Spine-backed AnimationController and sounds.</summary>
public abstract class InputTest : EngineTest
{
    protected readonly List<string> events = new List<string>();

    protected static AnimationController Anim(GameObject go, SkeletonData data, params string[] clips)
    {
        // With no data given, a fresh SkeletonData is made. Each clip is added to it and gets a
        // child AnimationEntry whose animation and key are both the clip name, so Playing reports
        // clip names.
        data = data ?? new SkeletonData();
        var entries = new List<AnimationEntry>();
        foreach (string clip in clips)
        {
            data.AddAnimation(clip, 1);
            var entry = new GameObject(clip);
            entry.transform.SetParent(go.transform);
            entries.Add(Add<AnimationEntry>(entry, ("spineAnimation", clip), ("key", clip)));
        }
        // The skeleton is added before the controller so the controller can be handed it.
        var skeleton = Add<SkeletonAnimation>(go, ("skeletonDataAsset", new SkeletonDataAsset(data)));
        return Add<AnimationController>(go, ("skeletonAnimation", skeleton), ("eventDispatcher", go.AddComponent<LocalEvents>()), ("animations", entries));
    }

    /// <summary>Key of the entry Spine last started on the controller.</summary>
    protected static string Playing(AnimationController controller) => Host.Get<AnimationEntry>(controller, "current")?.Key;

    /// <summary>
    /// 44100 samples at 44100 Hz on one channel make each sound last one second.
    /// </summary>
    protected static AudioAsset Sound(string name) => Host.Asset<AudioAsset>(("audioClip", AudioClip.Create(name, 44100, 1, 44100, false)));

    /// <summary>
    /// True when any AudioSource in the scene is playing this sound's clip.
    /// </summary>
    protected static bool Playing(AudioAsset sound) => Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.clip == sound.AudioClip);

    protected static Collider2D Area(GameObject go) => go.GetComponent<BoxCollider2D>();

    protected void Listen()
    {
        // Records each global tap and release as text with the target's name, for comparing whole
        // sequences.
        GlobalEvents.AddListener<TapEvent>(e => events.Add("tap " + e.Target.name));
        GlobalEvents.AddListener<TapReleasedEvent>(e => events.Add("released " + e.Target.name));
    }
}

public class TapTests : InputTest
{
    [Fact]
    public void NonAnimationTapSwitchesObjectsOnATapInsideItsAreaOnly()
    {
        var shown = new GameObject("Shown");
        shown.SetActive(false);
        var hidden = new GameObject("Hidden");
        var anim = Anim(new GameObject("Character"), null, "wave");
        var go = Box("Tap", 0, 0);
        Add<NonAnimationTap>(go, ("tapArea", Area(go)), ("convertToWorldPoint", true), ("animationController", anim), ("tapAnimation", "wave"),
            ("objectsToEnable", new[] { shown }), ("objectsToDisable", new[] { hidden }));
        Listen();
        Host.Frame();

        // (2, 0) lies outside the unit box spanning -0.5 to 0.5, so nothing fires and nothing
        // switches.
        Host.Tap(ScreenAt(2, 0));
        Assert.Empty(events);
        Assert.False(shown.activeSelf);
        Assert.Null(Playing(anim));

        // (0.3, -0.3) is inside: tap then release fire, the objects switch, and wave plays.
        Host.Tap(ScreenAt(0.3f, -0.3f));
        Assert.Equal(new[] { "tap Tap", "released Tap" }, events);
        Assert.True(shown.activeSelf);
        Assert.False(hidden.activeSelf);
        Assert.Equal("wave", Playing(anim));
    }

    [Fact]
    public void ATapBeginsOnlyInsideAnEnabledAreaAndEndsWhereverItIsLifted()
    {
        var go = Box("Tap", 0, 0);
        var tap = Add<Tap>(go, ("tapArea", Area(go)), ("convertToWorldPoint", true));
        // This box has no convertToWorldPoint, so its area is compared with screen pixels. Centred
        // at (100, 100) with size 50, it spans 75 to 125, which contains (110, 90).
        var ui = Box("UI", 100, 100, 50);
        Add<Tap>(ui, ("tapArea", Area(ui)));
        Listen();
        Host.Frame();

        // A touch that begins inside fires the release even when lifted at (3, 0), outside the
        // area.
        Host.Drag(ScreenAt(0, 0), ScreenAt(3, 0));
        Assert.Equal(new[] { "tap Tap", "released Tap" }, events);
        events.Clear();

        // A touch that only ends inside fires nothing, and neither does a tap on a disabled
        // collider or a disabled Tap.
        Host.Drag(ScreenAt(3, 0), ScreenAt(0, 0));
        Area(go).enabled = false;
        Host.Tap(ScreenAt(0, 0));
        Area(go).enabled = true;
        tap.enabled = false;
        Host.Tap(ScreenAt(0, 0));
        Assert.Empty(events);

        tap.enabled = true;
        // A mouse press and release over the area counts as a tap.
        Host.Mouse(ScreenAt(0, 0), true);
        Host.Frame();
        Host.Mouse(ScreenAt(0, 0), false);
        Host.Frame();
        Host.Tap(new Vector2(110, 90));
        Assert.Equal(new[] { "tap Tap", "released Tap", "tap UI", "released UI" }, events);
    }

    [Fact]
    public void RandomAnimationColorAndSlotTapsRespondToTheirTaps()
    {
        var data = new SkeletonData();
        // Slot hat can show either the cap or the crown attachment.
        data.AddSlot("hat", "cap", "crown");
        var character = new GameObject("Character");
        var anim = Anim(character, data, "jump", "spin");
        var changer = Add<SlotsChanger>(character, ("mySkeletonAnimation", character.GetComponent<SkeletonAnimation>()), ("myAnimController", anim));
        var random = Box("Random", -2, 0);
        Add<PlayRandomAnimationOnTap>(random, ("tapArea", Area(random)), ("convertToWorldPoint", true), ("animationController", anim), ("animations", new[] { "jump", "spin" }));
        var renderer = new GameObject("Sprite").AddComponent<SpriteRenderer>();
        var color = Box("Color", 0, 0);
        Add<ColorOnTap>(color, ("tapArea", Area(color)), ("convertToWorldPoint", true), ("sprtRenderer", new[] { renderer }));
        var next = new GameObject("Next").AddComponent<Tap>();
        next.enabled = false;
        var slot = Box("Slot", 2, 0);
        var slotTap = Add<ChangeSlotTap>(slot, ("tapArea", Area(slot)), ("convertToWorldPoint", true), ("slotChanger", changer), ("spineSlot", "hat"),
            ("spineAttachment", "crown"), ("scriptToActivate", next), ("delay", 0.5f));
        Host.Frame();

        var played = new HashSet<string>();
        // Twenty random taps collect the clips played; both clips show up.
        for (int i = 0; i < 20; i++)
        {
            Host.Tap(ScreenAt(-2, 0));
            played.Add(Playing(anim));
        }
        Assert.Equal(new[] { "jump", "spin" }, played.OrderBy(p => p));

        // The renderer turns mid-grey while the touch is held and white again on release.
        Host.Touch(ScreenAt(0, 0), TouchPhase.Began);
        Host.Frame();
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), renderer.color);
        Host.Touch(ScreenAt(0, 0), TouchPhase.Ended);
        Host.Frame();
        Assert.Equal(Color.white, renderer.color);

        // The tap disables the slot's collider until the 0.5 s delay ends. Then the crown is on
        // hat, the next Tap is enabled and this component is disabled.
        Host.Tap(ScreenAt(2, 0));
        Assert.False(Area(slot).enabled);
        Host.Run(0.5f);
        Assert.True(Area(slot).enabled);
        Assert.Equal("crown", character.GetComponent<SkeletonAnimation>().Skeleton.FindSlot("hat").Attachment.Name);
        Assert.True(next.enabled);
        Assert.False(slotTap.enabled);
    }
}

public class ButtonTests : InputTest
{
    [Fact]
    public void ButtonClicksOnAReleaseWithinItsWiggleRoomWithPressAndReleaseSounds()
    {
        AudioAsset press = Sound("press"), release = Sound("release");
        var go = Box("Button", 0, 0);
        var button = Add<Button>(go, ("area", Area(go)), ("pressAudio", press), ("releaseAudio", release));
        int clicks = 0;
        button.onClickedEvent += () => clicks++;
        Host.Frame();

        // The press sound starts as the touch begins.
        Host.Touch(ScreenAt(0, 0), TouchPhase.Began);
        Host.Frame();
        Assert.True(Playing(press));
        Host.Touch(ScreenAt(0.1f, 0), TouchPhase.Moved);
        Host.Frame();
        // A release 0.1 units from the press still clicks, starts the release sound and stops the
        // press sound.
        Host.Touch(ScreenAt(0.1f, 0), TouchPhase.Ended);
        Host.Frame();
        Assert.Equal(1, clicks);
        Assert.True(Playing(release));
        Assert.False(Playing(press));

        // A 0.3-unit drag or a tap outside does not click, so the wiggle room lies between 0.1 and
        // 0.3 world units.
        Host.Drag(ScreenAt(0, 0), ScreenAt(0.3f, 0), 3);
        Host.Tap(ScreenAt(2, 0));
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void ButtonSubclassesActOnClick()
    {
        var panel = new GameObject("Panel");
        panel.SetActive(false);
        var web = new GameObject("Web");
        var view = web.AddComponent<WebViewObject>();
        var bar = new GameObject("Bar");
        var component = Add<WebViewComponent>(web, ("webViewObject", view), ("URL", "http://start.example/"), ("topBar", bar.transform));
        // Places each button on its own box at x and adds that box as its area after the given
        // fields.
        Button Make<T>(string name, float x, params (string, object)[] fields) where T : Button
        {
            var go = Box(name, x, 0);
            return Add<T>(go, fields.Append(("area", Area(go))).ToArray());
        }
        Make<EnableOnButton>("Enable", -4, ("enableOnTap", panel), ("enable", true));
        Make<EventSenderButton>("Sender", -2, ("event", typeof(GoToGameOne_OneEvent).FullName));
        Make<EventSenderButton>("Broken", 0, ("event", "NoSuchEvent"));
        Make<CarouselButton>("Carousel", 2, ("webviewComp", component), ("carouselUrl", "http://apps.example/more/"));
        Make<WebViewButton>("Close", 4, ("webview", component));
        GlobalEvents.AddListener<GoToGameOne_OneEvent>(e => events.Add("sent"));
        GlobalEvents.AddListener<WebViewEvent>(e => events.Add(e.Key));
        // The first frame already loads the carousel address into the web view.
        Host.Frame();
        Assert.Equal("http://apps.example/more/", view.Url);

        Host.Tap(ScreenAt(-4, 0));
        Assert.True(panel.activeSelf);
        Host.Tap(ScreenAt(-2, 0));
        // A name that resolves to no event type throws, and the host logs the exception.
        Host.Tap(ScreenAt(0, 0));
        Assert.Contains("Exception: InvalidOperationException: [EventSenderButton] No type found for event: NoSuchEvent", logs);
        // The carousel button shows the view and its top bar; the close button hides both.
        Host.Tap(ScreenAt(2, 0));
        Assert.True(view.GetVisibility() && bar.activeSelf);
        Host.Tap(ScreenAt(4, 0));
        Assert.False(view.GetVisibility() || bar.activeSelf);
        Host.Tap(ScreenAt(2, 0));
        // Escape closes a view the carousel opened. The recorded sequence shows each open and
        // close raising one WebViewEvent.
        Host.PressKey(KeyCode.Escape);
        Assert.False(view.GetVisibility());
        Assert.Equal(new[] { "sent", "Open", "Closed", "Open", "Closed" }, events);
    }

    [Fact]
    public void ParentalLockLetsTheClickThroughOnlyAfterTheCorrectAnswer()
    {
        var ui = new GameObject("LockUI");
        ui.SetActive(false);
        var input = new GameObject("Input").AddComponent<Text>();
        var question = new GameObject("Question").AddComponent<Text>();
        var parentalLock = Add<ParentalLock>(new GameObject("Lock"), ("parentalUI", ui), ("inputField", input), ("questionText", question));
        var go = Box("Settings", 0, 0);
        var button = Add<Button>(go, ("area", Area(go)), ("parentalLock", parentalLock));
        Host.Set(parentalLock, "buttons", new[] { button });
        int clicks = 0;
        button.onClickedEvent += () => clicks++;
        Host.Frame();

        // A locked button does not click. It shows the lock UI and disables itself until the right
        // answer.
        Host.Tap(ScreenAt(0, 0));
        Assert.Equal(0, clicks);
        Assert.True(ui.activeSelf);
        Assert.False(button.enabled);
        // The question reads as numbers joined by " + ", so summing the parts gives the answer.
        // For example, 3 + 4 gives 7.
        int answer = question.text.Split(" + ").Sum(int.Parse);

        // A wrong digit logs an error. DeleteLast then leaves the input empty again.
        parentalLock.CheckAnswer(0);
        Assert.Contains("[ParentalLock] Answer is incorrect", logs);
        parentalLock.DeleteLast();
        Assert.Equal("", input.text);
        // The answer is entered one digit at a time (12 as 1, then 2). The last digit lets the
        // held click through, hides the UI and re-enables the button.
        foreach (char digit in answer.ToString())
        {
            parentalLock.CheckAnswer(digit - '0');
        }
        Assert.Equal(1, clicks);
        Assert.False(ui.activeSelf);
        Assert.True(button.enabled);
    }
}

public class SwipeTests : InputTest
{
    /// <summary>
    /// Screen pixel that every swipe offset is measured from.
    /// </summary>
    static readonly Vector2 Start = new Vector2(500, 300);

    static void Move(Vector2 offset, TouchPhase phase = TouchPhase.Moved)
    {
        Host.Touch(Start + offset, phase);
        Host.Frame();
    }

    [Fact]
    public void DirectionalAndDistanceSwipesValidateAFingerMovement()
    {
        var swish = Sound("swish");
        var north = Add<DirectionalSwipe>(new GameObject("North"), ("epsilon", 0.1f));
        var northEast = Add<DirectionalSwipe>(new GameObject("North East"), ("epsilon", 0.1f), ("direction", 1));
        var distance = Add<DistanceSwipe>(new GameObject("Distance"), ("distance", 50f), ("audioAsset", swish));
        Host.Frame();

        Move(Vector2.zero, TouchPhase.Began);
        // 40 pixels straight up satisfy the north swipe but not the 50-pixel distance swipe, so no
        // sound yet.
        Move(new Vector2(0, 40));
        Assert.True(north.SwipeValid);
        Assert.False(distance.SwipeValid);
        Assert.False(Playing(swish));

        // At 120 pixels up both hold, and the distance swipe starts its sound.
        Move(new Vector2(0, 120));
        Assert.True(north.SwipeValid);
        Assert.True(distance.SwipeValid);
        Assert.True(Playing(swish));

        // Moving sideways to (60, 120) breaks north while distance stays valid. The next move,
        // (40, 40) from that point, is diagonal and satisfies the north-east swipe.
        Move(new Vector2(60, 120));
        Assert.False(north.SwipeValid);
        Assert.True(distance.SwipeValid);
        Move(new Vector2(100, 160));
        Assert.True(northEast.SwipeValid);

        // Lifting the finger clears both, as a cancel does below.
        Move(new Vector2(100, 160), TouchPhase.Ended);
        Assert.False(north.SwipeValid);
        Assert.False(distance.SwipeValid);

        // A touch the system cancels ends the swipe as lifting the finger does.
        Move(Vector2.zero, TouchPhase.Began);
        Move(new Vector2(0, 40));
        Assert.True(north.SwipeValid);
        Move(new Vector2(0, 40), TouchPhase.Canceled);
        Host.Frame();
        Assert.False(north.SwipeValid);
        Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void VelocityCrabAreaAndDraggableSwipesFollowTheirOwnConditions()
    {
        var velocity = Add<VelocitySwipe>(new GameObject("Velocity"), ("velocity", new Vector2(20, 0)));
        var crab = Add<CrabDistanceSwipe>(new GameObject("Crab"), ("distance", 5f), ("audioAsset", Sound("click")));
        var areaBox = Box("Area", 0, 0);
        var area = Add<AreaSwipe>(areaBox, ("area", Area(areaBox)));
        var piece = Box("Piece", 0, 0);
        var draggable = Add<Draggable>(piece, ("tapArea", Area(piece)), ("convertToWorldPoint", true));
        var dragged = Add<DraggableSwipe>(new GameObject("Dragged"), ("draggable", draggable));
        Host.Frame();
        // Offset that makes the swipe start at the world origin, over the area box and the piece.
        Vector2 origin = ScreenAt(0, 0) - Start;

        Move(origin, TouchPhase.Began);
        Move(origin + new Vector2(30, 0));
        // After a 30-pixel move right, all four hold.
        Assert.Equal(new[] { true, true, true, true }, new[] { velocity.SwipeValid, crab.SwipeValid, area.SwipeValid, dragged.SwipeValid });
        Move(origin + new Vector2(35, 0));
        // A further 5 pixels fails velocity (20, 0) and the crab distance of 5, while area and
        // draggable still hold.
        Assert.Equal(new[] { false, false, true, true }, new[] { velocity.SwipeValid, crab.SwipeValid, area.SwipeValid, dragged.SwipeValid });
        Move(origin + new Vector2(75, 0));
        // A further 40 pixels satisfies velocity again. The touch has left the area box, and the
        // piece is still being dragged.
        Assert.Equal(new[] { true, false, false, true }, new[] { velocity.SwipeValid, crab.SwipeValid, area.SwipeValid, dragged.SwipeValid });
        Move(origin + new Vector2(75, 0), TouchPhase.Ended);

        // A swipe that starts off the piece is valid for the crab swipe but not for the draggable
        // swipe.
        Move(Vector2.zero, TouchPhase.Began);
        Move(new Vector2(0, 30));
        Assert.True(crab.SwipeValid);
        Assert.False(dragged.SwipeValid);
    }

    [Fact]
    public void MultiConditionalSwipePlaysItsAnimationOnceAllEnabledConditionsHold()
    {
        var north = Add<DirectionalSwipe>(new GameObject("North"), ("epsilon", 0.1f));
        var fast = Add<VelocitySwipe>(new GameObject("Fast"), ("velocity", new Vector2(0, 20)));
        var off = Add<VelocitySwipe>(new GameObject("Off"), ("velocity", new Vector2(500, 500)));
        // A disabled condition is left out; its huge velocity would otherwise never be met.
        off.enabled = false;
        var go = new GameObject("Multi");
        var anim = Anim(go, null, "cheer");
        var multi = Add<PlayAnimationOnMultiConditionalSwipe>(go, ("conditions", new Swipe[] { north, fast, off }), ("animationController", anim),
            ("animations", new[] { "cheer" }), ("disableAfterSwipe", true));
        int valid = 0;
        multi.onSwipeValid += () => valid++;
        Host.Frame();

        Move(Vector2.zero, TouchPhase.Began);
        // 10 pixels up does not yet satisfy every enabled condition.
        Move(new Vector2(0, 10));
        Host.Frame();
        Assert.Equal(0, valid);
        Assert.Null(Playing(anim));

        Move(new Vector2(0, 40));
        Host.Frame();
        // After 40 and 80 pixels up, all enabled conditions hold. The swipe fires once, plays
        // cheer and, with disableAfterSwipe, disables itself.
        Move(new Vector2(0, 80));
        Assert.Equal(1, valid);
        Assert.Equal("cheer", Playing(anim));
        Assert.False(multi.enabled);

        // Kept enabled with no conditions it swipes every frame, past its one animation.
        Add<PlayAnimationOnMultiConditionalSwipe>(new GameObject("Again"), ("conditions", new Swipe[0]), ("animationController", anim), ("animations", new[] { "cheer" }));
        Host.Frame();
        Host.Frame();
        Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
    }
}

public class OutOfBoundsTests : InputTest
{
    [Fact]
    public void DraggingEveryPieceOutOfBoundsCompletesTheGame()
    {
        var done = new GameObject("Done");
        done.SetActive(false);
        var anim = Anim(new GameObject("Board"), null, "win");
        // Each piece may move within (-4, -3) to (4, 3). Pushed outside, it leaves the screen at
        // speed 5.
        DraggableOutOfBounds Piece(string name, float x)
        {
            var go = Box(name, x, 0);
            return Add<DraggableOutOfBounds>(go, ("tapArea", Area(go)), ("convertToWorldPoint", true), ("boundsTopRight", new Vector2(4, 3)),
                ("boundsBottomLeft", new Vector2(-4, -3)), ("goOutOfScreen", true), ("outOfBoundMovementSpeed", 5f));
        }
        var left = Piece("Left", -1);
        var right = Piece("Right", 1);
        Add<OutOfBoundsGame>(new GameObject("Game"), ("draggableOutOfBounds", new List<DraggableOutOfBounds> { left, right }),
            ("animationController", anim), ("completionAnimation", "win"), ("activateOnCompletion", done));
        Host.Frame();

        // (-3, 2) is inside the bounds, so the left piece stays near x -3 and keeps its collider.
        Host.Drag(ScreenAt(-1, 0), ScreenAt(-3, 2));
        Host.Run(0.5f);
        Assert.InRange(left.transform.position.x, -3.1f, -2.5f);
        Assert.True(Area(left.gameObject).enabled);

        // (4.5, 0) is past the right bound: the drag ends and the collider turns off. At speed 5
        // the piece moves at least 2 of a possible 2.5 units in 0.5 s.
        Host.Drag(ScreenAt(1, 0), ScreenAt(4.5f, 0));
        Assert.False(right.IsDragging);
        Assert.False(Area(right.gameObject).enabled);
        float x = right.transform.position.x;
        Host.Run(0.5f);
        Assert.True(right.transform.position.x > x + 2);
        Assert.False(done.activeSelf);

        // Dragging the left piece to y 3.5 puts every piece out, which activates Done and plays
        // win.
        Host.Drag(ScreenAt(-3, 2), ScreenAt(-3, 3.5f));
        Assert.True(done.activeSelf);
        Assert.Equal("win", Playing(anim));
    }
}
