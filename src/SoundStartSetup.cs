/*
 * Applies the saved mutes to the mixer at start. A stored 1 sets that group to -80 dB, and any
 * other value leaves the mixer as it is.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundStartSetup : MonoBehaviour {
    
    [SerializeField]
    private AudioMixer audioMixer;

    void Start()
    {
        if (PlayerPrefs.GetInt("MusicVolume") == 1)
        {
            audioMixer.SetFloat("MusicGroup", -80F);
        }
        if (PlayerPrefs.GetInt("SFXVolume") == 1)
        {
            audioMixer.SetFloat("SFXGroup", -80F);
        }
    }
}
