/*
 * Shows a LocalEvents component, assigned in the inspector, used as the bus. This script
 * subscribes while enabled and raises an ExampleEvent when its key is pressed.
 */
using UnityEngine;

namespace Examples
{	
	public class LocalEventsExample : MonoBehaviour 
	{
		#region Properties

		#region Public

		#endregion

		#region Private

		/// <summary>
		/// Must be assigned before OnEnable runs. Only components holding this same LocalEvents
		/// instance share its events.
		/// </summary>
		[SerializeField] 
		private Utils.LocalEvents eventSystem;

		[SerializeField] 
		private KeyCode key;

		#endregion

		#endregion
		
		#region Methods

		#region Public

		protected void OnEnable()
		{
			eventSystem.AddListener<ExampleEvent>(OnExampleEvent);
		}
		
		protected void OnDisable()
		{
			eventSystem.RemoveListener<ExampleEvent>(OnExampleEvent);
		}
		
		protected void Update()
		{
			if(Input.GetKeyDown(key))
			{
				eventSystem.Invoke(new ExampleEvent(key));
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
