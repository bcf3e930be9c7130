/*
 * Plays a sprite sequence on a timer, then hides the object, disables this component or loops.
 */
using UnityEngine;

public class SpriteAnimation : MonoBehaviour {

	[SerializeField]
	private SpriteRenderer spriteRenderer;
	[SerializeField]
	private Sprite[] sprites;
	[SerializeField]
	private float timeBetweenSprites;
	[SerializeField]
	private bool DisableThisOnComplete;
	[SerializeField]
	private bool DisablegameobjectOnComplete;

	private int currentSprite = 0;


	void Start () {

		// The first change comes after one interval and then every interval. Sprite 0 is not set
		// here, so the first change shows sprite 1.
		InvokeRepeating("ChangeSprite", timeBetweenSprites, timeBetweenSprites);
	}

	void ChangeSprite() {

		currentSprite++;
		
		// The GameObject mode takes priority over the component mode, and both clear the sprite
		// and cancel the timer. With three sprites, the ticks show 1 and 2, and the third tick
		// reaches 3 and either ends or loops back to 0.
		if(currentSprite >= sprites.Length) {
            if (DisablegameobjectOnComplete)
            {
                gameObject.SetActive(false);
                CancelInvoke("ChangeSprite");
                spriteRenderer.sprite = null;
            }
            else if (DisableThisOnComplete)
            {
                enabled = false;
                CancelInvoke("ChangeSprite");
                spriteRenderer.sprite = null;
            }
            else {
                currentSprite = 0;
                spriteRenderer.sprite = sprites[currentSprite];
            }
            
        }
        else
        {
            spriteRenderer.sprite = sprites[currentSprite];
        }
	}
}
