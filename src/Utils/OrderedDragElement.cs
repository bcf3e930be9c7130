/*
 * Makes a dragged item snap into an OrderedDragGame. While it is dragged and unlocked, it checks
 * the distance to the target. Once close enough, it locks, tells the game which item arrived,
 * plays a lock sound and destroys itself. When it is not dragged, it eases back to its start
 * position, which a spawn point can override.
 */
using UnityEngine;

namespace Utils
{
    public class OrderedDragElement : SpawnableInventoryItem
    {
        [SerializeField] private Draggable draggable;
        [SerializeField] private Transform target;
        [SerializeField] private float maxDistanceFromTarget;
        [SerializeField] private AudioManager manager;
        [SerializeField] private AudioAsset lockSound;
        [SerializeField] private OrderedDragGame orderedDragGame;
        [SerializeField] private bool isLocked;

        [SerializeField] private int itemNumber;
        private Vector3 startPosition;

        public float Speed
        {
            get { return draggable.Speed; }
        }

        public Transform SetTarget
        {
            set { target = value; }
        }
        
        public bool IsLocked
        {
            set { isLocked = value; }
        }

        public int ItemNumber
        {
            set { itemNumber = value; }
        }
        
        protected void Awake()
        {
            startPosition = transform.position;
            draggable.CanDragMultiple = false;
            // The serialized manager is replaced by the one from Dependencies.
            manager = Dependencies.Get<AudioManager>();
        }

        protected void Update()
        {
            if (!isLocked)
            {
                if (draggable.IsDragging)
                {
                    DragBehaviour();
                }
            }
            
            // Any frame without a drag pulls the item back toward its start, whether it is locked
            // or not.
            if(!draggable.IsDragging)
                ResetBehaviour();
        }

        protected void Reset()
        {
            draggable = GetComponent<Draggable>();
        }

        public override void OnSpawned(Transform point)
        {
            startPosition = point.position;
        }

        protected virtual void DragBehaviour()
        {
            // Compares squared distances: with maxDistanceFromTarget 0.5, the item locks once the
            // squared distance is under 0.25.
            if (target != null && DistanceUtils.GetDistance2(transform.position, target.position) < maxDistanceFromTarget * maxDistanceFromTarget)
            {
                isLocked = true;
                // StartCoroutine runs SwitchSprites up to its yield at once, so the game has
                // already removed this item and picked the next one before Destroy takes effect at
                // the end of the frame.
                StartCoroutine(orderedDragGame.SwitchSprites(itemNumber));
                Destroy(gameObject);
                if (lockSound != null)
                {
                    manager.Play(lockSound, false);
                }
            }
        }
        

        protected virtual void LockedBehaviour()
        {
            Debug.Log("BEING CALLED");
            transform.position = Vector3.Lerp(transform.position, target.position, draggable.Speed);
        }

        protected virtual void ResetBehaviour()
        {
            if (DistanceUtils.GetDistance2(transform.position, startPosition) >= 0.010000001f)
            {
                // Each frame closes the Speed fraction of the gap; with Speed 0.2, a 10-unit gap
                // becomes 8, then 6.4.
                transform.position = Vector3.Lerp(transform.position, startPosition, draggable.Speed);
                if (isLocked)
                {
                    draggable.enabled = false;
                }
            }
        }
    }
}
