/*
 * Runs a makeup round. Dirt spots and tools stay inactive until an "IntroCompleted" animation-stop
 * event arrives. Each spot that reports its dirt removed is hidden and dropped from the list. When
 * no spots remain, the completion animation plays after completionDelay seconds.
 */
using System.Collections.Generic;
using Alverix;
using UnityEngine;
using Utils;

public class MultiMakeUpManger : MonoBehaviour
{
    [SerializeField] private LocalEvents localEvent;
    [SerializeField] private AnimationController animationController;
    
    [SerializeField] private string completeAnimation;
    [SerializeField] private int completionDelay;
    
    [SerializeField] private List<DirtSpot> dirtSpots;
    [SerializeField] private GameObject[] draggableTools;

    private static Dictionary<string, int> bd;
    
    // Start is called before the first frame update
    private void Start()
    {
        foreach (DirtSpot dirtSpot in dirtSpots)
        {
            // The list also counts the work left, so it must hold every spot before Start runs.
            dirtSpot.onRemoveDirt += RemoveDirt;
        }
    }

    protected void OnEnable()
    {
        // The listener exists only while this component is enabled, so an intro that finishes
        // while it is disabled never sets up the board.
        localEvent.AddListener<AnimationStopEvent>(AnimationStopEvents); 
    }

    protected void OnDisable()
    {
        localEvent.RemoveListener<AnimationStopEvent>(AnimationStopEvents);
    }
    private void AnimationStopEvents(AnimationStopEvent evt)
    {
        switch (evt.Key)
        {
            case "IntroCompleted":
                InitGameboard();
                break;
        }
    }

    private void InitGameboard()
    {
        foreach (DirtSpot dirtSpot in dirtSpots)
        {
            dirtSpot.gameObject.SetActive(true);
        }

        foreach (GameObject go in draggableTools)
        {
            go.SetActive(true);
        }
    }


    private void RemoveDirt(DirtSpot dirtSpot)
    {
        dirtSpot.gameObject.SetActive(false);
        dirtSpots.Remove(dirtSpot);
        
        // Example: with three spots, the third removal empties the list and schedules
        // GameCompleted by name.
        if (dirtSpots.Count <= 0)
        {
            Invoke("GameCompleted", completionDelay);
        }
    }

    private void GameCompleted()
    {
        animationController.Play(completeAnimation);
    }
}
