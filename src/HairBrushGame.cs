/*
 * Brushes hair in stages. Each valid swipe from the multi-conditional swipe is counted, and every
 * swipesPerRound swipes advance one round, swapping the hair and brush sprites, resetting the
 * brush drag and playing a sound. Reaching the last hair stage completes the board with sparkles,
 * a sound, the completer object and a looping unicorn sprite animation.
 */
using UnityEngine;
using Utils;

public class HairBrushGame : MonoBehaviour {

    [SerializeField]
    Sprite[] hairStages;
    [SerializeField]
    SpriteRenderer hairSpriteRenderer;
    [SerializeField]
    Sprite[] unicornAnimation;
    [SerializeField]
    SpriteRenderer unicorn;
    [SerializeField]
    Sprite[] brushStages;
    [SerializeField]
    SpriteRenderer brush;
    [SerializeField]
    Draggable brushDraggable;
    [SerializeField]
    MultiConditionalSwipe multiConditionalSwipe;
    [SerializeField]
    int swipesPerRound;
    [SerializeField]
    GameObject gameboardCompleter;
    [SerializeField]
    ParticleSystem sparkles;
    [SerializeField]
    AudioAsset sparkleSound;
    [SerializeField]
    AudioAsset hairChangeSound;

    AudioManager audioManager;

    int swipeCount;
    int round;
    int animationFrame;

    void Start () {
        audioManager = Dependencies.Get<AudioManager>();
        multiConditionalSwipe.onSwipeValid += BrushHair;
    }

    void BrushHair () {

        swipeCount++;

        if (swipeCount == swipesPerRound) {
            round++;

            swipeCount = 0;

            if (round < hairStages.Length) {
                hairSpriteRenderer.sprite = hairStages[round];
                // brushStages is indexed by the same round, so it needs as many entries as
                // hairStages.
                brush.sprite = brushStages[round];
                brushDraggable.OnDragComplete();

                audioManager.Play(hairChangeSound, false);
                // Completion happens on entering the final stage; e.g. with 4 stages it triggers
                // on round 3.
                if (round == hairStages.Length-1) {
                    CompleteGameboard();
                }
            }
        }
    }

    void CompleteGameboard () {
        Animation();
        sparkles.Play();
        audioManager.Play(sparkleSound, false);
        gameboardCompleter.SetActive(true);
    }

    void Animation () {
        // Schedules itself every second with no end; after the last frame animationFrame becomes
        // -1 for one tick, so the next call shows frame 0 again.
        Invoke("Animation", 1f);
        animationFrame++;
        if (animationFrame != unicornAnimation.Length) {
            unicorn.sprite = unicornAnimation[animationFrame];
        } else {
            animationFrame = -1;
        }
    }
}
