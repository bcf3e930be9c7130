/*
 * Categories an audio asset can belong to.
 */
using UnityEngine;
using Utils;

namespace Utils
{
    public enum AudioAssetType
    {
        SFX,
        MUSIC,
        VOICE_OVER
    }
}
