/*
 * A link condition that turns valid once a given event type is dispatched. Create clears the flag,
 * RegisterEventDispatcher subscribes OnEventReceived, and Destroy unsubscribes, so registration
 * must happen before Destroy.
 */
using UnityEngine;

namespace Utils
{
    public class EventReceivedCondition : LinkCondition, ICommunicant
    {
        /// <summary>
        /// Holds the event type's name; both subscribing and unsubscribing resolve it with
        /// System.Type.GetType.
        /// </summary>
        [SerializeField]
        [TypeDropdown(typeof(IStateEvent))]
        private string @event;

        private IEventDispatcher eventDispatcher;
        private bool isValid;

        public override bool IsValid
        {
            get
            {
                return isValid;
            }
        }

        public override void Create()
        {
            isValid = false;
        }

        public override void Destroy()
        {
            eventDispatcher.RemoveListener(System.Type.GetType(@event), OnEventReceived);
        }

        public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
        {
            this.eventDispatcher = eventDispatcher;
            this.eventDispatcher.AddListener(System.Type.GetType(@event), OnEventReceived);
        }

        private void OnEventReceived()
        {
            // Once set, it stays true until Create runs again.
            isValid = true;
        }
    }
}
