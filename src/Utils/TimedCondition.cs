/*
 * A link condition that becomes valid a set number of seconds after Create, for example 2 seconds
 * after Create when delay is 2.
 */
using UnityEngine;
using System.Collections;

namespace Utils
{
    public class TimedCondition : LinkCondition
    {
        [SerializeField]
        private float delay;

        private bool isValid;

        public override bool IsValid
        {
            get
            {
                return isValid;
            }
        }

        public override void Create()
        {
            isValid = false;
            // A ScriptableObject cannot run coroutines itself, so the wait runs on the shared
            // CoroutineRunner taken from Dependencies.
            Dependencies.Get<CoroutineRunner>().StartCoroutine(Delay(delay));
        }

        private IEnumerator Delay(float delay)
        {
            yield return new WaitForSeconds(delay);
            isValid = true;
        }
    }
}
