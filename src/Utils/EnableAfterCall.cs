/*
 * Steps through two parallel lists, setting each object active or inactive by the matching flag.
 * The first step runs delay seconds after Start, and later steps come from outside calls to Next.
 * On the last entry it plays key on the controller instead of advancing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils {
    public class EnableAfterCall : MonoBehaviour {

		[SerializeField]
        List<GameObject> objectToActivate = new List<GameObject>();
        [SerializeField]
        List<bool> enabledBool = new List<bool>();
        [SerializeField]
        float delay;

        [SerializeField]
        AnimationController controller;
        [SerializeField]
        string key;

        int counter;

        void Start () {
            Invoke("Next", delay);
        }

        /// <summary>
        /// At the final index counter stops advancing, so further calls reapply the last entry and
        /// replay key. enabledBool needs at least as many entries as objectToActivate.
        /// </summary>
        public void Next () {
            Debug.Log(objectToActivate[counter] + " " + enabledBool[counter]);
            if (objectToActivate[counter] != null) {
                objectToActivate[counter].SetActive(enabledBool[counter]);
            }
            if (counter >= objectToActivate.Count - 1) {
                controller.Play(key);
            } else {
                counter++;
            }
        }
	}
}
