/*
 * Turns a draggable into one that is thrown away when the pointer crosses the edge of a rectangle
 * during a drag. On crossing, it notifies onDestroy, releases the drag, disables its tap area and
 * may play a completion animation. FixedUpdate then slides it away from its parent's origin if
 * goOutOfScreen is set.
 */
using UnityEngine;
using Utils;

public class DraggableOutOfBounds : Draggable
{
    [SerializeField] private Vector2 boundsTopRight;
    [SerializeField] private Vector2 boundsBottomLeft;
    [SerializeField] private bool goOutOfScreen;
    [SerializeField] private float outOfBoundMovementSpeed;
    [SerializeField] private AnimationController completionAnimationController;
    [SerializeField] private string completionAnimation;

    private bool isGoingOutOfScreen;
    private Vector3 movement;
    public event OnDestroy onDestroy;
    
    protected override void Update()
    {
        base.Update();
        
        if (IsDragging)
        {
            Vector2 location;
            
            if (Input.touchCount != 0)
            {
                location = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
            }
            else
            {
                location = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            
            // Edges count as outside: with boundsTopRight.x = 5, a pointer at x = 5 already
            // triggers.
            if (location.x >= boundsTopRight.x || location.x <= boundsBottomLeft.x || location.y >= boundsTopRight.y || location.y <= boundsBottomLeft.y)
            {
                // Nothing happens at the edge unless a listener, such as OutOfBoundsGame, has
                // subscribed.
                if (onDestroy != null)
                {
                    onDestroy(this);
                    OnTapReleased();
                    tapArea.enabled = false;
                    isGoingOutOfScreen = true;
                    movement = Vector3.zero + transform.localPosition;
                    Debug.Log(transform.localPosition);
                    // The direction points outward from the parent's origin; for example,
                    // localPosition (3,4,0) gives (0.6,0.8,0). A zero position normalizes to zero,
                    // so the object then stays where it is.
                    movement.Normalize();
                    if (completionAnimationController != null && completionAnimation != string.Empty)
                    {
                        completionAnimationController.Play(completionAnimation);
                    }
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if (goOutOfScreen && isGoingOutOfScreen)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
            transform.localPosition += movement * outOfBoundMovementSpeed * Time.deltaTime;
        }
    }
    
    public delegate void OnDestroy(DraggableOutOfBounds value);
}
