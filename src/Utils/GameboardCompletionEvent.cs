/*
 * Empty event raised globally by CompletedGameboard; GameboardCompletion reacts to it.
 */
using UnityEngine;

namespace Utils
{
	public class GameboardCompletionEvent : IEvent 
	{
		#region Properties

		#region Public

		#endregion

		#region Private

		#endregion

		#endregion
		
		#region Methods

		#region Public

		#endregion

		#endregion
	}
}
