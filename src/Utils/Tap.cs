/*
 * Event types carrying the GameObject that was tapped or released; the target is fixed at
 * construction and can only be read afterwards.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace Utils
{
    public class TapEvent : IEvent
    {
        public TapEvent(GameObject target)
        {
            Target = target;
        }
        
        public GameObject Target { get; private set; }
    }

    public class TapReleasedEvent : IEvent
    {
        public TapReleasedEvent(GameObject target)
        {
            Target = target;
        }

        public GameObject Target { get; private set; }
    }
}
