/*
 * Makes a tappable object follow the touch while held, easing toward the tap position each frame
 * and optionally clamping to a box. A static counter shared by all Draggables blocks a new drag
 * while another is held, unless CanDragMultiple is set. With returnToStart, release locks the
 * item, and Update starts a roughly one-second hop back to its start with one spin, which unlocks
 * it at the end; an item released at its start is unlocked at once.
 */
using System.Collections;
using UnityEngine;

namespace Utils {
	public class Draggable : Tap {
		[SerializeField]
		private float hopHeight = 10;

		[SerializeField]
		private bool returnToStart;

		private Vector3 startPosition;

		private bool isLocked;

		[SerializeField]
		private float speed = 0.4f;

		[SerializeField]
		private SpriteRenderer spriteRendererOrderChange;

		[SerializeField]
		private bool isClamped;

		[SerializeField]
		private Vector2 maxClamp;

		[SerializeField]
		private Vector2 minClamp;

		private bool hopping;

		private Vector3 startRotation;

		/// <summary>
		/// Incremented on each accepted tap and decremented on release, so every started drag must
		/// end through OnTapReleased.
		/// </summary>
		private static int numDragging;

		public bool IsDragging { get; private set; }

		public bool IsLocked { get {
				return isLocked;
			}
		}

		public bool CanDragMultiple { get; set; }

		public float Speed { get {
				return speed;
			}
		}

		protected override void Reset() {
			tapArea = GetComponent<Collider2D>();
			spriteRendererOrderChange = GetComponent<SpriteRenderer>();
		}

		/// <summary>
		/// Releasing on disable keeps the shared drag count from staying raised by an object that
		/// can no longer be released.
		/// </summary>
		protected void OnDisable() {
			OnTapReleased();
		}

		private void Start() {
			startRotation = transform.rotation.eulerAngles;
			startPosition = transform.position;
			Debug.Log(startPosition + ":" + gameObject.name);
		}

		protected override void Update() {
			base.Update();
			if(!isLocked && IsDragging) {
				if(isClamped) {
					// Lerp with speed as the fraction moves a share of the remaining gap each
					// frame. Example: speed 0.4 covers 40% of the distance per frame.
					Vector3 position = Vector3.Lerp(transform.position, convertToWorldPoint ? TapUtils.GetWorldTapPosition() : TapUtils.GetUITapPosition(), speed);
					position.z = 0;
					position.x = Mathf.Clamp(position.x, minClamp.x, maxClamp.x);
					position.y = Mathf.Clamp(position.y, minClamp.y, maxClamp.y);

					transform.position = position;
				} else {
					transform.position = Vector3.Lerp(transform.position, convertToWorldPoint ? TapUtils.GetWorldTapPosition() : TapUtils.GetUITapPosition(), speed);
				}
			}
			if(returnToStart && !IsDragging && isLocked) {
				ResetBehaviour();
			}
		}

		protected override void OnTap() {
			Debug.Log("[Draggable] has been tapped");
			if(numDragging > 0 && !CanDragMultiple) {
				return;
			}

			if(!IsDragging && !isLocked) {
				base.OnTap();
				IsDragging = true;
				numDragging++;

				if(spriteRendererOrderChange != null) {
					spriteRendererOrderChange.sortingOrder = spriteRendererOrderChange.sortingOrder + 1;
				}
			}
		}

		public void OnDragComplete() {
			OnTapReleased();
		}

		protected override void OnTapReleased() {
			if(IsDragging) {
				base.OnTapReleased();
				IsDragging = false;
				numDragging--;
				if(returnToStart) {
					isLocked = true;
				}
				if(spriteRendererOrderChange != null) {
					spriteRendererOrderChange.sortingOrder = spriteRendererOrderChange.sortingOrder - 1;
				}
			}
		}

		protected virtual void ResetBehaviour() {
			if(DistanceUtils.GetDistance2(transform.position, startPosition) >= 0.010000001f && !hopping) {
				StartCoroutine(Hop(startPosition));
			} else if(!hopping) {
				isLocked = false;
			}
		}

		/// <summary>
		/// The timer grows by frame time, so the hop takes about one second. Height follows
		/// sin(pi*t) and peaks at hopHeight halfway. Example: hopHeight 10 at t=0.5 lifts the item
		/// 10 units above the straight path.
		/// </summary>
		private IEnumerator Hop(Vector3 destination) {
			hopping = true;
			Vector3 positionToHopFrom = transform.position;
			float timer = 0;
			while(timer < 1) {
				float height = Mathf.Sin(Mathf.PI * timer) * hopHeight;
				transform.position = Vector3.Lerp(positionToHopFrom, destination, timer) + Vector3.up * height;
				transform.eulerAngles = Vector3.Lerp(startRotation, new Vector3(startRotation.x, startRotation.y, startRotation.z + 360), timer);
				timer += Time.deltaTime;

				yield return null;
			}
			// The loop exits once timer reaches or passes 1, so the last drawn frame falls short
			// of the end; these lines set the exact start values.
			transform.position = startPosition;
			transform.rotation = Quaternion.Euler(startRotation);
			hopping = false;
			isLocked = false;

			OnTapReleased();
		}
	}
}
