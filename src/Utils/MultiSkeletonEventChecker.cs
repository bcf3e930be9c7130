/*
 * Waits for a set of animations to report Finished, then plays a completion animation. toComplete
 * starts at the number of animation controllers. Each Finished key from either an animation start
 * event or a stop event on the listened LocalEvents lowers it by one. Every such event starts
 * PlayCompleteAnimation, which acts only when the count is exactly zero, waiting delay seconds
 * before playing completionAnim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Utils {
    public class MultiSkeletonEventChecker : MonoBehaviour {

        [SerializeField]
        List<AnimationController> animationControllers = new List<AnimationController>();
        [SerializeField]
        List<LocalEvents> localEvent = new List<LocalEvents>();

        int toComplete;

        [SerializeField]
        AnimationController completionAnimController;
        [SerializeField]
        int delay;
        [SerializeField]
        string completionAnim;

        void Start () {
            toComplete = animationControllers.Count;
        }

        void OnEnable () {
            // Loops by the controller count but indexes localEvent, so localEvent needs at least
            // that many entries; each one gets both a stop listener and a start listener.
            for (int i = 0; i < animationControllers.Count; i++) {
                Debug.Log("Adding listeners");
                localEvent[i].AddListener<AnimationStopEvent>(CheckForElementCompletion);
                localEvent[i].AddListener<AnimationStartEvent>(CheckForElementCompletionOnStart);
            }
        }

        void OnDisable () {
            for (int i = 0; i < animationControllers.Count; i++) {
                Debug.Log("Removing listeners");
                localEvent[i].RemoveListener<AnimationStopEvent>(CheckForElementCompletion);
                localEvent[i].RemoveListener<AnimationStartEvent>(CheckForElementCompletionOnStart);
            }
        }

        void CheckForElementCompletionOnStart (AnimationStartEvent evt) {
            switch (evt.Key) {
                case "Finished":
                    Debug.Log("getting the event");
                    toComplete--;
                    Debug.Log(toComplete);
                    StartCoroutine(PlayCompleteAnimation());
                    break;
            }
        }

        void CheckForElementCompletion (AnimationStopEvent evt) {
            switch (evt.Key) {
                case "Finished":
                    Debug.Log("getting the event");
                    toComplete--;
                    Debug.Log(toComplete);
                    StartCoroutine(PlayCompleteAnimation());
                    break;
            }
        }

        IEnumerator PlayCompleteAnimation () {
            // Exact zero check: with 2 controllers, the second event plays the completion and a
            // third drives the count to -1 without playing it again.
            if (toComplete == 0) {
                yield return new WaitForSeconds(delay);
                completionAnimController.Play(completionAnim);
            }
        }
    }
}
