/*
 * Runs a find-the-pearl game over a set of oyster elements. A hidden answer index is drawn at
 * Start. Tapping a wrong oyster plays the round's action animation and shows that oyster's
 * attachment through the slot changer. Tapping the right one shows the pearl attachment, draws a
 * new answer and advances the round. After roundsRequired correct rounds the oysters are hidden
 * and the completion animation plays after completeDelay; otherwise ResetOysters briefly hides
 * them, restores every slot and re-enables taps.
 */
using System.Collections;
using UnityEngine;
using Utils;

namespace Alverix {
    public class OysterPearlFinder : OrderedTapGame {

        [SerializeField]
        int minObjects;
        [SerializeField]
        int maxObjects;

        [SerializeField]
        OysterElement[] oysterElements;

        int currentRoundAnswer;

        void Start () {
            // Random.Range with ints excludes the maximum, so the answer lies from minObjects to
            // maxObjects-1 and must be a valid oysterElements index.
            currentRoundAnswer = Random.Range(minObjects, maxObjects);
        }

        public override void EnableTapElements (bool value) {
            foreach (var element in oysterElements) {
                element.gameObject.SetActive(value);
            }
        }

        public override void HandleTapElement (int id) {
            if (currentRoundAnswer != id) {
                if (actionAnimations.Length != 0) {
                    controller.Play(actionAnimations[roundCounter]);
                }

                if (slotChanger != null &&
                oysterElements[id].SlotKey != string.Empty &&
                oysterElements[id].AttachmentKey != string.Empty) {
                    
                    switch (id) {
                        case 4:
                            // Element 4 gets a fixed no-pearl attachment key before it is shown;
                            // other ids show their configured key.
                            oysterElements[id].SetAttachmentKey = "1_Open_Oyster_NoPearl";
                            break;
                    }

                    slotChanger.ActivateSlot(oysterElements[id].SlotKey, oysterElements[id].AttachmentKey, oysterElements[id]);
                }
            } else {
                currentRoundAnswer = Random.Range(minObjects, maxObjects);
                
                if (slotChanger != null &&
                oysterElements[id].SlotKey != string.Empty &&
                oysterElements[id].AttachmentKey != string.Empty) {
                    
                    // The pearl key is applied only for this one ActivateSlot call, then the
                    // element's own key is put back so later wrong taps show the usual attachment.
                    string oldAttachmentKey = oysterElements[id].AttachmentKey;
                    oysterElements[id].SetAttachmentKey = "6_Open_Oyster_Pearl";

                    slotChanger.ActivateSlot(oysterElements[id].SlotKey, oysterElements[id].AttachmentKey, oysterElements[id]);
                    
                    oysterElements[id].SetAttachmentKey = oldAttachmentKey;

                    // The round advances only inside this slot check, so a correct tap on an
                    // element lacking slot or attachment keys draws a new answer without counting.
                    roundCounter++;
                    
                    if (roundCounter == roundsRequired) {
                        EnableTapElements(false);
                        Invoke("PlayCompleteAnimation", completeDelay);
                    } else {
                        StartCoroutine(ResetOysters());
                    }
                }

                // A correct tap also plays playOnFail when it is set, and otherwise logs a
                // warning.
                if (playOnFail != string.Empty) {
                    controller.Play(playOnFail);
                } else {
                    Debug.LogWarning("[Ordered Tap Game] Rounds required not set and/or playOnFail animation not set on: " + gameObject.name);
                }
            }
        }

        IEnumerator ResetOysters () {
            EnableTapElements(false);
            yield return new WaitForSeconds(1);
            for (int i = 0; i < oysterElements.Length; i++) {
                var keyHolder = oysterElements[i].AttachmentKey;
                // The slot key serves as the attachment for the reset display, after which the
                // element's own key is restored.
                oysterElements[i].SetAttachmentKey = oysterElements[i].SlotKey;
                slotChanger.ActivateSlot(oysterElements[i].SlotKey, oysterElements[i].AttachmentKey, oysterElements[i]);
                oysterElements[i].SetAttachmentKey = keyHolder;
            }
            EnableTapElements(true);
        }

        void PlayCompleteAnimation () {
            controller.Play(completeAnimation);
        }
    }   
}
