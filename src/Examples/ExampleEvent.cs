/*
 * Event payload recording which key was pressed. The key is fixed by the constructor and handlers
 * read it through Key.
 */
using UnityEngine;

namespace Examples
{
	public class ExampleEvent : Utils.IEvent 
	{
		#region Properties

		#region Public

		public KeyCode Key
		{
			get; private set;
		}

		#endregion

		#region Private

		#endregion

		#endregion
		
		#region Methods

		#region Public

		public ExampleEvent(KeyCode key)
		{
			Key = key;
		}

		#endregion

		#endregion
	}
}
