/*
 * Starts the music source only when it is not already playing, so repeated StartMusic calls do not
 * restart the track.
 */
using UnityEngine;

public class BackGroudMusic : MonoBehaviour {

    [SerializeField] private AudioSource source;

    public void StartMusic()
    {
        if(!source.isPlaying)
        {
            source.Play();
        }
    }

    public void StopMusic()
    {
        source.Stop();
    }
}
