/*
 * Stops or disposes the AudioManager's channels whenever one of six screen-change events arrives.
 * The dispatcher comes in through RegisterEventDispatcher, and the AudioManager is fetched from
 * Dependencies in Awake. Start subscribes StartDisposer to every event, OnDisable unsubscribes
 * it, and OnEnable subscribes it again once Start has run. The stopInsteadOfDispose flag picks
 * StopAll(true) over Dispose.
 */
namespace Utils
{
    using UnityEngine;
    using Alverix;

    public class DisposeChannels : MonoBehaviour, ICommunicant
    {
        private IEventDispatcher eventDispatcher;
        private AudioManager audioManager;
        /// <summary>
        /// False by default, so screen changes dispose the channels instead of only stopping them.
        /// </summary>
        [SerializeField] private bool stopInsteadOfDispose = false;
        private bool started;

        public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
        {
            this.eventDispatcher = eventDispatcher;
        }

        private void Awake()
        {
            audioManager = Dependencies.Get<AudioManager>();
        }

        private void OnEnable()
        {
            if (started)
            {
                Start();
            }
        }

        /// <summary>
        /// The first subscribing happens here, so RegisterEventDispatcher must run before this
        /// Start; with no dispatcher given, no listener is ever added.
        /// </summary>
        void Start() {
            started = true;
            if (eventDispatcher != null)
            {
                Debug.Log("adding eventlisteners");
                    eventDispatcher.AddListener<GoToMainMenuEvent>(StartDisposer);
                    eventDispatcher.AddListener<GoToMoreAppsEvent>(StartDisposer);
                    eventDispatcher.AddListener<GoToSettingsMenuEvent>(StartDisposer);
                    eventDispatcher.AddListener<GoToNextGame>(StartDisposer);
                    eventDispatcher.AddListener<GoToGamesOneEvent>(StartDisposer);
                    eventDispatcher.AddListener<GoToGamesTwoEvent>(StartDisposer);
            }
        }

        private void OnDisable()
        {

            if (eventDispatcher != null)
            {
                Debug.Log("removing eventlisteners");
                eventDispatcher.RemoveListener<GoToMainMenuEvent>(StartDisposer);
                eventDispatcher.RemoveListener<GoToMoreAppsEvent>(StartDisposer);
                eventDispatcher.RemoveListener<GoToSettingsMenuEvent>(StartDisposer);
                eventDispatcher.RemoveListener<GoToNextGame>(StartDisposer);
                eventDispatcher.RemoveListener<GoToGamesOneEvent>(StartDisposer);
                eventDispatcher.RemoveListener<GoToGamesTwoEvent>(StartDisposer);
            }
        }

        /// <summary>
        /// Shared handler for all six events; it never reads the event object.
        /// </summary>
        private void StartDisposer(IStateEvent evt)
        {
            Debug.Log("Disposing/stopping sounds");
            if (stopInsteadOfDispose)
            {
                StopAllSounds();
            }
            else {

                DisposeAllChannels();
            }
        }

        private void StopAllSounds()
        {
            Debug.Log("[DisposeChannels] Stopping of current AudioChannels");
            audioManager.StopAll(true);
        }

        private void DisposeAllChannels()
        {
            Debug.Log("[DisposeChannels] Disposing of current AudioChannels");
            audioManager.Dispose();
        }
    }
}
