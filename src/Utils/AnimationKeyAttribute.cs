/*
 * Marker attribute for string fields that hold an AnimationController key; it carries no data.
 */
namespace Utils
{
    using UnityEngine;

    public class AnimationKeyAttribute : PropertyAttribute
    {
    }
}
