/*
 * Draws the debug menu's top bar with one 160-pixel button per component, labelled with its class
 * name. Clicking a button selects that component, which is returned to DebugMenu for drawing.
 * Close and pause controls sit at the right edge.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    public class DebugMenuHeader
    {
        readonly DebugMenu debugMenu;
        readonly IEnumerable<DebugMenuComponent> components;
        
        DebugMenuComponent target;
        bool paused;
        
        public DebugMenuHeader(DebugMenu debugMenu, DebugMenuComponent[] components)
        {
            this.debugMenu = debugMenu;
            this.components = components;
            // The first component is selected by default, so the menu needs at least one child
            // component or indexing the empty array throws.
            target = components[0];
        }

        public DebugMenuComponent Draw(Rect context)
        {
            var currentRect = context;
            currentRect.width = 160;
            foreach (var component in components)
            {
                if (GUI.Button(currentRect, component.GetType().Name))
                {
                    target = component;
                }
                    
                currentRect.x += currentRect.width;
            }
            
            currentRect.x = context.width - 15;
            currentRect.width = 60;

            if (GUI.Button(currentRect, "X"))
            {
                debugMenu.IsOpen = false;
            }

            currentRect.x -= 65;

            if (paused)
            {
                if (GUI.Button(currentRect, "Unpause"))
                {
                    Time.timeScale = 1;
                    paused = false;
                }
            }
            else
            {
                if (GUI.Button(currentRect, "Pause"))
                {
                    // Pausing sets the global time scale to zero, which freezes time-based updates
                    // everywhere. Closing the menu leaves that state as it is.
                    Time.timeScale = 0;
                    paused = true;
                }   
            }
            
            return target;
        }
    }
}
