/*
 * Opens an in-game debug overlay when exactly three fingers stay on the screen for three seconds,
 * then draws it with immediate-mode GUI every frame until it is closed. Awake finds the child
 * DebugMenuComponents and calls OnCreate on each once. A header built over them picks which
 * component is shown, and that component draws in the area below the header.
 */
using UnityEngine;

namespace Utils
{
    public class DebugMenu : MonoBehaviour
    {
        const float REQUIRED_TOUCH_TIME = 3f;
        const int REQUIRED_TOUCHES = 3;

        DebugMenuComponent[] components;
        DebugMenuHeader headerDrawer;
        
        float? touchStartTime;

        bool isOpen;
        public bool IsOpen {
            get{ return isOpen; }
            set{ isOpen = value; }
        }

        protected void Awake()
        {
            components = GetComponentsInChildren<DebugMenuComponent>();
            headerDrawer = new DebugMenuHeader(this, components);
            
            foreach (var component in components)
            {
                component.OnCreate();
            }
        }

        protected void Update()
        {
            if (Input.touchCount == REQUIRED_TOUCHES)
            {
                // The first frame with three touches starts the timer, and any other touch count
                // resets it, so lifting or adding a finger restarts the wait. Example: if touches
                // begin at 10.0 s, the menu opens on the first frame at or after 13.0 s.
                if(touchStartTime == null)
                {
                    touchStartTime = Time.time;
                }
                else
                {
                    if (Time.time >= touchStartTime + REQUIRED_TOUCH_TIME)
                    {
                        touchStartTime = null;
                        IsOpen = true;
                    }
                }
            }
            else
            {
                touchStartTime = null;
            }
        }

        protected void OnGUI()
        {
            if (IsOpen)
            {
                var rect = new Rect(35, 35, Screen.width - 70, Screen.height - 70);
                
                GUI.Box(rect, string.Empty);
                var currentRect = rect;
                currentRect.x += 10;
                currentRect.width -= 20;
                currentRect.height = 60;
                var activeComponent = headerDrawer.Draw(currentRect);

                currentRect = rect;
                currentRect.y += 70;
                currentRect.x += 10;
                currentRect.width -= 20;
                currentRect.height -= 80;
                activeComponent.Draw(currentRect);
            }
        }
    }
}
