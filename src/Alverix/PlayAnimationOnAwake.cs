/*
 * Asks an AnimationController to play a configured key every time this component is enabled;
 * setKey replaces the key and plays it at once.
 */
namespace Alverix
{
    using UnityEngine;
    using UnityEngine.Events;
    using Spine.Unity;
    using Utils;
    public class PlayAnimationOnAwake : MonoBehaviour
    {
        [SerializeField] private AnimationController controller;
        [SerializeField] private string key;

        protected void OnEnable ()
        {
           
            controller.Play(key);
        }
        public void setKey(string newKey)
        {
            key = newKey;
            controller.Play(key);
        }
    }
}
