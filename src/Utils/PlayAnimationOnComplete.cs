/*
 * Chains clips on one controller: when the owning clip completes, the configured key is queued on
 * that same controller.
 */
namespace Utils
{
    using UnityEngine;

    public class PlayAnimationOnComplete : AnimationComponent
    {
        [SerializeField, AnimationKey]
        private string key;
        public override void OnComplete (AnimationController animationController, IEventDispatcher eventDispatcher)
        {
            animationController.Play (key);
        }

    }
}
