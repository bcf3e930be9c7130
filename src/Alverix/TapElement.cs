/*
 * A tappable scene element that exposes its sprite, slot key and attachment key, and reports its
 * tapID to an ordered tap game on each tap after the base Tap handling.
 */
using UnityEngine;
using Utils;

namespace Alverix
{
    public class TapElement : Tap
    {
        [SerializeField] private string slotKey;
        [SerializeField] protected string attachmentKey;
        [SerializeField] protected int tapID;
        [SerializeField] private OrderedTapGame orderedTapGame;
        [SerializeField] private Sprite tapSprite;

        public Sprite Sprite
        {
            get { return tapSprite; }
        }

        public string AttachmentKey
        {
            get { return attachmentKey; }
        }

        public string SlotKey
        {
            get { return slotKey; }
        }

        protected override void OnTap()
        {
            base.OnTap();
            HandleTap();
        }

        private void HandleTap()
        {
            // Without an assigned game, a tap only runs the base behaviour.
            if (orderedTapGame != null)
            {
                orderedTapGame.HandleTapElement(tapID);
            }
        }
    }
}
