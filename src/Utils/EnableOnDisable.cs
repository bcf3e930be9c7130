/*
 * When this component is disabled, waits delay seconds and then sets the listed behaviours,
 * colliders and objects to enabledBool, so it can switch them on or, with enabledBool false, off.
 */
using UnityEngine;

namespace Utils
{
    public class EnableOnDisable : MonoBehaviour
    {
        [SerializeField] private GameObject[] objectsToActivate;
        [SerializeField] private MonoBehaviour[] behavioursToActivate;
        [SerializeField] private Collider2D[] collidersToActivate;
        [SerializeField] private float delay;
        [SerializeField] private bool enabledBool = true;
        private void OnDisable()
        {
            // Each disable schedules a new call by name.
            Invoke("Enable", delay);
        }

        private void Enable()
        {
            // Behaviours are set first, then colliders, then objects; the length checks skip only
            // empty arrays, so every entry must be assigned.
            if (behavioursToActivate.Length != 0)
            {
                foreach (var behavioursScript in behavioursToActivate)
                {
                    behavioursScript.enabled = enabledBool;
                }
            }

            if (collidersToActivate.Length != 0)
            {
                foreach (var colliders in collidersToActivate)
                {
                    colliders.enabled = enabledBool;
                }
            }

            if (objectsToActivate.Length != 0)
            {
                foreach (var objects in objectsToActivate)
                {
                    objects.SetActive(enabledBool);
                }
            }
        }
    }
}
