/*
 * Uses the shared startOfGame flag to pick the opening view. If the flag is false, Start shows the
 * main menu, main UI and carousel and sets the flag. Once it is true, later loads open the games
 * panel instead.
 */
using UnityEngine;
using Utils;

public class MenuStart : MonoBehaviour
{
    [SerializeField] private GameObject games;
    [SerializeField] private GameObject main;
    [SerializeField] private GameObject mainUI;
    [SerializeField] private GameObject carousel;

    private Alverix.GameboardStatusManager statusManager;

    private void Start()
    {
        statusManager = Dependencies.Get<Alverix.GameboardStatusManager>();
        if(statusManager.startOfGame == true)
        {
            games.SetActive(true);
        }
        else
        {
            main.SetActive(true);
            mainUI.SetActive(true);
            carousel.SetActive(true);

            statusManager.startOfGame = true;
        }
    }

    }
