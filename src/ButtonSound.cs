/*
 * Plays pressAudio through the AudioManager that Start looks up from Dependencies, so PlaySound
 * needs Start to have run first.
 */
using UnityEngine;
using Utils;

public class ButtonSound : MonoBehaviour
{
    [SerializeField] private AudioAsset pressAudio;
    protected AudioManager audioManager;

    private void Start()
    {
        audioManager = Dependencies.Get<AudioManager>();
    }

    public void PlaySound()
    {
        audioManager.Play(pressAudio, false);
    }
}
