/*
 * Collects every message Unity logs after OnCreate, prefixes each with its log type in brackets,
 * and draws them as a column of 22-pixel labels inside the debug menu's content area.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    public class ConsoleDebugMenu : DebugMenuComponent
    {
        List<string> logs;
        
        public override void OnCreate()
        {
            logs = new List<string>();
            
            Application.logMessageReceived += Application_logMessageReceived;
        }

        void OnDestroy()
        {
            Application.logMessageReceived -= Application_logMessageReceived;
        }

        void Application_logMessageReceived(string condition, string stackTrace, LogType type)
        {
            var log = "["+type+"] ";
            log += condition;
            logs.Add(log);
        }    
        
        public override void Draw(Rect context)
        {
            var currentRect = context;
            currentRect.height = 22;

            // Drops the oldest entries from the front until the remaining lines fit the given
            // height. This keeps the newest messages visible and stops the list from growing
            // without bound.
            var currentHeight = logs.Count * currentRect.height;
            while (currentHeight > context.height)
            {
                logs.RemoveAt(0);
                currentHeight = logs.Count * currentRect.height;
            }
            
            for (var i = 0; i < logs.Count; i++)
            {
                GUI.Label(currentRect, logs[i]);
                currentRect.y += currentRect.height;
            }
        }
    }
}
