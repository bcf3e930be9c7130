/*
 * A toggle for either music or sound effects, chosen by the music flag. A stored 1 under
 * "MusicVolume" or "SFXVolume" means muted. Start reads that value to set the cross icon and the
 * state, while SoundStartSetup sets the mixer itself. Each ChangeSetting call flips the state,
 * saves it and sets the mixer group.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundSettings : MonoBehaviour {
    
    [SerializeField]
    private GameObject cross;

    [SerializeField]
    private bool music;

    [SerializeField]
    private AudioMixer audioMixer;

    private bool isOn = true;

    void Start()
    {
        if (music)
        {
            if (PlayerPrefs.GetInt("MusicVolume") == 1)
            {
                if (cross != null)
                    cross.SetActive(true);

                isOn = false;
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("SFXVolume") == 1)
            {
                if (cross != null)
                    cross.SetActive(true);

                isOn = false;
            }
        }
    }

    public void ChangeSetting()
    {
        if (isOn)
        {
            isOn = false;
            if(cross != null)
                cross.SetActive(true);

            if (music)
            {
                PlayerPrefs.SetInt("MusicVolume", 1);
                // -80 dB is the lowest level of a Unity audio mixer, which silences the group, and
                // 0 dB removes the attenuation again.
                audioMixer.SetFloat("MusicGroup", -80F);
            }
            else
            {
                PlayerPrefs.SetInt("SFXVolume", 1);
                audioMixer.SetFloat("SFXGroup", -80F);
            }
        }
        else
        {
            isOn = true;
            if (cross != null)
                cross.SetActive(false);

            if (music)
            {
                PlayerPrefs.SetInt("MusicVolume", 0);
                audioMixer.SetFloat("MusicGroup", 0);
            }
            else
            {
                PlayerPrefs.SetInt("SFXVolume", 0);
                audioMixer.SetFloat("SFXGroup", 0);
            }
        }
    }
}
