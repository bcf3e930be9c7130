using UnityEngine;

public class GameSelecter : MonoBehaviour {

    // One card a gameboard in the game-select panel, board 1 first.
    [SerializeField]
    private GameObject[] cards;

    public void SetToCard(int gameBoard)
    {
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].SetActive(i == gameBoard - 1);
        }
    }
}
