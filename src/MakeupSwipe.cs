/*
 * Sets up a swipe-cleaning game around one randomly chosen colour. It picks 0 to 2 and maps that
 * to a colour. For that colour it shows the think cloud and the hair piece, and makes the matching
 * tube both the base class's sponge and the required draggable of every dirt spot.
 */
using System.Collections.Generic;
using Alverix;
using UnityEngine;
using Utils;
using Random = UnityEngine.Random;

public class MakeupSwipe : SwipeConditionWhale
{
    [SerializeField] private GameObject[] thinkClouds;
    [SerializeField] private Draggable[] tubes;
    [SerializeField] private List<GameObject> hairPieces;
    
    /// <summary>
    /// Choosing first means draggableSponge and the dirt spots' draggable are already set when
    /// base.Start runs.
    /// </summary>
    protected override void Start()
    {
        GetRandomEnum();
        base.Start();
    }

    private void GetRandomEnum()
    {
        int i = Random.Range(0, 3);
        GetHairColorEnumIndex(i);
    }
    
    private void GetHairColorEnumIndex(int index)
    {
        // Each index maps to a different colour: Pink 0 gives Brown 2, Blonde 1 gives Pink 0, and
        // Brown 2 gives Blonde 1; all three arrays are indexed by the result.
        switch (index)
        {
            case (int) HairColor.Blonde:
                InitializeColorElements((int) HairColor.Pink);
                break;
            case (int) HairColor.Brown:
                InitializeColorElements((int) HairColor.Blonde);
                break;
            case (int) HairColor.Pink:
                InitializeColorElements((int) HairColor.Brown);
                break;
            default:
                Debug.LogError("[MakeupJigsaw] Haircolor index not found!", this);
                break;
        }
    }
    
    private void InitializeColorElements(int value)
    {
        draggableSponge = tubes[value].gameObject;
        thinkClouds[value].SetActive(true);
        hairPieces[value].SetActive(true);
        foreach (DirtSpot dirtSpot in dirtSpots)
        {
            dirtSpot.MyDraggable = tubes[value];
        }
    }
   
    private enum HairColor
    {
        Pink,
        Blonde,
        Brown,
    }
}
