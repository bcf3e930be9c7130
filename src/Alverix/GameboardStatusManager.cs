/*
 * Keeps tracking data for 40 gameboards, keyed by ids 1 to 40, and tracks which board is active.
 * StartGameboard marks a board active, and StopGameboard ends it as either finished or stopped.
 * Completion is judged from each board's finish count in the current session. ResetCompletion and
 * Dispose both write the counts to PlayerPrefs, so Dispose must run before shutdown for the
 * session counts to persist.
 */
using System;
using System.Collections.Generic;
using Utils;

namespace Alverix
{    
    public class GameboardStatusManager : IDisposable, IDependency
    {
        /// <summary>
        /// Set by GameboardStatusTracker in its Awake to the id of the board being opened, or to 0
        /// for boards 20 and 40.
        /// </summary>
        public int lastBoard;
        private Dictionary<int, GameboardTrackingData> gameboards;

        public bool startOfGame = true;

        public GameboardStatusManager()
        {
            gameboards = new Dictionary<int, GameboardTrackingData>();
            // Ids run from 1 to 40: i = 0 gives id 1, and i = 39 gives id 40.
            for (int i = 0; i < 40; ++i)
            {
                GameboardTrackingData data = new GameboardTrackingData(i + 1);
                gameboards.Add(i + 1, data);
            }
        }

        public IEnumerable<GameboardTrackingData> Gameboards
        {
            get
            {
                return gameboards.Values;
            }
        }

        /// <summary>
        /// The board most recently started. It stays set after that board stops, and it is null
        /// until the first successful start.
        /// </summary>
        public GameboardTrackingData ActiveGameboard
        {
            get;
            private set;
        }

        public bool CompletedAll
        {
            get
            {
                // True only when all 40 boards have finished at least once this session; a single
                // unfinished board makes it false.
                bool completedAll = true;
                foreach (int i in gameboards.Keys)
                {
                    if (!IsCompleted(i))
                    {
                        completedAll = false;
                    }
                }

                return completedAll;
            }
        }

        public int NumCompleted
        {
            get
            {
                int completed = 0;
                foreach (int i in gameboards.Keys)
                {
                    if (IsCompleted(i))
                    {
                        completed++;
                    }
                }

                return completed;
            }
        }

        public void Dispose()
        {
            foreach (GameboardTrackingData data in gameboards.Values)
            {
                data.Dispose();
            }
        }

        public void StartGameboard(int gameboardId)
        {
            // An unknown id falls out of the loop without starting anything or logging.
            foreach (KeyValuePair<int, GameboardTrackingData> pair in gameboards)
            {
                if (pair.Key == gameboardId)
                {
                    // A board that is already active is not restarted, so its start counts are not
                    // raised twice.
                    if (!pair.Value.Active)
                    {
                        ActiveGameboard = pair.Value;
                        ActiveGameboard.Start();
                        UnityEngine.Debug.Log("[GameboardStatus] Started gameboard: " + gameboardId);
                    }
                    else
                    {
                        UnityEngine.Debug.Log("[GameboardStatus] Unable to start gameboard: " + gameboardId);
                    }

                    break;
                }
            }
        }

        public void StopGameboard(int gameboardId, bool finished)
        {
            // Precondition: some board must have been started first, because ActiveGameboard is
            // null before that and this check would throw. An id that does not match the active
            // board is only logged.
            if (ActiveGameboard.ID == gameboardId && ActiveGameboard.Active)
            {
                if (finished)
                {
                    UnityEngine.Debug.Log("[GameboardStatus] Finished gameboard: " + gameboardId);
                }
                ActiveGameboard.Stop(finished);
                UnityEngine.Debug.Log("[GameboardStatus] Stopped gameboard: " + gameboardId);
            }
            else
            {
                UnityEngine.Debug.Log("[GameboardStatus] Unable to stop gameboard: " + gameboardId);
            }
        }
        
        public void ResetCompletion()
        {
            // Each Reset also writes that board's counts to PlayerPrefs before clearing them.
            foreach (GameboardTrackingData data in gameboards.Values)
            {
                data.Reset();
            }
        }

        public void SetCompleted(int gameboardId)
        {
            GameboardTrackingData dataFound = null;
            foreach (GameboardTrackingData data in Gameboards)
            {
                if (data.ID == gameboardId)
                {
                    dataFound = data;
                    break;
                }
            }
            // Precondition: gameboardId must be between 1 and 40, because any other id leaves
            // dataFound null and this call throws.
            dataFound.SetCompleted();
        }

        public bool IsCompleted(int gameboardId)
        {
            foreach (GameboardTrackingData data in Gameboards)
            {
                if (data.ID == gameboardId)
                {
                    // Completion is per session: it reads the session finish count, which Reset
                    // clears, not the stored total. An unknown id gives false.
                    return data.NumTimesFinishedSession > 0;
                }
            }

            return false;
        }
    }
}
