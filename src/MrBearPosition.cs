using UnityEngine;

public class MrBearPosition : MonoBehaviour
{
    [SerializeField] private Camera cam;
    
    // non-dynamic (2d):
    private void Start () {
        float dist1 = (transform.localPosition.y - cam.transform.localPosition.y);
        float dist2 = (transform.localPosition.x - cam.transform.localPosition.x);
        float halfHeight = cam.ViewportToWorldPoint(new Vector3(0, 0, dist1)).x;
        float halfWidth = cam.ViewportToWorldPoint(new Vector3(0, 0, dist2)).y;
        
        float offsetX = 2f * transform.localScale.x;
        float offsetY = 19.34f * transform.localScale.y;
        
        transform.localPosition = new Vector2(halfHeight + offsetX, halfWidth + offsetY);
    }
}
