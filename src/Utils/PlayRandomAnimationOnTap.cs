/*
 * On each tap, plays one animation picked at random from the list; an empty list plays nothing.
 */
using UnityEngine;

namespace Utils
{
    public class PlayRandomAnimationOnTap : Tap
    {
        [SerializeField] private string[] animations;
        
        protected override void OnTap()
        {
            base.OnTap();

            if (animations.Length > 0)
            {
                // Integer Random.Range excludes the upper bound, so the index stays inside the
                // array.
                int index = Random.Range(0, animations.Length);
                animationController.Play(animations[index]);
            }
        }
    }
}
