/*
 * Ties a board's lifetime to the status manager. Awake looks up the parent Gameboard's id and
 * records it as lastBoard. OnEnable starts the board and listens for GameboardCompletionEvent.
 * OnDisable stops the board, marking it finished if the event arrived while enabled, and then
 * notifies the analytic component.
 */
using UnityEngine;
using Utils;

namespace Alverix
{

    public class GameboardStatusTracker : MonoBehaviour
    {
        private GameboardStatusManager statusManager;

        [SerializeField]
        private AnalyticComponent analyticComponent;
   
        private int gameboardId;
        private bool finished;
 
        protected void Awake()
        {
            statusManager = Dependencies.Get<GameboardStatusManager>();
            gameboardId = GetComponentInParent<Gameboard>().ID;
            GameboardStatus.currentGameboard = gameboardId;
            // Boards 20 and 40 store 0 as lastBoard; every other board stores its own id.
            if (gameboardId == 20 || gameboardId == 40)
            {
                statusManager.lastBoard = 0;
            }
            else
            {
                statusManager.lastBoard = gameboardId;
            }
        }

        protected void OnEnable()
        {
            GlobalEvents.AddListener<GameboardCompletionEvent>(OnGameboardCompletedEvent);
            finished = false;

            statusManager.StartGameboard(gameboardId);
        }

        protected void OnDisable()
        {
            GlobalEvents.RemoveListener<GameboardCompletionEvent>(OnGameboardCompletedEvent);

            statusManager.StopGameboard(gameboardId, finished);
            analyticComponent.OnStoppedBoard();
        }

        private void OnGameboardCompletedEvent(GameboardCompletionEvent evt)
        {
            // Read by OnDisable to decide whether the board stops as finished or merely stopped.
            finished = true;
        }
    }
}
