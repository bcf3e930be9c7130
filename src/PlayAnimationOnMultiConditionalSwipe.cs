/*
 * Plays the next animation in a fixed list on each swipe, and can disable itself after a swipe.
 */
using UnityEngine;
using Utils;

public class PlayAnimationOnMultiConditionalSwipe : MultiConditionalSwipe
{
    [SerializeField] private AnimationController animationController;
    [SerializeField] private string[] animations = new string[0];
    [SerializeField] private bool disableAfterSwipe;
    private int swipeCount;
    

    protected override void OnSwipe()
    {
        base.OnSwipe();
        
        // Swipes past the end of the list play nothing; with two names, the third swipe runs only
        // the base handling.
        if (swipeCount < animations.Length)
        {
            animationController.Play(animations[swipeCount]);
            swipeCount += 1;
        }
        
        if (disableAfterSwipe)
        {
            enabled = false;
        }
    }
}
