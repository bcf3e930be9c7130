/*
 * Opens the selection panel at the card for the chosen board and hides this overview.
 */
using UnityEngine;

public class GameOverview : MonoBehaviour {

    [SerializeField]
    private GameObject selectPanle;
    [SerializeField]
    private GameSelecter SelecterScript;
    
    public void PickGame(int gameBoard)
    {
        SelecterScript.SetToCard(gameBoard);
        selectPanle.SetActive(true);
        gameObject.SetActive(false);
        
    }
}
