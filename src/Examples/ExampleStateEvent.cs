/*
 * Empty marker event. Implementing IStateEvent as well as IEvent lets it serve as a
 * state-transition event.
 */
using UnityEngine;

namespace Examples
{
	public class ExampleStateEvent : Utils.IEvent, Utils.IStateEvent 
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
