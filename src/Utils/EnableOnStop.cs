/*
 * When the owning animation ends, sets an optional behaviour and collider to enabled or disabled
 * and each listed GameObject to active or inactive, all following enabledBool.
 */
namespace Utils
{
    using UnityEngine;
    public class EnableOnStop : AnimationComponent
    {
        [SerializeField]
        // This function enables a monobehavior, ui, collider and or series of game objects when the animation stops or ends playing.
        private GameObject[] objectsToActivate;
        [SerializeField]
        private MonoBehaviour behaviourToActivate;
        [SerializeField]
        private Collider2D colliderToActivate;
        [SerializeField]
        private bool enabledBool = true;


        /// <summary>
        /// Reached through AnimationEntry.OnEnd, which the controller skips for the End after
        /// PlayImmediate, so the targets stay unchanged in that case.
        /// </summary>
        public override void OnStop(AnimationController animationController, IEventDispatcher eventDispatcher)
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
