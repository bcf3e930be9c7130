/*
 * Places this object once at Start near the camera's bottom-left viewport corner, offset by
 * amounts that grow with its own local scale.
 */
using UnityEngine;

public class MrBearPosition : MonoBehaviour
{
    [SerializeField] private Camera cam;
    
    // non-dynamic (2d):
    private void Start () {
        float distY = (transform.localPosition.y - cam.transform.localPosition.y);
        float distX = (transform.localPosition.x - cam.transform.localPosition.x);
        float leftEdge = cam.ViewportToWorldPoint(new Vector3(0, 0, distY)).x;
        float bottomEdge = cam.ViewportToWorldPoint(new Vector3(0, 0, distX)).y;
        
        // Both offsets scale with localScale, so doubling the scale doubles the distance from the
        // corner.
        float offsetX = 2f * transform.localScale.x;
        float offsetY = 19.34f * transform.localScale.y;
        
        transform.localPosition = new Vector2(leftEdge + offsetX, bottomEdge + offsetY);
    }
}
