/*
 * Lets code that is not a MonoBehaviour start and stop Unity coroutines by forwarding them to a
 * hidden helper component. The helper sits on a new GameObject that is created the first time any
 * call needs it. Dispose destroys that GameObject, and the coroutines running on it stop with it.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Utils {
	/// <summary>
	/// Acts as a container for routines so it allows us to start and stop coroutines from anywhere at any given time
	/// </summary>
	public class CoroutineRunner : IDisposable, IDependency {
		private CoroutineRunnerHelper coroutineRunnerHelper; 

		/// <summary>
		/// Creates the host lazily. Unity's overloaded null check also treats a destroyed helper as
		/// null, so a later call after Dispose builds a fresh one.
		/// </summary>
		private CoroutineRunnerHelper CoroutineRunnerHelper {
			get{
				if(coroutineRunnerHelper == null) {
					coroutineRunnerHelper = new GameObject("CoroutineRunner").AddComponent<CoroutineRunnerHelper>(); 
				}

				return coroutineRunnerHelper;
			}
		}
		
		/// <summary>
		/// Destroys the coroutine runner helper
		/// </summary>
		public void Dispose() {
			if(coroutineRunnerHelper != null) {
				GameObject.Destroy(coroutineRunnerHelper.gameObject);
			}
		}

		/// <summary>
		/// Starts the passed routine
		/// </summary>
		/// <param name="routine">Routine to start.</param>
		public Coroutine StartCoroutine(IEnumerator routine) {
			return CoroutineRunnerHelper.StartCoroutine(routine);
		}

		/// <summary>
		/// Stops the passed routine
		/// </summary>
		/// <param name="routine">Routine to stop.</param>
		public void StopCoroutine(IEnumerator routine) {
			CoroutineRunnerHelper.StopCoroutine(routine);
		}

		/// <summary>
		/// Stops the passed routine
		/// </summary>
		/// <param name="routine">Routine to stop.</param>
		public void StopCoroutine(Coroutine routine) {
			CoroutineRunnerHelper.StopCoroutine(routine);
		}
	}
	internal class CoroutineRunnerHelper : MonoBehaviour {
	}
}
