/*
 * Starts one of two games. Each loads the loading-screen prefab from Resources, places it under
 * this object's grandparent and sends the matching event through the registered dispatcher. While
 * the status manager's start-of-game flag is set, Awake instead shows the main objects and hides
 * this one.
 */
using Utils;
using UnityEngine;
using Alverix;

public class GameSelectButton : MonoBehaviour, ICommunicant
{
    private IEventDispatcher eventDispatcher;
    private GameboardStatusManager statusManager;

    [SerializeField]
    private GameObject[] main;

    protected void Awake()
    {
        statusManager = Dependencies.Get<GameboardStatusManager>();
        // BackButton and ExitGame show no interstitial while lastBoard is 0.
        statusManager.lastBoard = 0;
        if (statusManager.startOfGame)
        {
            // The flag is cleared inside the loop, so with an empty array nothing is shown and the
            // flag stays set for the next Awake.
            foreach (GameObject go in main)
            {
                go.SetActive(true);
                gameObject.SetActive(false);
                statusManager.startOfGame = false;
            }

        }
    }

    public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
    {
        this.eventDispatcher = eventDispatcher;
    }
    public void GameOne()
    {
        var myMicroGame = Resources.Load("Banana Apps Loading Screen", typeof(GameObject)) as GameObject;
        GameObject micro =
                        Instantiate(myMicroGame, Vector3.zero, Quaternion.identity);
        // Assigning transform.parent keeps the world position, so the instance stays at the
        // origin.
        micro.transform.parent = transform.parent.parent;
        eventDispatcher.Invoke(new GoToGamesOneEvent());
    }
    public void GameTwo()
    {
        var myMicroGame = Resources.Load("Banana Apps Loading Screen", typeof(GameObject)) as GameObject;
        GameObject micro =
                        Instantiate(myMicroGame, Vector3.zero, Quaternion.identity);
        micro.transform.parent = transform.parent.parent;
        eventDispatcher.Invoke(new GoToGamesTwoEvent());
    }
}
