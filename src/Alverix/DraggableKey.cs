/*
 * A draggable key that raises onChestEnter on every frame it is within 3 world units of the chest
 * transform. Listeners must ignore the repeats, as Gameboard16 does by removing the key from its
 * list.
 */
using UnityEngine;
using Utils;

namespace Alverix
{
    public class DraggableKey : Draggable
    {
        public delegate void OnChestEnter(DraggableKey value);
        public event OnChestEnter onChestEnter;

        [SerializeField] private Transform chestTransform;

        protected override void Update()
        {
            base.Update();

            if (Vector3.Distance(chestTransform.position, transform.position) < 3f)
            {
                if (onChestEnter != null)
                {
                    onChestEnter(this);
                }
            }
        }

    }

}
