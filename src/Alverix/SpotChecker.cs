/*
 * Watches its own Draggable and raises onSpotChecked on each frame the object is being dragged
 * more than rangeTillRemoved units from where it stood at Start.
 */
using UnityEngine;
using Utils;

namespace Alverix
{
public class SpotChecker : MonoBehaviour
{
        public delegate void OnSpotChecked(SpotChecker value);
        public event OnSpotChecked onSpotChecked;

        [SerializeField] private int rangeTillRemoved;
        [SerializeField] private Draggable myDraggable;
        private Vector3 oldPosition;

        private void Start()
        {
            // The reference point is fixed once, here in Start.
            oldPosition = transform.position;
        }

        private void Update()
        {
            if (myDraggable.IsDragging)
            {
                if (Vector3.Distance(oldPosition, transform.position) > rangeTillRemoved)
                {
                    if (onSpotChecked != null)
                    {
                        onSpotChecked(this);
                    }
                }
            }
        }
    }
}
