/*
 * Event payloads for animation start and stop; each carries one string set only in the
 * constructor, and listeners tell them apart by type.
 */
namespace Utils
{
    using UnityEngine;

    public class AnimationStartEvent : IEvent
    {
        public string Key { get; private set; }

        public AnimationStartEvent(string key)
        {
            Key = key;
        }
    }

    public class AnimationStopEvent : IEvent
    {
        public string Key { get; private set; }

        public AnimationStopEvent(string key)
        {
            Key = key;
        }
    }
}
