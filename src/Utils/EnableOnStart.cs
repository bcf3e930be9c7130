/*
 * When the owning animation starts, sets an optional behaviour and collider to enabled or disabled
 * and each listed GameObject to active or inactive, all following enabledBool.
 */
namespace Utils
{
    using UnityEngine;

    public class EnableOnStart : AnimationComponent
    {
        // This function enables a monobehavior, ui, collider and or series of game objects when the animation starts to play.
        [SerializeField]
       private  GameObject[] objectsToActivate;
        [SerializeField]
        private  MonoBehaviour behaviourToActivate;
        [SerializeField]
        private Collider2D colliderToActivate;
        /// <summary>
        /// False turns the same targets off instead of on.
        /// </summary>
        [SerializeField]
        private bool enabledBool = true;

        /// <summary>
        /// Called from the Spine Start callback, which comes no earlier than the LateUpdate after
        /// the key was played.
        /// </summary>
        public override void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
            if(behaviourToActivate != null)
            {
                behaviourToActivate.enabled = enabledBool;
            }
            if (colliderToActivate != null)
            {
                colliderToActivate.enabled = enabledBool;
            }

            if(objectsToActivate.Length > 0)
            {
                foreach (var activation in objectsToActivate)
                {
                    activation.SetActive(enabledBool);
                }
            }
        }

    }
}
