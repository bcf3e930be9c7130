/*
 * When the owning clip completes, plays a key on a separately assigned controller.
 */
namespace Utils
{
    using UnityEngine;

    public class PlayOtherAnimationOnComplete : AnimationComponent
    {
        [SerializeField]
        private string key;
        [SerializeField]
        // This Animation Component allows you to play another animation on complete of one animation using a seprate animation controller
        private AnimationController animationController;
        /// <summary>
        /// The parameter is the controller that raised Complete and goes unused;
        /// this.animationController is the serialized target.
        /// </summary>
        public override void OnComplete(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
            this.animationController.Play(key);
        }

    }
}
