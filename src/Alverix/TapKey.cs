/*
 * A tappable key that bobs up and down around its starting height and raises onKeyTapped after the
 * base Tap handling each time it is tapped.
 */
using UnityEngine;
using Utils;

namespace Alverix
{
public class TapKey : Tap
{
        public delegate void OnKeyTapped(TapKey value);
        public event OnKeyTapped onKeyTapped;

        [SerializeField] private float moveY;
        [SerializeField] private float moveSpeed;

        private float standardY;
        private int moveDirection;

        private void Start()
        {
            standardY = transform.position.y;
            moveDirection = 1;
        }

        protected override void Update()
        {
            base.Update();
            // The direction flips once the key passes outside standardY plus or minus moveY.
            if (transform.position.y > standardY + moveY || transform.position.y < standardY - moveY)
            {
                moveDirection *= -1;
            }
            // moveSpeed is a distance per frame, not per second. Example: with moveY 0.5 and
            // moveSpeed 0.01, the key takes about 50 frames to reach the top of the band.
            transform.position += new Vector3(0, 1, 0) * moveDirection * moveSpeed;
        }

        protected override void OnTap()
        {
            base.OnTap();
            if (onKeyTapped != null)
            {
                onKeyTapped(this);
            }
        }
    }
}
