/*
 * Each time this object is enabled, spawns balloons on the gameboard after delay seconds through a
 * named Invoke.
 */
using UnityEngine;
using Princess;

public class CompleteOnEnable : MonoBehaviour
{
    [SerializeField] private GeneralGameboardFunctions gameboardFunction;
    [SerializeField] private float delay;
    
    private void OnEnable()
    {
        Invoke("Complete", delay);
    }
    
    private void Complete()
    {
        gameboardFunction.SpawnBalloons();
    }
}
