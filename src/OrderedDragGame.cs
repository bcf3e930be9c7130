/*
 * Runs a fetch game that asks for one item at a time. Start hides every item and shows a random
 * one, with its picture in the request cloud. When that item's OrderedDragElement reaches the
 * target, it calls SwitchSprites. SwitchSprites drops the item's entries from three parallel
 * lists, then either asks for the next random item or completes the board when none are left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class OrderedDragGame : MonoBehaviour
{
    [SerializeField] private SpriteRenderer[] spriteRenderers;
    [SerializeField] private Sprite[] spritesToChangeTo;
    [SerializeField] private SpriteRenderer itemRequiredCloud;

    [SerializeField] private List<Sprite> itemSprites;
    [SerializeField] private List<OrderedDragElement> orderedDragElements;
    [SerializeField] private List<GameObject> items;
    
    [SerializeField] private AnimationController animationController;
    [SerializeField] private string key;
    
    private void Start()
    {
        foreach (GameObject item in items)
        {
            item.SetActive(false);
        }
        
        // items must not be empty here, because an entry is read by index.
        NextItem(Random.Range(0, items.Count));
    }

    public IEnumerator SwitchSprites(int i)
    {
        // Removing the same index from all three lists keeps them aligned; for example, items
        // [A,B,C] with B done leaves [A,C], and the next pick is 0 or 1.
        orderedDragElements.RemoveAt(i);
        items.RemoveAt(i);
        itemSprites.RemoveAt(i);
        itemRequiredCloud.sprite = null;
        // StartCoroutine runs everything up to the yield at once, so unless the game is complete
        // these sprites are set back to 0 and 2 within the same call.
        spriteRenderers[0].sprite = spritesToChangeTo[1];
        spriteRenderers[1].sprite = spritesToChangeTo[3];
        Debug.Log("GON' WAIT");
        Debug.Log("STAPPED WAITIN'");
        Debug.Log(CheckIfComplete());
        if (!CheckIfComplete())
        {
            
            spriteRenderers[0].sprite = spritesToChangeTo[0];
            spriteRenderers[1].sprite = spritesToChangeTo[2];
            NextItem(Random.Range(0, items.Count));
        }
        else
        {
            
            spriteRenderers[0].sprite = spritesToChangeTo[1];
            spriteRenderers[1].sprite = spritesToChangeTo[3];
            CompleteGameboard();
        }
        

        yield return new WaitForEndOfFrame();
    }

    private bool CheckIfComplete()
    {
        if (items.Count == 0)
        {
            return true;
        }

        if (items.Count != 0)
        {
            return false;
        }

        return false;
    }

    private void NextItem(int i)
    {
        if (!items[i].activeInHierarchy)
        {
            items[i].SetActive(true);
            orderedDragElements[i].SetTarget = spriteRenderers[0].gameObject.transform;
            // Reassigned on each activation, so the number matches the item's position after
            // earlier removals.
            orderedDragElements[i].ItemNumber = i;
            itemRequiredCloud.sprite = itemSprites[i];
        }
        
    }

    private void CompleteGameboard()
    {
        Destroy(itemRequiredCloud.gameObject.transform.parent.gameObject);
        animationController.Play(key);
    }
}
