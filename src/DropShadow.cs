using UnityEngine;

public class DropShadow : MonoBehaviour
{
    private void Awake()
    {
        GameObject dropShadow = new GameObject();
        dropShadow.name = "DropShadow-" + gameObject.name;
        dropShadow.transform.parent = gameObject.transform;
        SpriteRenderer newRenderer = dropShadow.AddComponent<SpriteRenderer>();
        SpriteRenderer origRenderer = GetComponent<SpriteRenderer>();

        // copy sprite and set the new sorting order
        newRenderer.sprite = origRenderer.sprite;
        newRenderer.color = new Color(0f, 0f, 0f, 0.65f);
        newRenderer.sortingOrder = origRenderer.sortingOrder - 1;
        

        // set the local scale and position so we have a nice drop shadow
        dropShadow.transform.localScale = new Vector3(1.05f, 1.05f, 1f);
        dropShadow.transform.localPosition = new Vector3(0.04f, -0.03f, 0f);
    }
}
