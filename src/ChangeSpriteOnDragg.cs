/*
 * Swaps a sprite renderer to another sprite while the linked Draggable is being dragged, and
 * restores the sprite found at Start once it is released.
 */
using Utils;
using UnityEngine;

/// <summary>
/// Allows the sprite to be changed (placeholder code) works with any class that implements the draggable class
/// </summary>
public class ChangeSpriteOnDragg : MonoBehaviour {
	[SerializeField]
	private Draggable draggable;

	[SerializeField]
	private SpriteRenderer spriteRenderer;

	[SerializeField]
	private Sprite spriteToChangeTo;

	private Sprite oldSprite;

	private void Start() {
		oldSprite = spriteRenderer.sprite;
	}

	private void Reset() {
		draggable = GetComponent<Draggable>();
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	private void Update() {
		if(draggable.IsDragging && spriteRenderer.sprite == oldSprite) {
			spriteRenderer.sprite = spriteToChangeTo;
		} else if(!draggable.IsDragging && spriteRenderer.sprite == spriteToChangeTo && !draggable.IsLocked) {
			spriteRenderer.sprite = oldSprite;
		}
	}
}
