/*
 * Whenever the configured key is pressed, raises an ExampleStateEvent on a dispatcher that is
 * handed in from outside through RegisterEventDispatcher.
 */
using UnityEngine;

namespace Examples
{
	public class ExampleStateMachineCommunicator : MonoBehaviour, Utils.ICommunicant
	{
		#region Properties

		#region Public

		#endregion

		#region Private

		[SerializeField]
		private KeyCode key;

		private Utils.IEventDispatcher eventDispatcher;

		#endregion

		#endregion
		
		#region Methods

		#region Public
		
		protected void Update()
		{
			if(Input.GetKeyDown(key))
			{
				// This call has no null check, so RegisterEventDispatcher must have run before the
				// key is first pressed.
				eventDispatcher.Invoke(new ExampleStateEvent());
			}
		}

		#endregion

		#region ICommunicant

		public void RegisterEventDispatcher(Utils.IEventDispatcher eventDispatcher)
		{
			this.eventDispatcher = eventDispatcher;
		}

		#endregion
		
		#endregion
	}
}
