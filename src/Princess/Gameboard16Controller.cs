/*
 * Shows the dragon hungry while any drag element is being dragged and calm otherwise. On jigsaw
 * completion it swaps the sprite for the skeleton dragon, plays the completion sound and marks the
 * board complete after delay seconds.
 */
using UnityEngine;
using Utils;

namespace Princess {
    public class Gameboard16Controller : MonoBehaviour {
        
        [SerializeField]
        Sprite[] dragonSprites;
        [SerializeField]
        GameObject dragonWithSkeleton;
        [SerializeField]
        Jigsaw gameBoardJigsaw;
        [SerializeField]
        SpriteRenderer spriteToChange;
        [SerializeField]
        GeneralGameboardFunctions gameboardFunctions;
        [SerializeField]
        Draggable[] dragElements;
        [SerializeField]
        int delay;
        [SerializeField]
        AudioAsset completeAudio;

        AudioManager manager;

        void Start () {
            manager = Dependencies.Get<AudioManager>();
            gameBoardJigsaw.onJigsawCompleteEvent += StartCompleteAnim;
        }
    
        void Update () {
            bool hungry = false;

            // Stops at the first dragged element, since one is enough to make the dragon hungry.
            foreach (var element in dragElements) {
                if (element.IsDragging) {
                    hungry = true;
                    break;
                }
            }

            ChangeSprite(hungry);
        }

        void ChangeSprite (bool hungry) {
            // The sprite is assigned only when it differs, index 1 for hungry and 0 otherwise, so
            // the call made every frame avoids redundant writes.
            if (hungry && spriteToChange.sprite != dragonSprites[1]) {
                spriteToChange.sprite = dragonSprites[1];
            } else if(!hungry && spriteToChange.sprite != dragonSprites[0]) {
                spriteToChange.sprite = dragonSprites[0];
            }
        }

        void StartCompleteAnim () {
            spriteToChange.gameObject.SetActive(false);
            dragonWithSkeleton.SetActive(true);
            // Invoke takes seconds, and the int delay is widened to float.
            Invoke("CompleteGameboard", delay);
            manager.Play(completeAudio, false);
        }

        void CompleteGameboard () {
            gameboardFunctions.CompletedGameboard();
        }
    }
}
