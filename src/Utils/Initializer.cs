/*
 * Gathers one IInitializer from each configured GameObject at Awake, keeping the array order.
 * Every LateUpdate then polls their Done flags and, once all report done, sends an
 * InitializedEvent through the dispatcher handed in by RegisterEventDispatcher. The event goes out
 * on every LateUpdate in which all are done, not only on the first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Checks every frame whether all the initializers are done and notifies when they are
    /// </summary>
    public class Initializer : MonoBehaviour, ICommunicant
    {
        // The GameObject are located in a specific order
        [SerializeField]
        private GameObject[] initializerObjects;
        // The scripts need to be get in a specific order
        private List<IInitializer> initializers;

        /// <summary>
        /// Stays unset until RegisterEventDispatcher runs, so that call must come before all
        /// initializers report done.
        /// </summary>
        private IEventDispatcher eventDispatcher;

        /// <summary>
        /// Store the referenced dispatcher. This is from the interface ICommunicant.
        /// </summary>
        public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
        {
            this.eventDispatcher = eventDispatcher;
        }

        protected void Awake()
        {
            initializers = new List<IInitializer>();

            foreach (GameObject initGO in initializerObjects)
            {
                // An object that should have one of the initializers script
                IInitializer init = initGO.GetComponent(typeof(IInitializer)) as IInitializer;
                // GetComponent returns null when the object has no IInitializer, so such an object
                // adds a null entry here.
                initializers.Add(init);
            }
        }

        // LateUpdate -> The updates should have been completed if there is need to
        protected void LateUpdate()
        {
            // Only true if all the initializers are done
            bool allInitialized = true;
            // Check if all the initializers are done
            foreach (IInitializer init in initializers)
            {
                if (!init.Done)
                {
                    // One unfinished initializer is enough to decide the frame, so the loop stops
                    // at the first one.
                    allInitialized = false;
                    break;
                }
            }

            // If all initializers are done, notify this all
            if (allInitialized)
                eventDispatcher.Invoke(new InitializedEvent());
        }
    }

    /* Initialize event */
    public class InitializedEvent : IEvent
    {
    }
}
