/*
 * Holds one gameboard's play counts: four totals loaded from PlayerPrefs at construction, and four
 * session counts raised by Start, Stop and SetCompleted. Dispose writes each total plus its
 * session count back under the same id-suffixed keys, and Reset adds the session counts to the
 * totals. Start and Stop alternate through the Active flag, so repeated calls while in the same
 * state are ignored.
 */
using System;
using UnityEngine;

namespace Alverix
{
    public class GameboardTrackingData : IDisposable
    {
        public readonly int ID;
        public int NumTimesStarted;
        public int NumTimesStartedAfterFinish;
        public int NumTimesStopped;
        public int NumTimesFinished;

        public GameboardTrackingData(int id)
        {
            ID = id;
            // Each key is a prefix followed by the id; for example, id 7 reads
            // "num_times_started_7". A missing key gives 0.
            NumTimesStarted = PlayerPrefs.HasKey("num_times_started_" + id) ? PlayerPrefs.GetInt("num_times_started_" + id) : 0;
            NumTimesStartedAfterFinish = PlayerPrefs.HasKey("num_times_started_after_finish_" + id) ? PlayerPrefs.GetInt("num_times_started_after_finish_" + id) : 0;
            NumTimesStopped = PlayerPrefs.HasKey("num_times_stopped_" +  id) ? PlayerPrefs.GetInt("num_times_stopped_" + id) : 0;
            NumTimesFinished = PlayerPrefs.HasKey("num_times_finished_" + id) ? PlayerPrefs.GetInt("num_times_finished_" + id) : 0;

            // -1 marks a time that has not been recorded yet.
            StartTime = -1;
            StopTime = -1;
            NumTimesStartedSession = 0;
            NumTimesStartedAfterFinishSession = 0;
            NumTimesStoppedSession = 0;
            NumTimesFinishedSession = 0;

            Active = false;
        }

        public float StartTime
        {
            get;
            private set;
        }

        public float StopTime
        {
            get;
            private set;
        }

        public int NumTimesStartedSession
        {
            get;
            private set;
        }

        public int NumTimesStartedAfterFinishSession
        {
            get;
            private set;
        }

        public int NumTimesStoppedSession
        {
            get;
            private set;
        }

        public int NumTimesFinishedSession
        {
            get;
            private set;
        }

        public bool Active
        {
            get;
            private set;
        }

        public void Dispose()
        {
            // Worked example: a stored total of 5 plus 2 session starts writes 7. The stored
            // fields themselves do not change here.
            PlayerPrefs.SetInt("num_times_started_" + ID, NumTimesStarted + NumTimesStartedSession);
            PlayerPrefs.SetInt("num_times_started_after_finish_" + ID, NumTimesStartedAfterFinish + NumTimesStartedAfterFinishSession);
            PlayerPrefs.SetInt("num_times_stopped_" + ID, NumTimesStopped + NumTimesStoppedSession);
            PlayerPrefs.SetInt("num_times_finished_" + ID, NumTimesFinished + NumTimesFinishedSession);
        }

        public void Reset()
        {
            // Saving first keeps the session counts in PlayerPrefs before they are zeroed below,
            // and the totals take them in so that a later Dispose does not write them over.
            Dispose();
            NumTimesStarted += NumTimesStartedSession;
            NumTimesStartedAfterFinish += NumTimesStartedAfterFinishSession;
            NumTimesStopped += NumTimesStoppedSession;
            NumTimesFinished += NumTimesFinishedSession;

            NumTimesStartedSession = 0;
            NumTimesStartedAfterFinishSession = 0;
            NumTimesStoppedSession = 0;
            NumTimesFinishedSession = 0;
        }

        public void Start()
        {
            if (!Active)
            {
                // Only the first start in a session counts here, so this count is at most 1. Every
                // later start, finished or not, goes to NumTimesStartedAfterFinishSession; three
                // starts give 1 and 2.
                if (NumTimesStartedSession <= 0)
                {
                    NumTimesStartedSession++;
                }
                else
                {
                    NumTimesStartedAfterFinishSession++;
                }

                // Time.time is seconds since the game started.
                StartTime = Time.time;
                StopTime = -1;
                Active = true;
            }
        }

        public void Stop(bool finished)
        {
            if (Active)
            {
                // Each stop adds to exactly one of the two counts, finished or stopped.
                if (finished)
                {
                    NumTimesFinishedSession++;
                }
                else
                {
                    NumTimesStoppedSession++;
                }

                StopTime = Time.time;
                Active = false;
            }
        }

        public void SetCompleted()
        {
            // Raises the finish count to 1 only when it is 0, so the manager's IsCompleted turns
            // true without repeated calls inflating the count.
            if (NumTimesFinishedSession <= 0)
            {
                NumTimesFinishedSession++;   
            }
        }
    }
}
