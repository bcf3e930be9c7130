/*
 * When the owning animation entry completes, sets an optional behaviour and collider to enabled or
 * disabled and each listed GameObject to active or inactive, all following enabledBool.
 */
namespace Utils
{
    using UnityEngine;

    public class EnableOnComplete : AnimationComponent
    {
        [SerializeField]
        // This function enables a monobehavior, ui, collider and or series of game objects when the animation comleted plays.
        private GameObject[] objectsToActivate;
        [SerializeField]
        private MonoBehaviour behaviourToActivate;
        [SerializeField]
        private Collider2D colliderToActivate;
        /// <summary>
        /// True turns the targets on; false turns the same targets off.
        /// </summary>
        [SerializeField]
        private bool enabledBool = true;


        /// <summary>
        /// Runs on every Spine Complete, so for a looping clip it repeats after each loop.
        /// </summary>
        public override void OnComplete(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
            if (behaviourToActivate != null)
            {
                behaviourToActivate.enabled = enabledBool;
            }
            if (colliderToActivate != null)
            {
                colliderToActivate.enabled = enabledBool;

            }

            if (objectsToActivate.Length > 0)
            {
                foreach (GameObject activation in objectsToActivate)
                {
                    activation.SetActive(enabledBool);
                }
            }
        }

    }
}
