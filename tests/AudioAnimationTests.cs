/*
 * Exercises audio channels, sound settings, Spine animation controllers and sprite animations by
 * building scenes from components in code, advancing the host clock and asserting on what plays.
 * The helpers create inactive GameObjects so the fields Add sets are in place before Awake, and
 * activate them afterwards. Controller ties a SkeletonAnimation, a LocalEvents dispatcher and
 * AnimationEntry children together on one object. Playing and Current read the scene back: the
 * sorted names of playing clips, and the key of the entry the controller last started. Every clip
 * made by Clips lasts half a second, and most timing asserts depend on that length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alverix;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Audio;
using Utils;
using Xunit;
using Object = UnityEngine.Object;

public class AudioAnimationTests : EngineTest
{
    /// <summary>
    /// Clip length is samples over rate: 44100 * seconds samples at 44100 Hz mono, so seconds 10
    /// gives 441000 samples, a ten-second clip. The clip's name is what Playing reports.
    /// </summary>
    static AudioAsset Sound(string name, float seconds = 1) => Host.Asset<AudioAsset>(("audioClip", AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false)));

    /// <summary>
    /// Sorting by name lets asserts compare sets of playing clips, whichever AudioSource carries
    /// them; sources that exist but are stopped are left out.
    /// </summary>
    static List<string> Playing() => Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).OrderBy(n => n).ToList();

    /// <summary>
    /// Inactive from the start, so components added to it do not wake until the caller activates
    /// it.
    /// </summary>
    static GameObject Off(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>An AnimationEntry (clip named as its key by default) whose components are there before its Awake.</summary>
    static AnimationEntry Entry(string key, Action<GameObject> components = null, string clip = null)
    {
        var go = Off(key);
        // The callback runs while the object is still inactive, so these components are already on
        // it when the entry becomes active.
        components?.Invoke(go);
        var entry = Add<AnimationEntry>(go, ("key", key), ("spineAnimation", clip ?? key));
        go.SetActive(true);
        return entry;
    }

    static AnimationController Controller(SkeletonData data, params AnimationEntry[] entries)
    {
        var go = Off("Skeleton");
        // Wrapping the data in a new SkeletonDataAsset lets several controllers share one
        // SkeletonData, as the tests that reuse Clips do.
        var skeleton = Add<SkeletonAnimation>(go, ("skeletonDataAsset", new SkeletonDataAsset(data)));
        var controller = Add<AnimationController>(go, ("skeletonAnimation", skeleton), ("eventDispatcher", go.AddComponent<LocalEvents>()), ("animations", entries.ToList()));
        // The entries become children of the skeleton object, and the whole tree activates
        // together on the next line.
        foreach (var entry in entries) entry.transform.SetParent(go.transform);
        go.SetActive(true);
        return controller;
    }

    static SkeletonData Clips(params string[] names)
    {
        var data = new SkeletonData();
        // Every clip lasts 0.5 seconds, so an assert made after a total of 0.55 seconds sees a
        // clip completed.
        foreach (var name in names) data.AddAnimation(name, 0.5f);
        return data;
    }

    /// <summary>Key of the entry whose clip the skeleton last started.</summary>
    static string Current(AnimationController controller) => Host.Get<AnimationEntry>(controller, "current")?.Key;

    [Fact]
    public void SoundPlaysStopsByAssetAndStopsAllOnMainMenuEvent()
    {
        AudioAsset music = Sound("music", 10), click = Sound("click", 10);
        // The Screen prefab loops music and stops channels rather than disposing them. The state
        // machine's entry node brings the prefab up, so music is playing after 0.1 seconds.
        Host.Prefab("Screen", root =>
        {
            Add<PlaySoundOnEnable>(root, ("asset", music), ("loop", true));
            Add<DisposeChannels>(root, ("stopInsteadOfDispose", true));
        });
        var node = Host.Asset<Node>(("gameObjects", new[] { "Screen" }), ("entryPoint", true));
        Add<StateMachine>(new GameObject("State Machine"), ("stateCanvas", Host.Asset<StateCanvas>(("nodes", new List<Node> { node }))));
        Host.Run(0.1f);
        Assert.Equal(new[] { "music" }, Playing());

        // click claims a second channel, and music keeps its own.
        Add<PlaySoundOnEnable>(new GameObject("Fx"), ("asset", click));
        Assert.Equal(new[] { "click", "music" }, Playing());
        // StopSound, placed on another object, stops click by its asset and leaves music playing.
        Add<StopSound>(new GameObject("Hush"), ("disableThis", click));
        Assert.Equal(new[] { "music" }, Playing());

        // GoToMainMenuEvent reaches the Screen's DisposeChannels; with stopInsteadOfDispose set,
        // the test expects every source to stop but stay in the scene.
        GlobalEvents.Invoke(new GoToMainMenuEvent());
        Host.Frame();
        Assert.Empty(Playing());
        // StopAll released the claims: the next sound plays on a kept channel.
        Add<PlaySoundOnEnable>(new GameObject("Again"), ("asset", click));
        Assert.Equal(new[] { "click" }, Playing());
        // Two sources remain, the ones music and click used, so nothing was destroyed and no third
        // source was made.
        Assert.Equal(2, Object.FindObjectsOfType<AudioSource>().Length);
    }

    [Fact]
    public void ButtonDelayedAndBackgroundSoundsAndDisposedChannels()
    {
        // pop lasts half a second, so it has ended before the delayed sounds are checked.
        AudioAsset pop = Sound("pop", 0.5f), tune = Sound("tune", 10);
        var button = Add<ButtonSound>(new GameObject("Button"), ("pressAudio", pop));
        Host.Frame();
        button.PlaySound();
        Assert.Equal(new[] { "pop" }, Playing());

        Add<SoundAfterDelay>(new GameObject("Later"), ("asset", tune), ("delay", 1f));
        var cancelled = Add<SoundAfterDelay>(new GameObject("Cancelled"), ("asset", pop), ("delay", 0.5f));
        // Deactivating the object before its 0.5 second delay runs out keeps pop from playing.
        cancelled.gameObject.SetActive(false);
        // At 0.9 seconds the one-second delay has not elapsed; at 1.1 seconds it has.
        Host.Run(0.9f);
        Assert.Empty(Playing());
        Host.Run(0.2f);
        Assert.Equal(new[] { "tune" }, Playing());
        // The button's channel is free but claimed, so the delayed sound got a new one.
        Assert.Equal(2, Object.FindObjectsOfType<AudioSource>().Length);

        var dispatcher = new EventDispatcher();
        // The disposer is registered while inactive and enabled afterwards, so the dispatcher is
        // already set when it enables.
        var disposer = Add<DisposeChannels>(Off("Disposer"));
        disposer.RegisterEventDispatcher(dispatcher);
        disposer.gameObject.SetActive(true);
        Host.Frame();
        // Without stopInsteadOfDispose the event removes every AudioSource, the button's and the
        // delayed sound's alike.
        dispatcher.Invoke(new GoToGamesOneEvent());
        Host.Frame();
        Assert.Empty(Object.FindObjectsOfType<AudioSource>());
        // After disposal, a new press gets a fresh channel.
        button.PlaySound();
        Assert.Equal(new[] { "pop" }, Playing());
        // Disabling and re-enabling the disposer must keep it listening: the second event again
        // clears the new channel.
        disposer.gameObject.SetActive(false);
        disposer.gameObject.SetActive(true);
        dispatcher.Invoke(new GoToGamesOneEvent());
        Host.Frame();
        Assert.Empty(Object.FindObjectsOfType<AudioSource>());

        var source = new GameObject("Music").AddComponent<AudioSource>();
        source.clip = tune.AudioClip;
        var background = Add<BackGroudMusic>(source.gameObject, ("source", source));
        // A second StartMusic after two seconds must not restart the clip, so its time stays near
        // 2.
        background.StartMusic();
        Host.Run(2);
        background.StartMusic();
        Assert.True(source.time >= 1.9f);
        background.StopMusic();
        Assert.False(source.isPlaying);
    }

    /// <summary>
    /// GetFloat fails for a parameter the mixer never set, and 1 is returned then. That value
    /// differs from both 0 and -80, the levels the toggles use.
    /// </summary>
    static float Level(AudioMixer mixer, string name) => mixer.GetFloat(name, out float level) ? level : 1;

    [Fact]
    public void SoundSettingsToggleAndStartSetupRestores()
    {
        var mixer = new AudioMixer();
        var cross = Off("Cross");
        var music = Add<SoundSettings>(new GameObject("Music Toggle"), ("cross", cross), ("music", true), ("audioMixer", mixer));
        var sfx = Add<SoundSettings>(new GameObject("Sfx Toggle"), ("audioMixer", mixer));
        Host.Frame();
        // One toggle of each: the music cross shows, MusicVolume becomes 1 and both groups drop to
        // -80.
        music.ChangeSetting();
        sfx.ChangeSetting();
        Assert.Equal((true, 1), (cross.activeSelf, PlayerPrefs.GetInt("MusicVolume")));
        Assert.Equal((-80f, -80f), (Level(mixer, "MusicGroup"), Level(mixer, "SFXGroup")));
        // Toggling music back hides the cross, stores 0 and raises MusicGroup to 0.
        music.ChangeSetting();
        Assert.Equal((false, 0), (cross.activeSelf, PlayerPrefs.GetInt("MusicVolume")));
        Assert.Equal(0, Level(mixer, "MusicGroup"));

        var fresh = new AudioMixer();
        var sfxCross = Off("Sfx Cross");
        // SoundStartSetup applies the stored prefs to a fresh mixer. SFXVolume is still 1 from the
        // sfx toggle above, so SFXGroup is -80 and the restored toggle shows its cross. MusicGroup
        // stays unset and Level reports 1, although MusicVolume is 0.
        Add<SoundStartSetup>(new GameObject("Setup"), ("audioMixer", fresh));
        var restored = Add<SoundSettings>(new GameObject("Sfx Toggle 2"), ("cross", sfxCross), ("audioMixer", fresh));
        Host.Frame();
        Assert.Equal((-80f, 1f), (Level(fresh, "SFXGroup"), Level(fresh, "MusicGroup")));
        Assert.True(sfxCross.activeSelf);
        restored.ChangeSetting();
        Assert.Equal((false, 0), (sfxCross.activeSelf, PlayerPrefs.GetInt("SFXVolume")));
    }

    [Fact]
    public void PlayRaisesEntryComponentsThroughSkeletonClip()
    {
        GameObject hat = Off("Hat"), star = Off("Star");
        // Every component that reacts to the entry is added before the entry wakes. The key Wave
        // maps to the clip wave.
        var wave = Entry("Wave", go =>
        {
            Add<SendEventOnStart>(go, ("event", "waving"));
            Add<SendEventOnStop>(go, ("event", "waved"));
            Add<EnableOnStart>(go, ("objectsToActivate", new[] { hat }));
            Add<EnableOnStop>(go, ("objectsToActivate", new[] { hat }), ("enabledBool", false));
            Add<EnableOnComplete>(go, ("objectsToActivate", new[] { star }));
            // Chaining to Idle on completion is what makes Current become Idle later.
            Add<PlayAnimationOnComplete>(go, ("key", "Idle"));
            // cheer waits 0.2 seconds after the start, so it is silent after one frame and playing
            // at 0.25 seconds.
            Add<PlaySoundOnAnimStart>(go, ("asset", Sound("cheer")), ("delay", 0.2f));
        }, "wave");
        var controller = Controller(Clips("wave", "Idle"), wave, Entry("Idle"));
        var seen = new List<string>();
        controller.EventDispatcher.AddListener<AnimationStartEvent>(e => seen.Add("start " + e.Key));
        controller.EventDispatcher.AddListener<AnimationStopEvent>(e => seen.Add("stop " + e.Key));

        controller.Play("Wave");
        // After one frame only the start side has run: waving is sent and hat is shown.
        Host.Frame();
        Assert.Equal("Wave", Current(controller));
        Assert.Equal(new[] { "start waving" }, seen);
        Assert.True(hat.activeSelf);
        Assert.Empty(Playing());
        Host.Run(0.25f);
        Assert.Equal(new[] { "cheer" }, Playing());
        Assert.False(star.activeSelf);

        // The total of 0.55 seconds passes the 0.5 second clip length. Completion shows star and
        // plays Idle, and the stop hides hat and sends waved.
        Host.Run(0.3f);
        Assert.Equal((true, false, "Idle"), (star.activeSelf, hat.activeSelf, Current(controller)));
        Assert.Equal(new[] { "start waving", "stop waved" }, seen);
    }

    [Fact]
    public void UnknownKeyKeepsQueuedEntryAndPlayImmediateSkipsOneStop()
    {
        var controller = Controller(Clips("A", "B"), Entry("A", go => Add<SendEventOnStop>(go, ("event", "A"))), Entry("B", go => Add<SendEventOnStop>(go, ("event", "B"))));
        var stops = new List<string>();
        controller.EventDispatcher.AddListener<AnimationStopEvent>(e => stops.Add(e.Key));
        // A clip the skeleton plays before the controller listens completes and is replaced with no entry of its own.
        controller.enabled = false;
        controller.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "B", true);
        controller.enabled = true;
        Host.Run(0.6f);

        controller.Play("A");
        // An unknown key only logs a warning, and the A queued just before it stays current.
        controller.Play("Nope");
        Host.Frame();
        Assert.Equal("A", Current(controller));
        Assert.Contains("Warning: [AnimationController] No animation with key: Nope exists.", logs);

        // PlayImmediate switches to B without raising A's stop event, so stops stays empty.
        controller.PlayImmediate("B");
        Host.Frame();
        Assert.Equal("B", Current(controller));
        Assert.Empty(stops);
        // A normal Play after it does raise B's stop.
        controller.Play("A");
        Host.Frame();
        Assert.Equal(new[] { "B" }, stops);
        // Neither path may log an exception, including the clip started directly on the skeleton
        // with no entry.
        Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void OtherControllersAndEnableAfterCallFollowClip()
    {
        var data = Clips("Go", "Jump", "Land", "Done");
        // other shares the same SkeletonData but holds only the Jump and Land entries.
        var other = Controller(data, Entry("Jump"), Entry("Land"));
        GameObject steps = Off("Steps"), shown = Off("Shown"), last = Off("Last");
        // The two lists pair up by index, so both objects are set active. The test expects main to
        // reach Done, the key named here.
        var after = Add<EnableAfterCall>(steps, ("objectToActivate", new List<GameObject> { shown, last }),
            ("enabledBool", new List<bool> { true, true }), ("delay", 0.1f), ("key", "Done"));
        var main = Controller(data, Entry("Go", go =>
        {
            Add<PlayOtherAnimationOnStart>(go, ("key", "Jump"), ("animationController", other));
            Add<PlayOtherAnimationOnComplete>(go, ("key", "Land"), ("animationController", other));
            Add<CallEnableAfterCall>(go, ("enableAfterCall", after));
        }), Entry("Done"));
        // main exists only after after is built, so controller is set here. steps is activated
        // after that, so EnableAfterCall wakes with its controller already in place.
        Host.Set(after, "controller", main);
        steps.SetActive(true);

        main.Play("Go");
        // At 0.2 seconds the 0.1 second delay has passed, so shown is active. Go's start has moved
        // other to Jump, and Go's 0.5 seconds have not ended.
        Host.Run(0.2f);
        Assert.Equal((true, "Jump", "Go"), (shown.activeSelf, Current(other), Current(main)));
        // At 0.6 seconds in total, Go has completed: other is on Land and main is on Done.
        Host.Run(0.4f);
        Assert.Equal(("Land", "Done"), (Current(other), Current(main)));
        Assert.True(last.activeSelf);
    }

    [Fact]
    public void TriggersPlayKeysOnEnableCompletionsAndTimer()
    {
        var data = Clips("A", "B");
        // Four separate controllers, one for each trigger, all sharing the same data.
        var c = Enumerable.Range(0, 4).Select(i => Controller(data, Entry("A"), Entry("B"))).ToArray();
        var triggers = Off("Triggers");
        // Both triggers sit on one inactive object and fire when it activates.
        Add<PlayAnimationOnEnable>(triggers, ("animationController", c[0]), ("key", "A"));
        var onAwake = Add<PlayAnimationOnAwake>(triggers, ("controller", c[1]), ("key", "A"));
        triggers.SetActive(true);
        Host.Frame();
        Assert.Equal(("A", "A"), (Current(c[0]), Current(c[1])));
        // setKey on a trigger that is already awake still plays B on c[1] within one frame.
        onAwake.setKey("B");
        // The target is only c[0], which moves from A to B.
        Add<PlayMultipleAnimationsOnAwake>(new GameObject("Multi"), ("controllers", new[] { c[0] }), ("key", "B"));
        Host.Frame();
        Assert.Equal(("B", "B"), (Current(c[0]), Current(c[1])));

        // PlayerPrefs persists across these steps. lvl1 and lvl16 alone do not satisfy
        // numberOfUnlocks 2; once lvl15 is set and the gate is re-enabled, it plays A.
        PlayerPrefs.SetInt("lvl1", 1);
        PlayerPrefs.SetInt("lvl16", 1);
        var gate = Add<AnimationAfterCompletions>(new GameObject("Gate"), ("controller", c[2]), ("key", "A"), ("numberOfUnlocks", 2));
        Host.Frame();
        Assert.Null(Current(c[2]));
        PlayerPrefs.SetInt("lvl15", 1);
        gate.gameObject.SetActive(false);
        gate.gameObject.SetActive(true);
        Host.Frame();
        Assert.Equal("A", Current(c[2]));

        Add<CarouselButtonCycle>(new GameObject("Cycle"), ("controller", c[3]), ("keys", new[] { "B" }));
        // The carousel has not played at 4.9 seconds and has played by 5.1 seconds, so its first
        // play falls in that window.
        Host.Run(4.9f);
        Assert.Null(Current(c[3]));
        Host.Run(0.2f);
        Assert.Equal("B", Current(c[3]));
    }

    [Fact]
    public void MultiSkeletonCheckerPlaysCompletionWhenAllFinished()
    {
        var data = Clips("Finish", "Rest", "Party");
        // onStart raises Finished when Finish starts. onStop raises it only when Finish is left,
        // which happens here when Rest is played.
        var onStart = Controller(data, Entry("Finish", go => Add<SendEventOnStart>(go, ("event", "Finished"))));
        var onStop = Controller(data, Entry("Finish", go => Add<SendEventOnStop>(go, ("event", "Finished"))), Entry("Rest"));
        var party = Controller(data, Entry("Party"));
        Add<MultiSkeletonEventChecker>(new GameObject("Checker"), ("animationControllers", new List<AnimationController> { onStart, onStop }),
            ("localEvent", new List<LocalEvents> { onStart.GetComponent<LocalEvents>(), onStop.GetComponent<LocalEvents>() }),
            ("completionAnimController", party), ("delay", 1), ("completionAnim", "Party"));
        Host.Frame();
        onStart.Play("Finish");
        onStop.Play("Finish");
        // After two seconds only onStart has raised Finished, so Party does not play.
        Host.Run(2);
        Assert.Null(Current(party));
        // Playing Rest stops Finish and raises the second Finished. Party follows after the 1
        // second delay: absent at 0.8 seconds, present at 1.2 seconds.
        onStop.Play("Rest");
        Host.Run(0.8f);
        Assert.Null(Current(party));
        Host.Run(0.4f);
        Assert.Equal("Party", Current(party));
    }

    [Fact]
    public void SpriteAnimationsCycleTheirSprites()
    {
        // Three 10x10 sprites named s0, s1 and s2, so frames can be checked by name.
        var sprites = Enumerable.Range(0, 3).Select(i => Sprite.Create(new Texture2D(10, 10), new Rect(0, 0, 10, 10), Vector2.zero)).ToArray();
        for (int i = 0; i < 3; i++) sprites[i].name = "s" + i;
        SpriteRenderer loop = new GameObject("Loop").AddComponent<SpriteRenderer>(), once = new GameObject("Once").AddComponent<SpriteRenderer>();
        loop.sprite = once.sprite = sprites[0];
        Add<SpriteAnimation>(loop.gameObject, ("spriteRenderer", loop), ("sprites", sprites), ("timeBetweenSprites", 0.1f));
        Add<SpriteAnimation>(once.gameObject, ("spriteRenderer", once), ("sprites", sprites), ("timeBetweenSprites", 0.1f), ("DisablegameobjectOnComplete", true));
        var menu = Add<MainMenuAnimation>(new GameObject("Menu"), ("incompleteAnim", sprites.ToList()), ("completeAnim", sprites.Take(2).ToList()),
            ("spriteRenderer", new GameObject("Face").AddComponent<SpriteRenderer>()), ("randomStart", false));
        var face = Host.Get<SpriteRenderer>(menu, "spriteRenderer");
        Host.Frame();
        // Frames advance every 0.1 seconds: at 0.15 seconds loop shows s1, at 0.25 seconds s2, and
        // at 0.35 seconds it wraps back to s0.
        Host.Run(0.15f);
        Assert.Equal("s1", loop.sprite.name);
        Host.Run(0.1f);
        Assert.Equal("s2", loop.sprite.name);
        Host.Run(0.1f);
        Assert.Equal("s0", loop.sprite.name);
        // The one-shot animation, once past its last frame, has deactivated its object and cleared
        // its sprite.
        Assert.False(once.gameObject.activeSelf || once.sprite != null);

        // true switches face to completeAnim, the two-sprite list. With randomStart off it begins
        // at s0 and changes every 0.5 seconds: s0, s1, s0.
        menu.ChangeAnimation(true);
        Host.Frame();
        Assert.Equal("s0", face.sprite.name);
        Host.Run(0.5f);
        Assert.Equal("s1", face.sprite.name);
        Host.Run(0.5f);
        Assert.Equal("s0", face.sprite.name);
    }

    [Fact]
    public void SeahorseGetsFlowerAndSlotsChangerKeepsIt()
    {
        var data = new SkeletonData();
        // The hand slot offers shell and flower; the first assert expects shell to be shown at the
        // start.
        data.AddSlot("hand", "shell", "flower");
        // Give fires OnFlowerGive at 0.5 seconds and Begin fires OnBegin at 0.2 seconds, so
        // Run(0.6) and Run(0.3) each pass their event.
        data.AddAnimation("Give", 1, ("OnFlowerGive", 0.5f));
        data.AddAnimation("Begin", 1, ("OnBegin", 0.2f));
        var controller = Controller(data, Entry("Give"), Entry("Begin"));
        var skeleton = controller.GetComponent<SkeletonAnimation>();
        var seahorse = new GameObject("Seahorse");
        var changer = Add<SlotsChanger>(seahorse, ("mySkeletonAnimation", skeleton), ("myAnimController", controller));
        Add<FemaleSeahorse>(seahorse, ("skeletonAnimation", skeleton), ("localEvent", controller.GetComponent<LocalEvents>()), ("slotChanger", changer),
            ("slotKeys", new[] { "hand" }), ("attachmentKeys", new[] { "flower" }));
        // Reads the name of the attachment the hand slot shows now.
        Func<string> hand = () => skeleton.Skeleton.FindSlot("hand").Attachment.Name;
        Host.Frame();
        Assert.Equal("shell", hand());

        controller.Play("Give");
        Host.Run(0.6f);
        Assert.Equal("flower", hand());
        // Resetting hand to shell before each trigger shows that ObjectGiven and Begin's event
        // each put the flower back.
        skeleton.Skeleton.SetAttachment("hand", "shell");
        // The ObjectGiven stop event acts at once, without waiting for a frame.
        controller.EventDispatcher.Invoke(new AnimationStopEvent("ObjectGiven"));
        Assert.Equal("flower", hand());
        skeleton.Skeleton.SetAttachment("hand", "shell");
        controller.Play("Begin");
        Host.Run(0.3f);
        Assert.Equal("flower", hand());

        // A second give is expected to log the seahorse's no-slotkeys error.
        controller.Play("Give");
        Host.Run(0.6f);
        Assert.Contains(logs, l => l.StartsWith("Error: [Female Seahorse] No slotkeys"));
        // An unknown slot and a misspelt attachment both log the same ArgumentException, so it is
        // counted twice.
        changer.ActivateSlot("tail", "fin", changer);
        Assert.Contains(logs, l => l.StartsWith("Exception: ArgumentException: [SlotChanger] Invalid Slot or Attachment"));
        changer.ActivateSlot("hand", "flowr", changer);
        Assert.Equal(2, logs.Count(l => l.StartsWith("Exception: ArgumentException: [SlotChanger] Invalid Slot or Attachment")));
    }
}
