/*
 * Describes one playable animation: the lookup key, the Spine clip name, the loop flag and the
 * AnimationComponent behaviours on the same GameObject. AnimationController calls OnStart, OnEnd
 * and OnComplete on it, and each call is passed to every component in the order GetComponents
 * returned them.
 */
namespace Utils
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;


    public class AnimationEntry : MonoBehaviour
    {

        /// <summary>
        /// Filled once in Awake, so components added later are never called.
        /// </summary>
        [SerializeField][HideInInspector]
        private AnimationComponent[] components;
        [SerializeField]
        private string spineAnimation;
        [SerializeField]
        private string key;
        [SerializeField]
        private bool loop;

        public IEnumerable<AnimationComponent> Component
        {
            get { return components; }
        }
        /// <summary>
        /// Clip name passed to SetAnimation; it may differ from Key, which is what Play matches.
        /// </summary>
        public string Animation
        {
            get { return spineAnimation; }
            set { spineAnimation = value; }
        }
        public string Key
        {
            get { return key; }
            set { key = value;
            }
        }
        public bool Loop
        {
            get { return loop; }
        }

        protected void Awake ()
        {
            components = GetComponents<AnimationComponent> ();
        }

        public void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher)
        {   
            foreach (var component in components) {
                component.OnStart (animationController, eventDispatcher);
            }
        }

        /// <summary>
        /// Spine's end maps to each component's OnStop.
        /// </summary>
        public void OnEnd(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
            foreach (var component in components) {
                component.OnStop (animationController, eventDispatcher);
            }
        }

        public void OnComplete(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
            foreach (var component in components) {
                component.OnComplete (animationController, eventDispatcher);
            }
        }
    }
}
