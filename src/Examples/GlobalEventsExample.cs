/*
 * Shows the static GlobalEvents bus. The handler is added in OnEnable and removed in OnDisable,
 * and Update raises an ExampleEvent when the key, Space by default, is pressed.
 */
using UnityEngine;

namespace Examples
{	
	public class GlobalEventsExample : MonoBehaviour 
	{
		#region Properties

		#region Public

		#endregion

		#region Private

		[SerializeField] 
		private KeyCode key = KeyCode.Space;

		#endregion

		#endregion
		
		#region Methods

		#region Public

		protected void OnEnable()
		{
			// GlobalEvents is static, so an ExampleEvent invoked through it by any other component
			// also reaches this handler.
			Utils.GlobalEvents.AddListener<ExampleEvent>(OnExampleEvent);
		}
		
		protected void OnDisable()
		{
			Utils.GlobalEvents.RemoveListener<ExampleEvent>(OnExampleEvent);
		}
		
		protected void Update()
		{
			if(Input.GetKeyDown(key))
			{
				Utils.GlobalEvents.Invoke(new ExampleEvent(key));
			}
		}

		#endregion

		#region Private

		private void OnExampleEvent(ExampleEvent evt)
		{
			Debug.Log(evt.Key + " pressed!");
		}

		#endregion
		
		#endregion
	}
}
