/*
 * Runs the core utilities: event buses, the Dependencies container with its coroutine runner and
 * fade helpers, timed conditions, the Initializer, type reflection, SequentialRandom, RandomLong
 * and the screen and audio fade. Tests advance time through Host and read Unity log lines from
 * logs. CoreInitStep is a scene step whose readiness the test flips directly to drive the
 * Initializer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Examples;
using UnityEngine;
using UnityEngine.Audio;
using Utils;
using Xunit;

/// <summary>A start-up step of the scene that reports Done when told.</summary>
public class CoreInitStep : MonoBehaviour, IInitializer
{
    /// <summary>
    /// Set by the tests. Done reports it to the Initializer.
    /// </summary>
    public bool done;
    public bool Done { get { return done; } }
}

public class CoreTests : EngineTest
{
    /// <summary>
    /// An endless routine that appends 0, 1, 2 and so on, one value per frame, so the list's count
    /// shows how many frames it ran.
    /// </summary>
    static IEnumerator Ticks(List<int> ticks)
    {
        for (int i = 0; ; i++)
        {
            ticks.Add(i);
            yield return null;
        }
    }

    [Fact]
    public void ExamplesLogTheKeyPressedThroughDispatcherGlobalAndLocalEvents()
    {
        Add<EventDispatcherExample>(new GameObject("Dispatcher"), ("key", KeyCode.A));
        // GlobalEventsExample is given no key; the Space line in the expected log comes from it.
        var global = Add<GlobalEventsExample>(new GameObject("Global"));
        var localGo = new GameObject("Local");
        var local = Add<LocalEventsExample>(localGo, ("eventSystem", localGo.AddComponent<LocalEvents>()), ("key", KeyCode.B));
        Host.Frame();

        Host.PressKey(KeyCode.A);
        Host.PressKey(KeyCode.Space);
        Host.PressKey(KeyCode.B);
        // Only lines ending in "pressed!" are compared, in the order the keys were pressed.
        Assert.Equal(new[] { "A pressed!", "Space pressed!", "B pressed!" }, logs.Where(l => l.EndsWith("pressed!")));

        // Disabled examples take their listeners off the global and the local bus.
        global.gameObject.SetActive(false);
        // One example is switched off by deactivating its object, the other by disabling only its
        // component.
        local.enabled = false;
        logs.Clear();
        GlobalEvents.Invoke(new ExampleEvent(KeyCode.Space));
        localGo.GetComponent<LocalEvents>().Invoke(new ExampleEvent(KeyCode.B));
        Assert.Empty(logs);
    }

    [Fact]
    public void DispatcherReachesListenersByTypeAndTypedUntilRemoved()
    {
        var dispatcher = new EventDispatcher();
        int untyped = 0;
        var typed = new List<ExampleEvent>();
        Action onAny = () => untyped++;
        Action<ExampleEvent> onTyped = typed.Add;
        dispatcher.AddListener(typeof(ExampleEvent), onAny);
        dispatcher.AddListener(onTyped);

        var evt = new ExampleEvent(KeyCode.C);
        dispatcher.Invoke(evt);
        dispatcher.Invoke(typeof(ExampleEvent), evt);
        // An InitializedEvent reaches neither listener, because both listen for ExampleEvent.
        dispatcher.Invoke(new InitializedEvent());
        // Both Invoke forms reach the untyped listener, so the count is 2.
        Assert.Equal(2, untyped);
        Assert.Equal(new[] { evt, evt }, typed);

        // Removing one leaves the other; removing the last, then adding again, works anew.
        dispatcher.RemoveListener(typeof(ExampleEvent), onAny);
        dispatcher.Invoke(evt);
        Assert.Equal(2, untyped);
        Assert.Equal(3, typed.Count);
        dispatcher.RemoveListener(onTyped);
        // Removing the same listener a second time is harmless.
        dispatcher.RemoveListener(onTyped);
        dispatcher.Invoke(evt);
        Assert.Equal(3, typed.Count);
        dispatcher.AddListener(typeof(ExampleEvent), onAny);
        dispatcher.Invoke(typeof(ExampleEvent), evt);
        Assert.Equal(3, untyped);

        dispatcher.RemoveAllListeners();
        dispatcher.Invoke(evt);
        Assert.Equal(3, untyped);
    }

    [Fact]
    public void DependenciesShareOneInstancePerTypeAndDisposeThemAll()
    {
        var runner = Dependencies.Get<CoroutineRunner>();
        // A second Get of the same type returns the same instance.
        Assert.Same(runner, Dependencies.Get<CoroutineRunner>());
        var fade = Dependencies.Get<Fade>();
        Assert.Same(fade, Dependencies.Get<Fade>());
        var ticks = new List<int>();
        runner.StartCoroutine(Ticks(ticks));
        Host.Frame();
        Assert.NotNull(GameObject.Find("CoroutineRunner"));
        Assert.NotNull(GameObject.Find("Fade Helper"));

        Dependencies.Dispose();
        // One frame lets the destroyed helpers go before the tick count is taken.
        Host.Frame();
        int count = ticks.Count;
        Host.Run(0.2f);
        Assert.Equal(count, ticks.Count);
        Assert.Null(GameObject.Find("CoroutineRunner"));
        Assert.Null(GameObject.Find("Fade Helper"));
    }

    [Fact]
    public void CoroutineRunnerRunsAndStopsRoutinesOfPlainClasses()
    {
        // A runner built directly with new, outside Dependencies.
        var runner = new CoroutineRunner();
        var a = new List<int>();
        var b = new List<int>();
        IEnumerator routineA = Ticks(a);
        runner.StartCoroutine(routineA);
        Coroutine routineB = runner.StartCoroutine(Ticks(b));
        Host.Run(0.1f);
        Assert.True(a.Count > 3 && b.Count > 3);

        // A routine can be stopped by its IEnumerator or by the Coroutine handle.
        runner.StopCoroutine(routineA);
        runner.StopCoroutine(routineB);
        int countA = a.Count, countB = b.Count;
        Host.Run(0.1f);
        Assert.Equal(countA, a.Count);
        Assert.Equal(countB, b.Count);

        // After Dispose a later routine runs on a fresh helper.
        runner.Dispose();
        Host.Frame();
        var c = new List<int>();
        runner.StartCoroutine(Ticks(c));
        Host.Run(0.1f);
        Assert.True(c.Count > 3);
    }

    [Fact]
    public void TimedConditionTurnsValidAfterItsDelayAndAgainAfterEachCreate()
    {
        var condition = Host.Asset<TimedCondition>(("delay", 2f));
        // Create starts the two-second timer: at 1.9 s it is still false and at 2.1 s it is true.
        condition.Create();
        Host.Run(1.9f);
        Assert.False(condition.IsValid);
        Host.Run(0.2f);
        Assert.True(condition.IsValid);

        // Calling Create again restarts the timer and makes the condition false at once.
        condition.Create();
        Assert.False(condition.IsValid);
        Host.Run(2.1f);
        Assert.True(condition.IsValid);
    }

    [Fact]
    public void InitializerRaisesInitializedEventOnlyWhenEveryStepIsDone()
    {
        var first = new GameObject("Splash").AddComponent<CoreInitStep>();
        var second = new GameObject("Loader").AddComponent<CoreInitStep>();
        var initializer = Add<Initializer>(new GameObject("Initializer"), ("initializerObjects", new[] { first.gameObject, second.gameObject }));
        var dispatcher = new EventDispatcher();
        int raised = 0;
        dispatcher.AddListener<InitializedEvent>(e => raised++);
        // The Initializer raises InitializedEvent on the dispatcher registered here.
        initializer.RegisterEventDispatcher(dispatcher);

        Host.Frame();
        second.done = true;
        Host.Frame();
        first.done = true;
        // The second step going back to false shows that readiness is checked anew each frame and
        // must hold for every step together.
        second.done = false;
        Host.Frame();
        Assert.Equal(0, raised);

        second.done = true;
        Host.Frame();
        // With both steps done in the same frame, the event is raised exactly once.
        Assert.Equal(1, raised);
    }

    [Fact]
    public void ReflectFindsConcreteTypesDerivingFromOrImplementingATypeAndNamesThem()
    {
        var conditions = Reflect.AllTypesFrom<LinkCondition>().ToList();
        Assert.Contains(typeof(TimedCondition), conditions);
        Assert.Contains(typeof(EventReceivedCondition), conditions);
        // The abstract base itself is left out of the list.
        Assert.DoesNotContain(typeof(LinkCondition), conditions);

        var stateEvents = Reflect.AllTypesFrom(typeof(IStateEvent), true).ToList();
        Assert.Contains(typeof(ExampleStateEvent), stateEvents);
        Assert.All(stateEvents, t => Assert.True(!t.IsInterface && !t.IsAbstract && typeof(IStateEvent).IsAssignableFrom(t)));
        Assert.DoesNotContain(typeof(ExampleEvent), stateEvents);

        var names = Reflect.AllTypeStringsFrom<LinkCondition>().ToList();
        // Names are full type names with their namespace, one for each type found.
        Assert.Contains("Utils.TimedCondition", names);
        Assert.Equal(conditions.Count, names.Count);
    }

    [Fact]
    public void SequentialRandomUsesEveryElementBeforeAnyRepeats()
    {
        var elements = Enumerable.Range(0, 4).Select(i => new GameObject("E" + i)).ToList();
        var random = new SequentialRandom<GameObject>(elements);
        // Forty draws over four elements make ten rounds of four.
        var drawn = Enumerable.Range(0, 40).Select(i => random.GetNext()).ToList();
        for (int round = 0; round < 10; round++)
            Assert.Equal(4, drawn.Skip(round * 4).Take(4).Distinct().Count());
        // Consecutive draws never repeat, even across the boundary between rounds.
        for (int i = 1; i < drawn.Count; i++)
            Assert.NotSame(drawn[i - 1], drawn[i]);

        // Reset starts a fresh round.
        random.GetNext();
        random.Reset();
        Assert.Equal(4, Enumerable.Range(0, 4).Select(i => random.GetNext()).Distinct().Count());

        // An element listed twice is still used once a round.
        var twice = new SequentialRandom<GameObject>(new[] { elements[0], elements[0], elements[1] });
        // The draws run on a task with a five-second wait, so a draw that never returns fails the
        // test instead of hanging it.
        var draws = System.Threading.Tasks.Task.Run(() => Enumerable.Range(0, 4).Select(i => twice.GetNext()).ToList());
        Assert.True(draws.Wait(5000));
        Assert.Equal(2, draws.Result.Take(2).Distinct().Count());

        var single = new SequentialRandom<GameObject>(elements.Take(1));
        Assert.Same(elements[0], single.GetNext());
        Assert.Same(elements[0], single.GetNext());

        // An empty list logs an error when built, and its GetNext throws.
        var empty = new SequentialRandom<GameObject>(new GameObject[0]);
        Assert.Contains("Error: [SequentialRandom] No elements received.", logs);
        Assert.Throws<InvalidOperationException>(() => empty.GetNext());
    }

    [Fact]
    public void RandomLongStaysInItsRange()
    {
        // A fixed seed of 7 keeps the draws the same on every run. The upper bound is exclusive,
        // so values run from -5 to 4.
        var random = new System.Random(7);
        var values = Enumerable.Range(0, 2000).Select(i => RandomUtils.RandomLong(-5, 5, random)).ToList();
        Assert.All(values, v => Assert.InRange(v, -5L, 4L));
        Assert.Contains(-5L, values);
        Assert.Contains(4L, values);

        // Bounds beyond the int range still hold, and 10000000100 is never returned.
        long big = RandomUtils.RandomLong(10000000000L, 10000000100L);
        Assert.InRange(big, 10000000000L, 10000000099L);
        // Without a generator, calls in the same frame still differ.
        Assert.True(Enumerable.Range(0, 5).Select(i => RandomUtils.RandomLong(0, 1000000000L)).Distinct().Count() > 1);
    }

    [Fact]
    public void FadeRampsAlphaAndMixerAndRaisesCompletionOnce()
    {
        var fade = Dependencies.Get<Fade>();
        // Getting Fade creates the Fade Helper object that carries the AudioFade.
        var audioFade = GameObject.Find("Fade Helper").GetComponent<AudioFade>();
        var mixer = Resources.Load<AudioMixer>("AudioMixer");
        int fadeDone = 0, audioDone = 0;
        fade.onFadeCompleteEvent += () => fadeDone++;
        audioFade.onFadeCompleteEvent += () => audioDone++;
        Host.Frame();

        fade.Start(1, 2, true);
        Host.Run(0.25f);
        // A quarter second in, alpha is mid-way and music is between -48 and -32 dB. After a
        // further second, alpha is 1 and both groups are at -80 dB.
        Assert.InRange(fade.Alpha, 0.4f, 0.6f);
        Assert.InRange(Volume(mixer, "MusicGroup"), -48f, -32f);
        Host.Run(1);
        Assert.Equal(1f, fade.Alpha);
        Assert.Equal(-80f, Volume(mixer, "MusicGroup"));
        Assert.Equal(-80f, Volume(mixer, "SFXGroup"));
        Assert.Equal(1, fadeDone);
        // The Fade's completion does not raise the AudioFade's own event.
        Assert.Equal(0, audioDone);

        // The audio fade on its own raises its event once, then forgets the listener.
        audioFade.StartFade(0, 1, true);
        Host.Run(1.5f);
        Assert.Equal(0f, Volume(mixer, "SFXGroup"));
        Assert.Equal(1, audioDone);
        audioFade.StartFade(-10, 1, true);
        Host.Run(1.5f);
        // The second fade adds nothing to the count, because the listener was dropped after the
        // first.
        Assert.Equal(1, audioDone);

        // Setting the alpha stops a running fade without completing it.
        fade.Start(0, 1, false);
        Host.Run(0.3f);
        fade.Alpha = 0.2f;
        Host.Run(1.5f);
        // Alpha stays at the value that was set, and no completion is raised.
        Assert.Equal(0.2f, fade.Alpha);
        Assert.Equal(1, fadeDone);

        // With music switched off in the settings the mixer is left alone.
        PlayerPrefs.SetInt("MusicVolume", 1);
        audioFade.StartFade(-80, 1, true);
        Host.Run(1.5f);
        // Music stays at -10 dB, the value left by the earlier fade to -10.
        Assert.Equal(-10f, Volume(mixer, "MusicGroup"));
    }

    static float Volume(AudioMixer mixer, string name)
    {
        // Reads the mixer's exposed parameter of this name; the bool result of GetFloat is
        // ignored.
        mixer.GetFloat(name, out float value);
        return value;
    }
}
