/*
 * Records slot-to-attachment choices for a Spine skeleton and reapplies all of them each time the
 * linked AnimationController begins an animation. ActivateSlot checks a slot and attachment
 * against the skeleton, appends the pair, and applies the whole list at once.
 */
using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Utils {

    /// <summary>
    /// Class that can change slots and attachemnts on Spine animations pre-runtime.
    /// </summary>
    public class SlotsChanger : MonoBehaviour {

        [SerializeField]
        private SkeletonAnimation mySkeletonAnimation;
        /// <summary>
        /// Read from mySkeletonAnimation in Start, so calling ActivateSlot before Start finds it
        /// unset.
        /// </summary>
        private Spine.Skeleton mySkeleton;

        [SerializeField]
        private AnimationController myAnimController;

        /// <summary>
        /// These are parallel lists: index i of allSlots pairs with index i of allAttachments. A
        /// repeated slot is stored again, and its later entry wins when the list is reapplied.
        /// </summary>
        private List<string> allSlots = new List<string>();
        private List<string> allAttachments = new List<string>();


        private void Start() {

            mySkeleton = mySkeletonAnimation.Skeleton;
            myAnimController.OnAnimationBegin += ReSetAttachments;
        }

        private void OnDestroy() {
            myAnimController.OnAnimationBegin -= ReSetAttachments;
        }

        public void ActivateSlot(string chosenSlot, string chosenAttachment, MonoBehaviour element) {
            Debug.Log("[SlotChanger] Activating Attachment on: " + gameObject.name + " Fired from: " + element);

            // An empty string or the text "null" both mean clearing the slot, passed on as a null
            // attachment.
            if (chosenAttachment == string.Empty || chosenAttachment == "null") {
                chosenAttachment = null;
            }

            // A null attachment skips the attachment lookup and needs only a valid slot.
            if (mySkeleton.FindSlot(chosenSlot) != null && (chosenAttachment == null || mySkeleton.GetAttachment(chosenSlot, chosenAttachment) != null)) {
                allSlots.Add(chosenSlot);
                allAttachments.Add(chosenAttachment);
                ReSetAttachments();

            } else {
                Debug.LogException(new ArgumentException("[SlotChanger] Invalid Slot or Attachment in Current Element: " + element));
            }
        }

        public void ReSetAttachments() {
            Debug.Log("[SlotChanger] Resetting Attachments on: " + gameObject.name);
            for (int i = 0; i < allSlots.Count; i++) {
                mySkeleton.SetAttachment(allSlots[i], allAttachments[i]);
            }
        }
        
    }

}
