/*
 * Fades a renderer's material alpha over one second, to transparent with ToAlpha or to opaque with
 * fromAlpha, and runs each fade as a coroutine.
 */
using UnityEngine;
using System.Collections;


public class AlphaFade : MonoBehaviour {

    [SerializeField] private Renderer transformRenderer;

    public void ToAlpha()
    {
        StartCoroutine(FadeTo(0, 1));

    }
    public void fromAlpha()
    {
        StartCoroutine(FadeTo(1f, 1f));
    }

    IEnumerator FadeTo(float aValue, float aTime)
    {
        float alpha = transformRenderer.material.color.a;
        // t grows by deltaTime / aTime each frame, so the loop lasts about aTime seconds. The
        // assignment after the loop snaps alpha to the exact target.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            // RGB is set to white on every frame, which replaces any tint the material had.
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            transformRenderer.material.color = newColor;
            Debug.Log(alpha);
            yield return null;
        }
        transformRenderer.material.color = new Color(1, 1, 1, aValue);
    }
}
