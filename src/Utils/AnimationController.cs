/*
 * Plays Spine animations by key on track 0 and passes Spine's start, end, complete and named
 * events on to AnimationEntry objects. Play only looks up an entry and queues it. LateUpdate then
 * hands the entry to SetAnimation, and Spine's Start callback makes it current so its components
 * run OnStart. The End and Complete callbacks run OnEnd and OnComplete on current, and
 * PlayImmediate sets a flag that makes the next End skip OnEnd. The Spine listeners are attached
 * on enable or on the first Play, once skeletonAnimation.state exists, and are detached on
 * disable.
 */
namespace Utils
{
    using UnityEngine;
    using UnityEngine.Events;
    using Spine.Unity;
    using System.Collections.Generic;

    [RequireComponent (typeof (SkeletonAnimation), typeof (LocalEvents))]
    public class AnimationController : MonoBehaviour {

        /// <summary>
        /// Raised by a Spine event named OnBegin inside the clip, not when the clip itself starts.
        /// </summary>
        public delegate void OnAnimationBeginDelegate();

        [SerializeField]
        private SkeletonAnimation skeletonAnimation;
        [SerializeField]
        private LocalEvents eventDispatcher;
        /// <summary>
        /// Lookup table for Play, matched in list order, so the first entry with an equal key wins.
        /// </summary>
        [SerializeField]
        private List<AnimationEntry> animations;

        public event OnAnimationBeginDelegate OnAnimationBegin;

        /// <summary>
        /// Entry whose clip Spine last reported as started; the End and Complete handlers act on
        /// it.
        /// </summary>
        private AnimationEntry current;
        /// <summary>
        /// Entry chosen by Play but not yet given to Spine; a second Play in the same frame
        /// overwrites it, so only the last one plays.
        /// </summary>
        private AnimationEntry nextQueue;
        /// <summary>
        /// Entry last passed to SetAnimation, waiting for Spine's Start callback to make it
        /// current.
        /// </summary>
        private AnimationEntry next;
        /// <summary>
        /// Set by PlayImmediate so that the End for the replaced clip skips its OnEnd handlers;
        /// every End clears it.
        /// </summary>
        private bool interrupted;
        /// <summary>
        /// Keeps the Spine handlers from being added twice when both OnEnable and Play call
        /// RegisterListeners.
        /// </summary>
        private bool hasListeners;

        public IEventDispatcher EventDispatcher
        {
            get
            {
                return eventDispatcher;
            }
        }

        protected void OnEnable ()
        {
            RegisterListeners ();
        }

        protected void OnDisable ()
        {
            RemoveListeners ();
        }

        /// <summary>
        /// Runs after the frame's Update calls, so whatever Play queued is applied once, replacing
        /// track 0 with the entry's loop flag.
        /// </summary>
        protected void LateUpdate()
        {
            if (nextQueue != null) {
                next = nextQueue;
                nextQueue = null;
                skeletonAnimation.state.SetAnimation(0, next.Animation, next.Loop);
            }
        }

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, which fills both
        /// references from the same GameObject.
        /// </summary>
        protected void Reset ()
        {
            skeletonAnimation = GetComponent<SkeletonAnimation> ();
            eventDispatcher = GetComponent<LocalEvents> ();
        }

        /// <summary>
        /// Only queues the entry, and the clip changes in the next LateUpdate; an unknown key logs
        /// a warning and leaves any earlier queued entry in place.
        /// </summary>
        public void Play (string key)
        {
            // OnEnable may run before the skeleton has built its state, so the listeners are tried
            // again here.
            RegisterListeners ();

            bool found = false;

            foreach (AnimationEntry entry in animations) {
                if (entry.Key == key) {
                    nextQueue = entry;
                    found = true;
                    break;
                }
            }
            if (!found) {
                Debug.LogWarning ("[AnimationController] No animation with key: " + key + " exists.", this);
            }

        }

        public void PlayImmediate (string key)
        {
            interrupted = true;
            Play (key);
        }

        private void RegisterListeners ()
        {
            if (!hasListeners && skeletonAnimation.state != null) {
                skeletonAnimation.state.Start += OnSpineStateStartEvent;
                skeletonAnimation.state.End += OnSpineStateEndEvent;
                skeletonAnimation.state.Complete += OnSpineStateCompleteEvent;

                skeletonAnimation.state.Event += State_Event;
                hasListeners = true;
            }
        }

        private void State_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
        {
            if (e.Data.Name == "OnBegin")
            {
                if(OnAnimationBegin != null)
                OnAnimationBegin();
            }
        }

        private void RemoveListeners ()
        {
            if (hasListeners && skeletonAnimation.state != null) {
                skeletonAnimation.state.Start -= OnSpineStateStartEvent;
                skeletonAnimation.state.End -= OnSpineStateEndEvent;
                skeletonAnimation.state.Complete -= OnSpineStateCompleteEvent;

                skeletonAnimation.state.Event -= State_Event;
                hasListeners = false;
            }
        }

        private void OnSpineStateStartEvent (Spine.AnimationState state, int trackIndex)
        {
            current = next;
            current.OnStart (this, EventDispatcher);
        }

        /// <summary>
        /// Without the interrupted flag, the current entry's OnEnd runs and current is cleared; the
        /// flag is reset either way, so one PlayImmediate skips one End. A clip the skeleton played
        /// before any Play has no current entry to end.
        /// </summary>
        private void OnSpineStateEndEvent (Spine.AnimationState state, int trackIndex)
        {
            if (!interrupted && current != null) {
                current.OnEnd (this, EventDispatcher);
                current = null;
            }
            interrupted = false;
        }

        /// <summary>
        /// Spine raises Complete every time a clip reaches its end, including each loop of a
        /// looping clip, also one the skeleton played before any Play, which has no current entry.
        /// </summary>
        private void OnSpineStateCompleteEvent (Spine.AnimationState state, int trackIndex, int loopCount)
        {
            if (current != null)
                current.OnComplete (this, EventDispatcher);
        }

        /// <summary>
        /// Editor context-menu action that creates a child GameObject with an AnimationEntry for
        /// each skeleton animation, using the animation name as both key and clip.
        /// </summary>
        [ContextMenu("Add The Animations")]
        void AddTheAnimations()
        {
            int addedAnimationEntries = 0;

            foreach (var animation in skeletonAnimation.skeletonDataAsset.GetAnimationStateData().skeletonData.Animations)
            {

                GameObject go = new GameObject();
                AnimationEntry entry = go.AddComponent<AnimationEntry>();
                entry.Animation = animation.Name;
                entry.Key = animation.Name;
                go.name = animation.Name;

                // A new entry whose key is already listed is destroyed, and the destroyed
                // reference then equals null through Unity's overloaded equality, so the add
                // branch below is skipped.
                for (int i = 0; i < animations.Count; i++)
                {
                    if(animations[i].Key == entry.Key)
                    {
                        DestroyImmediate(go);
                        addedAnimationEntries--;
                    }
                }
                if (go != null)
                {
                    if (!animations.Contains(entry))
                    {
                        addedAnimationEntries++;

                        animations.Add(entry);
                        go.transform.SetParent(gameObject.transform);
                    }
                    else
                    {

                        DestroyImmediate(go);
                    }
                }
            }

            Debug.Log("[AnimationController] " + addedAnimationEntries + " Animations Added to AnimationController of : " + name);
        }
    }
}
