/*
 * Lets a piece try to lock only while the order object's IsCurrent accepts it.
 */
using UnityEngine;

namespace Utils
{
    public class OrderedJigsawElement : JigsawElement
    {
        [SerializeField] private OrderedJigsawSpawner order;

        protected override void DragBehaviour()
        {
            if (order.IsCurrent(this))
                base.DragBehaviour();
        }
    }
}
