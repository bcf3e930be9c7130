/*
 * When the owning clip starts, plays a key on a separately assigned controller instead of the one
 * that raised Start.
 */
namespace Utils
{
    using UnityEngine;
    using UnityEngine.Events;

    // This Animation Component allows you to play another animations on start of a diffrent animation using a seprate animation controller
    public class PlayOtherAnimationOnStart : AnimationComponent
    {
        [SerializeField]
        private string key;

        [SerializeField]
        private AnimationController animationController;



        /// <summary>
        /// The parameter with the same name is the source controller and goes unused; this. selects
        /// the serialized field.
        /// </summary>
        public override void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
            this.animationController.Play (key);
        }
    }
}
