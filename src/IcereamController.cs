/*
 * Builds an ice cream in stages: every tapsRequired taps completes a round, shows the next stage
 * sprite and plays the tap animation, and reaching roundsRequired plays the completion animation.
 */
using Utils;
using UnityEngine;

public class IcereamController : Tap
{
    [SerializeField] private int tapsRequired;
    [SerializeField] private int roundsRequired;
    
    [SerializeField] private SpriteRenderer iceCream;
    
    [SerializeField] private Sprite[] iceCreamStages;
    [SerializeField] private AnimationController controller;
    
    [SerializeField] private string completeAnimation;
    [SerializeField] private string TapAnimation;
    
    private int taps = 0;
    private int rounds = 0;
    
    protected override void OnTap()
    {
        base.OnTap();
        
        HandleTap();
    }
    
    private void HandleTap()
    {
        if(rounds != roundsRequired)
        {
            taps ++;
            
            if(taps == tapsRequired)
            {
                taps = 0; 
                rounds ++;
                // The index is the round just reached, so iceCreamStages needs roundsRequired + 1
                // entries; with tapsRequired 3, tap 3 shows stage 1 and tap 6 shows stage 2.
                iceCream.sprite = iceCreamStages[rounds];
                if(controller != null)
                {
                    controller.Play(TapAnimation);
                }
            }
        }
        
        // Once complete, counting stops, but every further tap plays the completion animation
        // again.
        if(rounds == roundsRequired && controller != null)
        {
            controller.Play(completeAnimation);
        }
    }
}
