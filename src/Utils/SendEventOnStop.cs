/*
 * When the owning clip ends, dispatches an AnimationStopEvent that carries the configured string;
 * nothing is sent for an End skipped after PlayImmediate.
 */
namespace Utils
{
    using UnityEngine;
    using UnityEngine.Events;


    public class SendEventOnStop : AnimationComponent
    {
        [SerializeField]
        private string @event;


        public override void OnStop(AnimationController animationController, IEventDispatcher eventDispatcher)
        {

            eventDispatcher.Invoke<AnimationStopEvent>(new AnimationStopEvent (@event));
        }
    }
}
