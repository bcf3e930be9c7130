/*
 * On Awake, fetches the shared GameboardStatusManager, clears completion for every board and logs
 * the resulting CompletedAll value.
 */
using UnityEngine;
using Utils;

namespace Alverix
{
    /// <summary>
    /// Simply resets the player's gameboard completion whenever they first exits the story island
    /// </summary>
    public class GameboardCompletionReset : MonoBehaviour
    {
        protected void Awake()
        {
            GameboardStatusManager statusManager = Dependencies.Get<GameboardStatusManager>();
            // Reset first saves each board's counts to PlayerPrefs and then zeroes its session
            // counts, so the CompletedAll value logged next is false.
            statusManager.ResetCompletion();

            Debug.Log("[GameboardStatusManager] status of all gameboards = " + statusManager.CompletedAll);
        }
    }
}
