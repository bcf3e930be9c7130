/*
 * Frees unused assets periodically while the component is enabled. A coroutine waits interval
 * seconds, calls Resources.UnloadUnusedAssets, and logs progress until the operation finishes,
 * then repeats.
 */
using System.Collections;
using UnityEngine;

namespace Utils
{
    public class BackgroundAssetUnloader : MonoBehaviour
    {
        [SerializeField]
        private float interval;

        protected void OnEnable()
        {
            Debug.Log("[BackgroundAssetUnloader] Started");
            // Started by name so that the name-based StopCoroutine in OnDisable can stop it.
            StartCoroutine("BackgroundCleanup");
        }

        protected void OnDisable()
        {
            StopCoroutine("BackgroundCleanup");
            Debug.Log("[BackgroundAssetUnloader] Stopped");
        }

        private IEnumerator BackgroundCleanup()
        {
            while (true)
            {
                yield return new WaitForSeconds(interval);

                Debug.Log("[BackgroundAssetUnloader] Unloading unused assets...");

                var operation = Resources.UnloadUnusedAssets();
                var progress = operation.progress;

                while (!operation.isDone)
                {
                    // Logs only when progress has risen since the last log, so frames with no
                    // change stay silent.
                    if (operation.progress > progress)
                    {
                        progress = operation.progress;
                        Debug.Log("[BackgroundAssetUnloader] Progress: " + progress);
                    }
                    yield return null;
                }

                Debug.Log("[BackgroundAssetUnloader] Done");
            }
        }
    }
}
