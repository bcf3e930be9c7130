/*
 * Base of the behaviours that sit beside an AnimationEntry. AnimationEntry passes the start, end
 * and complete of its clip to each of them; every hook does nothing until a subclass overrides it.
 */
namespace Utils
{
    using UnityEngine;

    public abstract class AnimationComponent : MonoBehaviour
    {
        /// <summary>
        /// Called when the owning clip starts.
        /// </summary>
        public virtual void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
        }

        /// <summary>
        /// Called when the owning clip ends.
        /// </summary>
        public virtual void OnStop(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
        }

        /// <summary>
        /// Called each time the owning clip completes a play-through.
        /// </summary>
        public virtual void OnComplete(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
        }
    }
}
