/*
 * Makes a draggable puzzle piece that locks onto an active target within maxDistanceFromTarget.
 * Awake records the start position, which OnSpawned can replace, and can lift the piece so that it
 * glides back down before dragging is allowed. Each Update then either checks the dragged piece
 * against its targets or, once the piece is locked, eases it toward the target it locked on. While
 * the piece is unlocked, it can also grow as it nears a target. Being locked simply means the
 * Draggable is disabled, and Jigsaw polls this.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace Utils
{
    public class JigsawElement : SpawnableInventoryItem
    {
        [SerializeField] private Draggable draggable;
        [SerializeField] private Transform[] target;
        /// <summary>
        /// Set only when the piece locks, and LockedBehaviour reads it, so locking has to happen
        /// before that method runs.
        /// </summary>
        private Transform lockedPos;
        [SerializeField] private float maxDistanceFromTarget;
        [SerializeField] private string animationToPlay;
        [SerializeField] private string spineSlot;
        [SerializeField] private string spineAttachment;
        [SerializeField] AudioManager manager;
        [SerializeField] AudioAsset LockSound;
        [SerializeField] private bool disableOnLock;
        [SerializeField] private bool animateOnStart;
        [SerializeField] GameObject enableOnComplete;


        private Vector3 startPosition;
        [SerializeField] private bool increaseSizeTowardsTarget;
        [SerializeField] private float desiredSize;
        private Vector2 sizes;



        public bool Locked
        {
            get
            {
                // While the start animation runs, dragging is disabled, so this branch reports the
                // piece as unlocked. Once the glide ends, the flag is cleared and the normal rule
                // applies.
                if (!animateOnStart)
                    return (!this.draggable.enabled);
                else
                    return (this.draggable.enabled);
            }

            set { this.draggable.enabled = !value; }
        }

        public float Speed
        {
            get { return (this.draggable.Speed); }
        }

        public string AnimationToPlay
        {
            get { return animationToPlay; }
        }

        public string SpineSlot
        {
            get { return spineSlot; }
        }

        public string SpineAttachment
        {
            get { return spineAttachment; }
        }

        protected void Awake()
        {
            
            startPosition = transform.position;
            draggable.CanDragMultiple = false;
            manager = Dependencies.Get<AudioManager>();

            if (animateOnStart)
            {
                draggable.enabled = false;
                // Lifts the piece 10 units up so that AnimateOnStart can bring it back to where it
                // was placed.
                transform.position += new Vector3(0, 10f, 0);
            }
        }

        private void Start()
        {
            sizes = new Vector2(this.transform.localScale.x, transform.localScale.y);
        }

        protected void Update()
        {
            if (animateOnStart)
            {
                AnimateOnStart();
            }
            else if (!Locked && draggable.IsDragging)
                this.DragBehaviour();
            else if (Locked)
                this.LockedBehaviour();

            if (increaseSizeTowardsTarget && !Locked && !animateOnStart)
                IncreaseSizeBehaviour();
        }

        protected void Reset()
        {
            this.draggable = GetComponent<Draggable>();
        }

        private void AnimateOnStart()
        {
            // Each frame covers 2% of the remaining gap, so the glide slows as it nears the end.
            // Below the threshold, dragging is enabled and the start animation ends for good.
            if (DistanceUtils.GetDistance2(transform.position, startPosition) >= 0.1f)
            {
                transform.position = Vector3.Lerp(transform.position, startPosition, 0.02f);
            }
            else
            {
                draggable.enabled = true;
                animateOnStart = false;
            }
        }

        public override void OnSpawned(Transform point)
        {
            startPosition = point.position;
        }

        protected virtual void DragBehaviour()
        {
            for (int i = 0; i < target.Length; i++)
            {
                // Only active targets count, and deactivating the matched target below keeps
                // another piece from locking onto it; the piece locks onto the first one only.
                if (target[i].gameObject.activeInHierarchy &&
                    DistanceUtils.GetDistance2(transform.position, target[i].position) <
                    maxDistanceFromTarget * maxDistanceFromTarget)
                {
                    Locked = true;
                    manager.Play(LockSound, false);
                    target[i].gameObject.SetActive(false);
                    // Needs at least two children: the first is shown and the second is hidden
                    // once the piece locks.
                    transform.GetChild(0).gameObject.SetActive(true);
                    transform.GetChild(1).gameObject.SetActive(false);

                    if (enableOnComplete != null)
                        enableOnComplete.SetActive(true);

                    if (disableOnLock)
                        this.gameObject.SetActive(false);
                    
                    if (increaseSizeTowardsTarget)
                        transform.localScale = new Vector3(sizes.x + desiredSize, sizes.y + desiredSize, 1);
                    lockedPos = target[i];
                    break;
                }
            }
        }

        protected virtual void LockedBehaviour()
        {
            // Uses the Draggable's Speed as the fraction of the remaining gap closed each frame.
            this.transform.position =
                Vector3.Lerp(this.transform.position, this.lockedPos.position, this.draggable.Speed);
        }

        protected virtual void IncreaseSizeBehaviour()
        {
            if (this.transform.position != startPosition)
            {
                // These start values mark that no active target has been found yet; any real
                // distance beats the starting distance.
                int closestIndex = 999999999;
                float closestDistance = 1000000000f;

                // Scanning backwards with a strict comparison keeps the higher index when two
                // targets are equally close.
                for (int i = target.Length - 1; i >= 0; i--)
                {
                    if (target[i].gameObject.activeInHierarchy)
                    {
                        float distance = CalculateDistance(this.transform.position, target[i].position);
                        if (distance < closestDistance)
                        {
                            closestDistance = distance;
                            closestIndex = i;
                        }
                    }
                }

                if (closestIndex != 999999999)
                {
                    float totalDistance = CalculateDistance(target[closestIndex].position, startPosition) - maxDistanceFromTarget;
                    // Example: with maxDistanceFromTarget 1 and the start 10 from the target,
                    // totalDistance is 9. At 5.46 away, currentDistance is (5.46 − 1) rounded to
                    // one decimal, which is 4.5, so size is (9 − 4.5) / 9 × desiredSize, half the
                    // growth. At the lock radius it reaches the full desiredSize, matching the
                    // scale set on locking.
                    float currentDistance = Mathf.Round((CalculateDistance(target[closestIndex].position, transform.position) - maxDistanceFromTarget) * 10f) / 10f;
                    if (currentDistance < totalDistance)
                    {
                        float size = (totalDistance - currentDistance) / totalDistance * desiredSize;
                        transform.localScale = new Vector3(sizes.x + size, sizes.y + size, 1);
                    }
                }
            }
        }

        private float CalculateDistance(Vector3 trans1, Vector3 trans2)
        {
            return Vector3.Distance(trans1, trans2);
        }
    }
}
