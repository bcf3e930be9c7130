/*
 * Steps a picture through stages as jigsaw pieces are placed, showing one piece at a time. Each
 * placement shows sprite count, advances count and activates the next piece; the final piece does
 * not advance. The jigsaw's completion event shows the last sprite and calls CompletedGameboard
 * after delay seconds.
 */
using System.Collections;
using Princess;
using UnityEngine;
using Utils;

public class OrderedSpriteChanger : MonoBehaviour
{
    [SerializeField] private Sprite[] spritesToChangeTo;
    [SerializeField] private Jigsaw gameBoardJigsaw;
    [SerializeField] private SpriteRenderer currentSprite;
    [SerializeField] private float changeAnimCooldown;
    [SerializeField] private JigsawElement[] jigsawElements;
    [SerializeField] private GeneralGameboardFunctions gameboardFunctions;
    [SerializeField] private int delay;
    
    private int count;
    private float currentChangeAnimCooldown;
    private bool completed;

    private void Start()
    {
        gameBoardJigsaw.onElementPlacedEvent += ChangeSpriteOnElement;
        gameBoardJigsaw.onJigsawCompleteEvent += CompleteSprite;
        
        foreach (var t in jigsawElements)
        {
            t.gameObject.SetActive(false);
        }
        // Only the first piece starts active; each later piece appears after the one before it is
        // placed.
        jigsawElements[count].gameObject.SetActive(true);
    }
    
    private void Update()
    {
        if (currentChangeAnimCooldown < Time.time && !completed)
        {
            ChangeSpriteOnElement(null);
        }
    }
    
    private void ChangeSpriteOnElement(JigsawElement element)
    {
        // Example with 3 pieces: placements show sprites 0 and 1 and reveal pieces 1 and 2, the
        // third placement leaves count at 2, and completion shows sprite 2, so spritesToChangeTo
        // needs at least as many entries as there are pieces.
        if (element != null && count < jigsawElements.Length - 1)
        {
            currentSprite.sprite = spritesToChangeTo[count];
            currentChangeAnimCooldown = Time.time + changeAnimCooldown;
            count += 1;
            jigsawElements[count].gameObject.SetActive(true);
        }
    }

    private void CompleteSprite()
    {
        currentSprite.sprite = spritesToChangeTo[count];
        completed = true;
        StartCoroutine(CompleteBoard());
    }

    IEnumerator CompleteBoard()
    {
        yield return new WaitForSeconds(delay);
        gameboardFunctions.CompletedGameboard();
    }
}
