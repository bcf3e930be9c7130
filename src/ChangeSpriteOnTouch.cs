/*
 * Each frame, tests the bounds of every listened-to collider against each element's collision area
 * and swaps that element's sprite on any overlap.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class ChangeSpriteOnTouch : MonoBehaviour
{
    [SerializeField] private ChangeSpriteOnTouchElement[] elements;
    [SerializeField] private Collider2D[] collidersToListenTo;
    
    //Deteckt wenn Mauszeiger/ Finger einen Colider trifft.
    private void Update()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            for (int j = collidersToListenTo.Length - 1; j > -1; j--)
            {
                //Abfrage des Colliders
                if (collidersToListenTo[j].bounds.Intersects(elements[i].CollisionArea.bounds))
                {
                    // Called once for each overlapping collider, so one element can be changed
                    // several times in a single frame.
                    elements[i].ChangeSprite();
                }
            }
        }
    }
}
