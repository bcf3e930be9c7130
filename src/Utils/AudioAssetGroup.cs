/*
 * Asset that groups several AudioAsset references and hands them out for iteration in inspector
 * order.
 */
namespace Utils
{
    using System.Collections.Generic;
    using UnityEngine;

    public class AudioAssetGroup : ScriptableObject
    {
        [SerializeField]
        private AudioAsset[] audioAssets;

        public IEnumerable<AudioAsset> AudioAssets
        {
            get
            {
                return audioAssets;
            }
        }
    }
}
