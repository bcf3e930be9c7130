/*
 * Applies the serialized frame-rate cap to Application.targetFrameRate once, when the component
 * awakes.
 */
using UnityEngine;

namespace Alpha {
    public class SetTargetFPS : MonoBehaviour {
        [SerializeField]
        private int targetFrameRate;
	
	    // Use this for initialization
	    protected void Awake ()
        {
            Application.targetFrameRate = targetFrameRate;
	    }
	
    }
}
