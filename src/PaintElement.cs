using UnityEngine;

/// <summary>
/// Element that can be placed over a SpriteRenderer to make ColourGame.
/// </summary>
public class PaintElement : MonoBehaviour {

    /// <summary>
    /// Callback for OnPaint on this specific element.
    /// </summary>
    /// <param name="element">Current element triggering the painting.</param>
    public delegate void OnItemPainted(PaintElement element);

    public event OnItemPainted onItemPainted;

    [SerializeField]
    private ColorEnum colorEnum;
    [SerializeField]
    private float distance;

    [SerializeField]
    private PaintGame paintGame;

    private Color color;
    private Transform target;
    private float colorDevider;

    /// <summary>
    /// Property to retrieve Current Reference on which item to paint.
    /// </summary>
    public Transform Target {
        get {
            return target;
        }
    }

    private void Awake() {
        colorDevider = paintGame.ColorDevider;
        switch (colorEnum) {
            case ColorEnum.red:
                color = Color.red;
                break;
            case ColorEnum.yellow:
                color  = Color.yellow;
                break;
            case ColorEnum.green:
                color = Color.green;
                break;
            case ColorEnum.blue:
                color = Color.blue;
                break;
            default:
                break;
        }

        if (colorDevider != 0) {
            color.r /= colorDevider;
            color.g /= colorDevider;
            color.b /= colorDevider;
        }

        paintGame.onItemAsked += SetTarget;
    }


    /// <summary>
    /// Callback when Game asks for an item to paint, compares colors and gets correct pair here.
    /// </summary>
    /// <param name="color"></param>
    /// <param name="target"></param>
    private void SetTarget(Color color, Transform target) {
        if (this.color == color) {
            this.target = target;
        }
    }

    /// <summary>
    /// Per-frame check for dragndrop + distance to check if the object should be added to the renderer.
    /// </summary>
    private void Update() {
        if (target != null && Vector3.Distance(transform.position, target.transform.position) < distance) {
            PaintObject();
        }
    }

    /// <summary>
    /// Pseudo event, just fires callback from delegate to Paint Game.
    /// </summary>
    private void PaintObject() {
        if (onItemPainted != null) {
            onItemPainted(this);
        }
    }

    /// <summary>
    /// Internal colors to calculate true-color of object
    /// </summary>
    private enum ColorEnum {
        red,
        yellow,
        green,
        blue
    }

}
