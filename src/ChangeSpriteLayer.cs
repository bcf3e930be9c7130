/*
 * Raises the draw order of a set of sprite, mesh and particle renderers by 10 while this component
 * is enabled and lowers it by the same amount when it is disabled, so each enable and disable pair
 * leaves every sortingOrder where it started.
 */
using UnityEngine;

public class ChangeSpriteLayer : MonoBehaviour
{   
    [SerializeField] private SpriteRenderer[] spriteRenderer;
    [SerializeField] private MeshRenderer[] skeletonAnimations;
    [SerializeField] private ParticleSystem[] particleRenderers;
    
    /// <summary>
    /// Example: a renderer at sortingOrder 3 draws at 13 while this is enabled and goes back to 3
    /// on disable.
    /// </summary>
    private void OnEnable()
    {
        for(int i = 0; i < spriteRenderer.Length; i++)
        {
            spriteRenderer[i].sortingOrder += 10;
        }
        
        for(int i = 0; i < skeletonAnimations.Length; i++)
        {
            skeletonAnimations[i].sortingOrder += 10;
        }
        
        for(int i = 0; i < particleRenderers.Length; i++)
        {
            // A ParticleSystem has no sortingOrder of its own, so the shift goes through the
            // Renderer on the same object.
            particleRenderers[i].GetComponent<Renderer>().sortingOrder += 10;
        }
    }

    private void OnDisable()
    {

            for(int i = 0; i < spriteRenderer.Length; i++)
            {
                spriteRenderer[i].sortingOrder -= 10;
            }

            for(int i = 0; i < skeletonAnimations.Length; i++)
            {
                skeletonAnimations[i].sortingOrder -= 10;
            }

            for(int i = 0; i < particleRenderers.Length; i++)
            {
                particleRenderers[i].GetComponent<Renderer>().sortingOrder -= 10;
            }
    }
}
