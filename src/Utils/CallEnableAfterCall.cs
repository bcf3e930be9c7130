/*
 * Advances the linked EnableAfterCall sequence by one step whenever OnComplete is called on this
 * animation component.
 */
using UnityEngine;

namespace Utils {
    public class CallEnableAfterCall : AnimationComponent {

        [SerializeField]
        EnableAfterCall enableAfterCall;

        public override void OnComplete(AnimationController animationController, IEventDispatcher eventDispatcher) {
            enableAfterCall.Next();
        }
    }
}
