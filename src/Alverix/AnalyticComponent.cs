/*
 * Sends analytics hits for one screen. Enabling the component logs a screen view and, if a
 * gameboard is assigned, a start event. OnStoppedBoard logs a finish or stop event for the same
 * board. The analytics service and the gameboard status manager come from the Dependencies
 * registry in Awake, and the board's completion status chooses the event action.
 */
namespace Alverix
{
    using UnityEngine;
    using Utils;

    public class AnalyticComponent : MonoBehaviour
    {
        [SerializeField]
        private string screenName;

        [SerializeField]
        private Gameboard gameBoard;

        private GoogleAnalytics googleAnalytics;
        private GameboardStatusManager gameboardStatus;
        private bool finished = false;

        public string ScreenName
        {
            get { return screenName; }
        }

        protected void Awake()
        {
            // Disabling inside Awake keeps Unity from calling OnEnable, so no hits are sent while
            // tracking is off.
            if (GlobalAppInfoData.IsTracking == false)
            {
                enabled = false;
            }

            googleAnalytics = Dependencies.Get<GoogleAnalytics>();
            gameboardStatus = Dependencies.Get<GameboardStatusManager>();

            if (googleAnalytics == null || gameboardStatus == null)
            {
                Debug.LogWarning("[Analytic Component] GoogleAnalytics and/or GameboardStatusManager not found!");
            }
        }

        public void OnEnable()
        {
            if (gameBoard != null)
            {
                var gameBoardId = gameBoard.ID;
                var hitBuilder = new EventHitBuilder();
                hitBuilder.SetEventCategory(screenName);
                // A board that is already completed when it starts is reported as "Start after
                // finish" instead of "Start".
                hitBuilder.SetEventAction(gameboardStatus.IsCompleted(gameBoardId) ? "Start after finish" : "Start");
                googleAnalytics.LogEvent(hitBuilder);
            }
            var screenNameBuilder = new AppViewHitBuilder();
            screenNameBuilder.SetScreenName(screenName);
            googleAnalytics.LogScreen(screenNameBuilder);
        }

        public void OnStoppedBoard()
        {
            if (gameBoard != null)
            {
                var gameBoardId = gameBoard.ID;
                var hitBuilder = new EventHitBuilder();
                hitBuilder.SetEventCategory(screenName);
                Debug.Log(gameboardStatus.IsCompleted(gameBoardId) ? "Finish" : "Stop");
                // Completion is read when the board stops: a completed board gives "Finish", and
                // any other state gives "Stop".
                hitBuilder.SetEventAction(gameboardStatus.IsCompleted(gameBoardId) ? "Finish" : "Stop");
                googleAnalytics.LogEvent(hitBuilder);
            }
        }
    }
}
