/*
 * Tracks the draggables still on the board and completes once every one has been thrown out. This
 * subscription is what lets each DraggableOutOfBounds react at the edge. Each report removes that
 * element. When the list is empty, the completion animation plays and an object is activated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class OutOfBoundsGame : MonoBehaviour
{
    [SerializeField] private List<DraggableOutOfBounds> draggableOutOfBounds = new List<DraggableOutOfBounds>();
    [SerializeField] private AnimationController animationController;
    [SerializeField] private float delay;
    [SerializeField] private string completionAnimation;
    [SerializeField] private GameObject activateOnCompletion;
    
    void Start()
    {
        for (int i = 0; i < draggableOutOfBounds.Count; i++)
        {
            draggableOutOfBounds[i].onDestroy += OnDestroyDraggableElement;
        }
    }
    
    private void OnDestroyDraggableElement(DraggableOutOfBounds value)
    {
        Debug.Log("[GameBoard13CompletionChecker] onDestroy called on element: " + value);
        draggableOutOfBounds.Remove(value);
        
        // If the list is empty at Start, no report ever arrives, so completion never fires.
        if (draggableOutOfBounds.Count <= 0)
        {

            // The animation is skipped when no controller or an empty name is set.
            if (animationController != null && completionAnimation != string.Empty)
            {
                animationController.Play(completionAnimation);
            }

            if (activateOnCompletion != null)
            {
                activateOnCompletion.SetActive(true);
            }
            
            value.onDestroy -= OnDestroyDraggableElement;
        }
    }
}
