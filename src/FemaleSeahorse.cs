/*
 * Hands out flowers on cue from Spine animation events: each OnFlowerGive event shows the next
 * configured slot and attachment pair through the slot changer. Separately, animation stop events
 * with the keys ObjectGiven, OnBegin or OnStop reset all attachments on the slot changer. The
 * Spine handler is attached once in Start, while the local event listener follows the enable
 * state.
 */
using UnityEngine;
using Utils;

public class FemaleSeahorse : MonoBehaviour {

    [SerializeField]
    SkeletonAnimation skeletonAnimation;
    [SerializeField]
    LocalEvents localEvent;

    [SerializeField]
    SlotsChanger slotChanger;
    [SerializeField]
    string[] slotKeys;
    [SerializeField]
    string[] attachmentKeys;
    /// <summary>
    /// Index into the parallel slotKeys and attachmentKeys arrays; it advances on every flower
    /// event even when the pair is missing, so a bad entry is skipped rather than retried.
    /// </summary>
    int currentFlowerCount;

    protected void Start () {
        skeletonAnimation.state.Event += HandleEvent;
    }

    protected void OnEnable () {
        localEvent.AddListener<AnimationStopEvent>(AnimationStopEvents);
    }

    protected void OnDisable () {
        localEvent.RemoveListener<AnimationStopEvent>(AnimationStopEvents);
    }

    void AnimationStopEvents (AnimationStopEvent evt) {
        switch (evt.Key) {
            case "ObjectGiven":
                ReSetMyAttachments();
                break;
            case "OnBegin":
                ReSetMyAttachments();
                break;
            case "OnStop":
                ReSetMyAttachments();
                break;
        }
    }

    void ReSetMyAttachments () {
        slotChanger.ReSetAttachments();
    }

    void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e) {
        Debug.Log("[Female Seahorse] anim event: " + e.Data.Name);
        switch (e.Data.Name) {
            case "OnFlowerGive":
                GetNewFlower();
                break;
        }
    }

    void GetNewFlower () {
        if (slotKeys.Length > currentFlowerCount &&
            attachmentKeys.Length > currentFlowerCount &&
            slotKeys[currentFlowerCount] != string.Empty &&
            attachmentKeys[currentFlowerCount] != string.Empty) {
            slotChanger.ActivateSlot(slotKeys[currentFlowerCount], attachmentKeys[currentFlowerCount], this);
        } else {
            Debug.LogError("[Female Seahorse] No slotkeys or attachmentkeys on element: " + this);
        }
        currentFlowerCount++;
    }
}
