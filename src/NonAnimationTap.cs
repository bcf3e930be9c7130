/*
 * Extends the base tap response by switching configured objects on and off after base.OnTap has
 * run.
 */
using UnityEngine;
using Utils;

/// <summary>
/// Variant of tap that does not use Animation
/// </summary>
public class NonAnimationTap : Tap
{
    [SerializeField] private GameObject[] objectsToEnable;
    [SerializeField] private GameObject[] objectsToDisable;
    
    protected override void OnTap()
    {
        base.OnTap();

        // Enabling runs before disabling, so an object listed in both arrays ends up inactive.
        foreach (GameObject useObject in this.objectsToEnable)
        {
            useObject.SetActive(true);
        }
        
        foreach (GameObject useObject in this.objectsToDisable)
        {
            useObject.SetActive(false);
        }
    }
}
