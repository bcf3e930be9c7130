/*
 * Moves the object by a fixed movement on each physics step until time seconds have passed since
 * Start; a time of 0 keeps it moving forever. When the time is up, it deactivates the whole
 * GameObject or, if disableGameobject is off, only this component.
 */
using UnityEngine;
using Alverix;
using Utils;



public class GoingDown : MonoBehaviour
{
    [SerializeField] private Vector2 movement;
    [SerializeField] private float time;
    [SerializeField] private bool disableGameobject;

    float startTime;

    private void Start()
    {
        startTime = Time.time;
    }

    private void FixedUpdate()
    {
        if (startTime + time > Time.time || time == 0)
        {
            transform.Translate(movement);
        }
        else
        {
            if (disableGameobject)
            {
                gameObject.SetActive(false);
            }
            else
            {
                this.enabled = false;
            }
        }
    }


}
