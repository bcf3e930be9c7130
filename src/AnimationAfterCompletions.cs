/*
 * Plays an animation each time the object is enabled, once enough levels are marked complete in
 * PlayerPrefs.
 */
using UnityEngine;
using Utils;

public class AnimationAfterCompletions : MonoBehaviour
{

    [SerializeField]
    private AnimationController controller;
    [SerializeField]
    private string key;
    [SerializeField]
    private int numberOfUnlocks;


    protected void OnEnable()
    {
        int completedLevels = 0;
        // Checks the keys "lvl1" to "lvl15". A missing key reads as 0, so only a stored 1 counts.
        // With numberOfUnlocks at 5 and six such keys, the animation plays. With 0, it always
        // plays.
        for (int i = 0; i < 15; i++)
        {
            if (PlayerPrefs.GetInt("lvl" + (i + 1)) == 1)
            {
                Debug.Log("lvl" + (i + 1));
                completedLevels++;
            }
        }
        Debug.Log(completedLevels + " out of the " + numberOfUnlocks + " required");

        if (completedLevels >= numberOfUnlocks)
        {
            controller.Play(key);
        }
    }
}
