/*
 * Sends one key to several AnimationControllers, in array order, on every enable and whenever
 * setKey changes the key; each controller looks the key up in its own list and logs a warning if
 * it has none.
 */
using Alverix;
using UnityEngine;
using UnityEngine.Events;

using Spine.Unity;


using Utils;

public class PlayMultipleAnimationsOnAwake : MonoBehaviour
{
    [SerializeField] private AnimationController [] controllers;
    [SerializeField] private string key;

    protected void OnEnable()
    {
        for (int i = 0; i < controllers.Length; i++)
        {
            controllers[i].Play(key);
        }
    }
    public void setKey(string newKey)
    {
        key = newKey;
        for (int i = 0; i < controllers.Length; i++)
        {
            controllers[i].Play(key);
        }
    }
}
