/*
 * Shows the lion and tiger happy while the lion is dragged and sad otherwise, then plays a short
 * sprite animation when the jigsaw completes. Update compares the new emotion with the previous
 * frame's, so sprites are swapped only on a change. On completion the separate sprites are hidden
 * in favour of the combined one and a heart object. StartCompleteAnim then cycles
 * completeAnimSprites every completeAnimDelay seconds for 20 frames before the board is marked
 * complete.
 */
using UnityEngine;
using Utils;

namespace Princess {
    public class Gameboard12Controller : MonoBehaviour {
        
        [SerializeField]
        Sprite[] lionSprites;
        [SerializeField]
        Sprite[] tigerSprites;
        [SerializeField]
        Jigsaw gameBoardJigsaw;
        [SerializeField]
        SpriteRenderer lion;
        [SerializeField]
        SpriteRenderer tiger;
        [SerializeField]
        SpriteRenderer tigerAndLion;
        [SerializeField]
        GameObject hearth;
        [SerializeField]
        GeneralGameboardFunctions gameboardFunctions;
        [SerializeField]
        Draggable lionDraggable;
        [SerializeField]
        float completeAnimDelay;
        [SerializeField]
        Sprite[] completeAnimSprites;
        int counter;
        int animCounter;

        /// <summary>
        /// Defaults to Happy, so an undragged lion triggers the swap to Sad on the first frame.
        /// </summary>
        EmotionState currentState;

        enum EmotionState {
            Happy,
            Sad
        }

        void Start () {
            gameBoardJigsaw.onJigsawCompleteEvent += GameboardComplete;
        }

        void Update () {
            EmotionState checkCurrentState = currentState;

            if (lionDraggable.IsDragging) {
                currentState = EmotionState.Happy;
            } else {
                currentState = EmotionState.Sad;
            }

            if (checkCurrentState != currentState) {
                ChangeSprite();
            }
        }

        void ChangeSprite () {
            switch (currentState) {
                case EmotionState.Happy:
                    // Index 1 is the happy sprite and index 0 the sad one in both arrays.
                    lion.sprite = lionSprites[1];
                    tiger.sprite = tigerSprites[1];
                    break;
                case EmotionState.Sad:
                    lion.sprite = lionSprites[0];
                    tiger.sprite = tigerSprites[0];
                    break;
            }
        }

        void GameboardComplete () {
            tigerAndLion.gameObject.SetActive(true);
            hearth.SetActive(true);
            lion.gameObject.SetActive(false);
            tiger.gameObject.SetActive(false);
            StartCompleteAnim();
        }

        void StartCompleteAnim () {
            // Always runs 20 frames whatever the array length; e.g. with 6 sprites it loops
            // indices 0–5 three times plus 0–1, then completes the board.
            if (animCounter != 20) {
                tigerAndLion.sprite = completeAnimSprites[counter];
                counter++;
                if (counter > completeAnimSprites.Length-1) {
                    counter = 0;
                }
                animCounter++;
                Invoke("StartCompleteAnim", completeAnimDelay);
            } else {
                CompleteGameboard();
            }
        }

        void CompleteGameboard () {
            gameboardFunctions.CompletedGameboard();
        }
    }
}
