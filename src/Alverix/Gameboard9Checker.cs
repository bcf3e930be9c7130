/*
 * Keeps a collider off for the first three seconds, then on until the rock dirt spot is removed,
 * when it plays the completion animation and disables the collider again.
 */
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace Alverix {
    public class Gameboard9Checker : MonoBehaviour {

		[SerializeField]
        DirtSpot rock;
        [SerializeField]
        string completeAnim;
        [SerializeField]
        AnimationController animController;
        [SerializeField]
        Collider2D col;

		void Start () {
            col.enabled = false;
            rock.onRemoveDirt += CompleteGameboard;
            Invoke("EnableCollider", 3);
		}

        void EnableCollider() {
            col.enabled = true;
        }

        void CompleteGameboard(DirtSpot dirt) {
            animController.Play(completeAnim);
            col.enabled = false;
        }
	}
}
