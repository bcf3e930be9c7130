/*
 * Spins the object each physics step by rotationAxis, read as Euler degrees, while shouldRotate is
 * set.
 */
using UnityEngine;

public class RotateOnAxis : MonoBehaviour
{
    [SerializeField]
    public Vector3 rotationAxis;
    public bool shouldRotate = true;

    private Collider2D myCollider;

    private void Awake()
    {
        // This finds the first Collider2D on this object or its children, which stays enabled only
        // while spinning.
        myCollider = GetComponentInChildren<Collider2D>();
    }

    private void FixedUpdate()
    {
        if(shouldRotate)
        {
            myCollider.enabled = true;
            transform.Rotate(rotationAxis);
        }
        else
        {
            myCollider.enabled = false;
        }

        

    }
}
