/*
 * Base for one debug menu tab: subclasses draw into the given rectangle and may set themselves up
 * in OnCreate.
 */
using UnityEngine;

namespace Utils
{
    public abstract class DebugMenuComponent : MonoBehaviour
    {
        public abstract void Draw(Rect context);

        public virtual void OnCreate()
        {
            
        }
    }
}
