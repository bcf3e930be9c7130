/*
 * A round-based find game. Each round shows one randomly chosen object from mrBears, and the round
 * ends when that object is no longer active in the hierarchy. After roundsToComplete rounds, the
 * board is reported complete once.
 */
using UnityEngine;
using System.Collections.Generic;
using Princess;
using Utils;

public class FindObjectTapGame : MonoBehaviour {

    [SerializeField] private int roundsToComplete;
    public int currentRound;
    private bool done;
    [SerializeField] private GeneralGameboardFunctions generalGameboardFunctions;
    [SerializeField] private List<GameObject> mrBears = new List<GameObject>();
    private GameObject currentBear;

	
	void Start ()
    {
        SelectBear();	
	}

    private void SelectBear()
    {
        // Removing the choice means no object is picked twice. The list needs at least
        // roundsToComplete entries; for example, 5 objects and 3 rounds leave 2 unused.
        int randomNum = Random.Range(0, mrBears.Count);
        currentBear = mrBears[randomNum];
        mrBears.RemoveAt(randomNum);
        currentBear.SetActive(true);
    }

	void Update ()
    {
		// done stops the counting after completion, since the last object stays inactive.
		if(!currentBear.activeInHierarchy && !done)
        {
            currentRound++;
            if(currentRound >= roundsToComplete)
            {
                done = true;
                generalGameboardFunctions.CompletedGameboard();
            }
            else
            {
                SelectBear();
            }
        }
	}
}
