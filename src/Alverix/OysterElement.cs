/*
 * Forwards each tap to the pearl finder with this element's tapID, and exposes a settable alias
 * for attachmentKey so the finder can swap the shown attachment.
 */
using UnityEngine;

namespace Alverix {
    public class OysterElement : TapElement {

        [SerializeField]
        OysterPearlFinder oysterPearlFinder;

        public string SetAttachmentKey {
            get { return attachmentKey; }
            set { attachmentKey = value; }
        }

        protected override void OnTap () {
            base.OnTap();
            HandleTap();
        }

        void HandleTap () {
            if (oysterPearlFinder != null) {
                oysterPearlFinder.HandleTapElement(tapID);
            }
        }
	}					
}
