/*
 * Reacts to a tap by switching a Spine slot attachment and enabling another script after a delay.
 */
using Spine.Unity;
using UnityEngine;

namespace Utils
{
    public class ChangeSlotTap : Tap
    {
        [SerializeField] private SlotsChanger slotChanger;
        [SerializeField] private string spineSlot;
        [SerializeField] private string spineAttachment;
        [SerializeField] private MonoBehaviour scriptToActivate;
        [SerializeField] private float delay;
        [SerializeField] private bool disableThisOnComplete = true;
        protected override void OnTap()
        {
            // Base tap handling is not called; the tap area is switched off for the delay and
            // switched back on when DoStuff runs.
            tapArea.enabled = false;
            Invoke("DoStuff", delay);
        }

        private void DoStuff()
        {
            tapArea.enabled = true;
            
            // An empty slot name skips the slot change, but scriptToActivate is still enabled.
            if (slotChanger != null && spineSlot != string.Empty)
            {
                slotChanger.ActivateSlot(spineSlot, spineAttachment, this);
            }
        
            scriptToActivate.enabled = true; 
            if (disableThisOnComplete)
            {
                enabled = false;
            }
        }
    }
}
