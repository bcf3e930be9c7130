/*
 * Checks every frame whether this item lies within a set radius of a target transform. While it
 * does, it raises onDragToFinish and runs each configured reaction: an animation by key,
 * activating an object or behaviour, optionally disabling this component or GameObject, releasing
 * the Draggable, and playing a sound through the shared AudioManager.
 */
using UnityEngine;

namespace Utils {
	public class DragToFinish : SpawnableInventoryItem {
		[SerializeField]
		private Draggable draggable;

		[SerializeField]
		private Transform target;

		[SerializeField]
		private float maxDistanceFromTarget;

		[SerializeField]
		private AnimationController animController;

		[SerializeField]
		private string key;

		[SerializeField]
		private GameObject objectToActivate;

		[SerializeField]
		private MonoBehaviour behaviourToActivate;

		private AudioManager audioManager;

		[SerializeField]
		protected AudioAsset audioAsset;
		
		[SerializeField]
		private bool disableThisOnComplete;

		[SerializeField]
		private bool disableThisGameobject;
		
		[SerializeField]
		private bool resetDraggableOnComplete;
		
		public event OnDragFinished onDragToFinish;

		public delegate void OnDragFinished(DragToFinish item);

		private void Reset() {
			draggable = GetComponent<Draggable>();
		}
		
		private void Awake() {
			audioManager = Dependencies.Get<AudioManager>();
		}

		private void Update() {
			Finished();
		}

		protected virtual void Finished() {
			// Squared distance is compared to the squared radius. Example: a radius of 2 triggers
			// when the squared distance is below 4. Without a disable option, the reactions repeat
			// every frame the item stays in range.
			if(DistanceUtils.GetDistance2(transform.position, target.position) < maxDistanceFromTarget * maxDistanceFromTarget) {
				if(onDragToFinish != null) {
					onDragToFinish(this);
				}

				if(animController != null) {
					animController.Play(key);
				}

				if(objectToActivate != null) {
					objectToActivate.SetActive(true);
				}

				if(behaviourToActivate != null) {
					behaviourToActivate.enabled = true;
				}

				if(disableThisOnComplete) {
					enabled = false;
				}

				if(disableThisGameobject) {
					gameObject.SetActive(false);
				}

				if(resetDraggableOnComplete) {
					draggable.OnDragComplete();
				}

				PlaySound();
			}
		}

		protected void PlaySound() { //Plays audio clip if audioAsset is not null
			if(audioAsset != null) {
				audioManager.Play(audioAsset, false);
			}
		}
	}
}
