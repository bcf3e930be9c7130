/*
 * Cycles a SpriteRenderer through one of two sprite lists on a timer. It uses the complete list
 * after ChangeAnimation(true) and the incomplete list otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainMenuAnimation : MonoBehaviour {

	[SerializeField]
	private List<Sprite> incompleteAnim = new List<Sprite>();
	[SerializeField]
	private List<Sprite> completeAnim = new List<Sprite>();

	[SerializeField]
	private float timeBetweenSprites = 0.5f;

	[SerializeField]
	private SpriteRenderer spriteRenderer;

	[SerializeField]
	private bool randomStart = true;

	private bool complete;
	private int curSprite;

	void Start () {

        float randTime = 0;
        if(randomStart)
        {
            // Integer Range excludes the upper bound and gives 1 to 4, so the start delay is 0.1
            // to 0.4 seconds.
            randTime = Random.Range(1, 5);
            randTime = randTime / 10;
        }
		Invoke ("NextSprite", randTime);
		
		InvokeRepeating("NextSprite", randTime + timeBetweenSprites, timeBetweenSprites);
	}

	public void ChangeAnimation(bool isCompleted)
	{
		complete = isCompleted;
		CancelInvoke ("NextSprite");
		// Starting again at index 0 keeps the index inside the newly chosen list, which may be
		// shorter.
		curSprite = 0;
		InvokeRepeating("NextSprite", 0, timeBetweenSprites);
	}

	void NextSprite ()
	{
		if (complete) {
			spriteRenderer.sprite = completeAnim [curSprite];
			// Wraps to 0 after the last sprite: with three sprites the index runs 0, 1, 2, 0.
			if (curSprite < completeAnim.Count - 1) {
				curSprite++;
			} else {
				curSprite = 0;
			}
		} else {
			spriteRenderer.sprite = incompleteAnim[curSprite];
			if(curSprite < incompleteAnim.Count - 1){
				curSprite++;
			}else{
				curSprite = 0;
			}
		}
	}


}
