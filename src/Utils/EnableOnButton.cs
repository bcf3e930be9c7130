/*
 * On click, sets one object's active state to enable, so false hides it.
 */
using UnityEngine;

namespace Utils
{
    public class EnableOnButton : Button
    {
        [SerializeField] private GameObject enableOnTap;
        [SerializeField] private bool enable;

        protected override void OnClick()
        {
            enableOnTap.SetActive(enable);
        }
    }
}
