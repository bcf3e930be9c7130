/*
 * Reads taps from the first touch, or from the mouse when no finger is down, and tests them
 * against an area's bounds on x and y only. Positions come in screen space for UI areas or through
 * the main camera in world space.
 */
using UnityEngine;

namespace Utils
{
    public static class TapUtils
    {
        /// <summary>
        /// Tap position in world space, through Camera.main.
        /// </summary>
        public static Vector2 GetWorldTapPosition()
        {
            return Camera.main.ScreenToWorldPoint(GetScreenPosition());
        }

        /// <summary>
        /// Tap position in screen space, as UI areas use.
        /// </summary>
        public static Vector2 GetUITapPosition()
        {
            return GetScreenPosition();
        }

        /// <summary>
        /// True while a tap is held at a position inside the bounds.
        /// </summary>
        public static bool OnTap(Bounds bounds, Vector2 position)
        {
            return IsHeld() && Contains(bounds, position);
        }

        /// <summary>
        /// True on the frame a tap begins at a position inside the bounds.
        /// </summary>
        public static bool OnTapPressed(Bounds bounds, Vector2 position)
        {
            bool pressed = Input.touchCount > 0 ? Input.GetTouch(0).phase == TouchPhase.Began : Input.GetMouseButtonDown(0);
            return pressed && Contains(bounds, position);
        }

        /// <summary>
        /// True on the frame a tap ends at a position inside the bounds.
        /// </summary>
        public static bool OnTapReleased(Bounds bounds, Vector2 position)
        {
            bool released = Input.touchCount > 0 ? IsEnded(Input.GetTouch(0).phase) : Input.GetMouseButtonUp(0);
            return released && Contains(bounds, position);
        }

        /// <summary>
        /// True while a finger or the left mouse button is down.
        /// </summary>
        internal static bool IsHeld()
        {
            return Input.touchCount > 0 ? !IsEnded(Input.GetTouch(0).phase) : Input.GetMouseButton(0);
        }

        private static bool IsEnded(TouchPhase phase)
        {
            return phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
        }

        private static Vector3 GetScreenPosition()
        {
            if (Input.touchCount > 0)
            {
                return Input.GetTouch(0).position;
            }

            return Input.mousePosition;
        }

        private static bool Contains(Bounds bounds, Vector2 position)
        {
            return position.x >= bounds.min.x && position.x <= bounds.max.x
                && position.y >= bounds.min.y && position.y <= bounds.max.y;
        }
    }
}
