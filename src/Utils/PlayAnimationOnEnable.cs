/*
 * Queues a configured key on an AnimationController each time this component is enabled. With no
 * controller assigned, nothing happens. The clip switches in the controller's next LateUpdate.
 */
namespace Utils
{
    using UnityEngine;
    using UnityEngine.Events;

    using Spine.Unity;


    public class PlayAnimationOnEnable : MonoBehaviour
    {
        [SerializeField]
        private AnimationController animationController;
        [SerializeField]
        private string key;

        private void OnEnable()
        {
            PlayAnimation();
        }

        private void PlayAnimation()
        {
            if(animationController != null)
            {
                this.animationController.Play(key);
            }
            
        }
    }
}
