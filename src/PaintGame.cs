using UnityEngine;
using Utils;

/// <summary>
/// The main class for the PaintGame, defines sprites receiving colors, displays colors asked, and plays end animation/music
/// </summary>
public class PaintGame : MonoBehaviour {

    /// <summary>
    /// Callback for pairing sprite + color.
    /// </summary>
    /// <param name="color">Color requested for current pairing.</param>
    /// <param name="target">Target sprite for color.</param>
    public delegate void OnItemAsked (Color color, Transform target);

    /// <summary>
    /// Event raised when the game asks for a sprint-color pair.
    /// </summary>
    public event OnItemAsked onItemAsked;

    /// <summary>
    /// SpriteRenderers to change colors on
    /// </summary>
    [TooltipAttribute("SpriteRenderers to change colors on ORDERED")]
    [SerializeField]
    private SpriteRenderer[] orderedspriteRenderers;

    /// <summary>
    /// Renderer of the ask item inside the cloud
    /// </summary>
    [TooltipAttribute("Renderer of the ask item inside the cloud")]
    [SerializeField]
    private SpriteRenderer askItemRenderer;

    /// <summary>
    /// Sprite representation of the ask item
    /// </summary>
    [SerializeField][TooltipAttribute("Ask item sprites ORDERED")]
    private Sprite[] askItemSprites;

    [TooltipAttribute("All paint elements used in game")]
    [SerializeField]
    private PaintElement[] elements;

    [TooltipAttribute("Devides color values")]
    [SerializeField]
    private float colorDevider;
    
    /// <summary>
    /// AudioAsset 
    /// </summary>
    [SerializeField][TooltipAttribute("On Paint Sound can be null")]
    private AudioAsset paintSound;

    [TooltipAttribute("Completion Sound can be null")]
    [SerializeField]
    private AudioAsset completionSound;

    [TooltipAttribute("Animation controller can be null")]
    [SerializeField]
    private AnimationController animationController;

    [SerializeField][TooltipAttribute("Paint animation can be null")]
    private string onPaintAnimation;
    [SerializeField][TooltipAttribute("Complete animation can be null")]
    private string onCompletionAnimation;

    [SerializeField][TooltipAttribute("Object to Complete gameboard with can be null")]
    private GameObject gameboardCompleter;

    private AudioManager audioManager;
    private int stage;
    private Color currentColor;
    private Transform currentTarget;

    /// <summary>
    /// Property for getting color devider value.
    /// </summary>
    public float ColorDevider {
        get {
            return colorDevider;
        }
    }
    private void Start() {
        audioManager = Dependencies.Get<AudioManager>();
        AskItem();

        foreach (var element in elements)
        {
            element.onItemPainted += ColorSprite;
        }
    }

    /// <summary>
    /// Asks for a sprite pair, Fires callback with currents pair, and activates goalsprite till last pair to pe painted.
    /// </summary>
    private void AskItem() {
        if (stage != orderedspriteRenderers.Length) {
            currentColor = GetRandomColor();
            currentTarget = orderedspriteRenderers[stage].transform;
            askItemRenderer.sprite = askItemSprites[stage];
            askItemRenderer.color = currentColor;
            if (onItemAsked != null) {
                onItemAsked(currentColor, currentTarget);
            }
            stage++;
        } else {
            CompleteGameboard();
        }
    }

    /// <summary>
    /// callback for pairs to know which renderer to change color on.
    /// </summary>
    /// <param name="element">Current element calling the paint callback.</param>
    private void ColorSprite(PaintElement element) {
        foreach (var spriteRenderer in orderedspriteRenderers) {
            if (element.Target == currentTarget && currentTarget == spriteRenderer.transform) {
                if (paintSound != null) {
                    audioManager.Play(paintSound);
                }
                if (animationController != null && onPaintAnimation != string.Empty) {
                    animationController.Play(onPaintAnimation);
                }
                spriteRenderer.color = currentColor;
                AskItem();
                break;
            }
        }
    }

    /// <summary>
    /// Disables items, plays sound and animation if available. Does not support multi-staging.
    /// </summary>
    private void CompleteGameboard() {
        foreach (var element in elements) {
            element.enabled = false;
        }

        if (completionSound != null) {
            audioManager.Play(completionSound);
        }

        if (animationController != null && onCompletionAnimation != string.Empty) {
            animationController.Play(onCompletionAnimation);
        }

        if (gameboardCompleter != null) {
            gameboardCompleter.SetActive(true);
        }

    }

    /// <summary>
    /// Returns a random color based on game settings, primary colors.
    /// </summary>
    /// <returns>Primary color.</returns>
    private Color GetRandomColor() {
        int rand = Random.Range(0, 4);
        Color newColor = Color.white;
        switch (rand) {
            case 0:
                newColor = Color.blue;
                break;
            case 1:
                newColor = Color.green;
                break;
            case 2:
                newColor = Color.yellow;
                break;
            case 3:
                newColor = Color.red;
                break;
            default:
                newColor = Color.blue;
                break;
        }
        if (colorDevider != 0) {
            newColor.r /= colorDevider;
            newColor.g /= colorDevider;
            newColor.b /= colorDevider;
        }
        return newColor;
    }
}
