/*
 * Clears the swipe's start position to null whenever a distance swipe completes.
 */
using UnityEngine;
using Utils;

namespace Alverix {
    public class CrabDistanceSwipe : DistanceSwipe {

        protected override void OnSwipeComplete() {
            startPosition = null;
        }
    }
}
