/*
 * Watches a list of objects each frame and completes once all of them are active in the hierarchy,
 * or all inactive when checkDisabledInstead is set. Each matching object is removed from the list
 * and lowers toComplete, which starts at the list size in Awake. On completion the completion
 * sound plays once, then Complete enables enableOnComplete, waits completionDelay seconds and
 * plays the completion animation.
 */
using System.Collections;
using System.Collections.Generic;
using Princess;
using UnityEngine;
using Utils;

public class CheckForObjectsActivated : MonoBehaviour {

    [SerializeField]
    GeneralGameboardFunctions gameboardFunctions;
    [SerializeField]
    List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// An empty list gives zero here, so completion fires on the first Update.
    /// </summary>
    int toComplete;
    [SerializeField]
    AnimationController animationController;
    [SerializeField]
    string completeAnimation;
    [SerializeField]
    int completionDelay;

    AudioManager manager;
    [SerializeField]
    AudioAsset soundOnComplete;
    bool playing;

    [SerializeField]
    GameObject enableOnComplete;

    [SerializeField]
    bool checkDisabledInstead;

    /// <summary>
    /// Set when completion starts, so Update stops checking and the coroutine is started only once.
    /// </summary>
    bool complite;

    void Awake () {
        toComplete = objects.Count;
        // The AudioManager comes from the Dependencies registry in Awake, so it must be registered
        // before this object wakes.
        manager = Dependencies.Get<AudioManager>();
        complite = false;
    }

    void Update () {
        if (!complite) {
            if (!checkDisabledInstead) {
                for (int i = 0; i < objects.Count; i++) {
                    if (objects[i].activeInHierarchy) {
                        toComplete--;
                        objects.Remove(objects[i]);
                    }
                }

                if (toComplete <= 0) {
                    Debug.Log(playing);
                    if (!playing) {
                        playing = true;
                        manager.Play(soundOnComplete, false);
                    }
                    complite = true;
                    StartCoroutine(Complete());
                }
            } else {
                for (int i = 0; i < objects.Count; i++) {
                    if (!objects[i].activeInHierarchy) {
                        toComplete--;
                        objects.Remove(objects[i]);
                    }
                }

                if (toComplete <= 0) {
                    Debug.Log(playing);
                    if (!playing) {
                        playing = true;
                        manager.Play(soundOnComplete, false);
                    }
                    complite = true;
                    StartCoroutine(Complete());
                }
            }
        }
    }

    bool done;
    IEnumerator Complete () {
        if (enableOnComplete != null) {
            enableOnComplete.SetActive(true);
        }
        yield return new WaitForSeconds(completionDelay);

        if (animationController != null) {
            animationController.Play(completeAnimation);
        }

        if (!done) {
            done = true;
        }
    }
}
