/*
 * When the owning clip starts, dispatches an AnimationStartEvent that carries the configured
 * string through the controller's LocalEvents dispatcher.
 */
namespace Utils
{
    using UnityEngine;
    using UnityEngine.Events;


    public class SendEventOnStart : AnimationComponent
    {
        [SerializeField]
        private string @event;


        public override void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher)
        {

            eventDispatcher.Invoke<AnimationStartEvent> (new AnimationStartEvent (@event));
        }
    }
}
