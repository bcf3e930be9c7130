/*
 * On scene entry, starts the tagged music object and uses the status manager's lastBoard to choose
 * which panel to open. It then resets lastBoard to 0, so the next entry shows the overview.
 */
using UnityEngine;
using Utils;

public class GameViewAtStart : MonoBehaviour {

    [SerializeField] private GameObject overview;
    [SerializeField] private GameObject SelectPanle;
    [SerializeField] private GameSelecter selector;

    private Alverix.GameboardStatusManager statusManager;

    private void Awake()
    {
        GameObject.FindGameObjectWithTag("Music").GetComponent<BackGroudMusic>().StartMusic();
        statusManager = Dependencies.Get<Alverix.GameboardStatusManager>();
        int lastBoard = statusManager.lastBoard;

        if (lastBoard == 0)
        {
            overview.SetActive(true);
        }
        else
        {
            // Board numbers above 20 map onto the same cards as boards 1 to 20; for example, board
            // 23 selects card 3.
            if(lastBoard > 20)
            {
                lastBoard = lastBoard - 20;
            }

            selector.SetToCard(lastBoard);
            SelectPanle.SetActive(true);
        }

        statusManager.lastBoard = 0;
    }

}
