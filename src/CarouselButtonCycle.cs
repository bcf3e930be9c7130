/*
 * Plays a randomly chosen animation key on the controller 5 seconds after Awake and every 10
 * seconds after that. The integer Random.Range excludes keys.Length, so every index it returns is
 * valid.
 */
using UnityEngine;
using Utils;

public class CarouselButtonCycle : MonoBehaviour
{
    [SerializeField] private AnimationController controller;
    [SerializeField] private string[] keys;

    protected void Awake()
    {
        InvokeRepeating("PlayRandomAnimation", 5, 10);
    }

    private void PlayRandomAnimation()
    {
        int randomKey = Random.Range(0, keys.Length);
        controller.Play(keys[randomKey]);
    }
}
