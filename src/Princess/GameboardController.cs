/*
 * Makes the panda react to jigsaw progress. Each placed element shows the happy sprite for
 * changeAnimCooldown seconds, after which Update switches back to the sad sprite. Completing the
 * jigsaw shows the final sprite, plays a sound and marks the board complete one second later.
 */
using UnityEngine;
using Utils;

namespace Princess {
    public class GameboardController : MonoBehaviour {
        
        [SerializeField]
        Sprite[] pandaSprites;
        [SerializeField]
        Jigsaw gameBoardJigsaw;
        [SerializeField]
        SpriteRenderer spriteToChange;
        [SerializeField]
        float changeAnimCooldown;
        [SerializeField]
        GeneralGameboardFunctions gameboardFunctions;
        [SerializeField]
        AudioAsset completeAudio;

        AudioManager manager;

        float currentChangeAnimCooldown;
        bool sadface;
        bool completed;
        
        void Start () {
            gameBoardJigsaw.onElementPlacedEvent += ChangePandaSpriteOnElement;
            gameBoardJigsaw.onJigsawCompleteEvent += PandaComplete;
            sadface = true;
            manager = Dependencies.Get<AudioManager>();
        }
    
        void Update () {
            if (currentChangeAnimCooldown < Time.time && !sadface && !completed) {
                // Passing null selects the sad branch; the completed flag keeps this from
                // overwriting the final sprite.
                ChangePandaSpriteOnElement(null);
            }
        }

        void ChangePandaSpriteOnElement (JigsawElement element) {

            if (element != null) {
                spriteToChange.sprite = pandaSprites[1];
                // Each new placement pushes the deadline later; e.g. a cooldown of 2 with
                // placements at times 5 and 6 keeps the happy face until 8.
                currentChangeAnimCooldown = Time.time + changeAnimCooldown;
                sadface = false;
            } else {
                spriteToChange.sprite = pandaSprites[0];
                sadface = true;
            }

        }

        void PandaComplete () {
            spriteToChange.sprite = pandaSprites[2];
            completed = true;
            manager.Play(completeAudio, false);
            Invoke("CompleteGameboard", 1);
        }

        void CompleteGameboard () {
            gameboardFunctions.CompletedGameboard();
        }
    }
}
