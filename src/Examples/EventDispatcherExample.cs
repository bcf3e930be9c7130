/*
 * Shows a dispatcher owned by one component. Awake creates it, OnEnable and OnDisable add and
 * remove the handler, and Update raises an ExampleEvent carrying the configured key when that key
 * is pressed, which the handler logs.
 */
using UnityEngine;

namespace Examples
{	
	public class EventDispatcherExample : MonoBehaviour 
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
		
		protected void Awake()
		{
			// This is created in Awake because Unity runs Awake before OnEnable, so the dispatcher
			// already exists when the listener is added.
			eventDispatcher = new Utils.EventDispatcher();
		}
		
		protected void OnEnable()
		{
			eventDispatcher.AddListener<ExampleEvent>(OnExampleEvent);
		}
		
		protected void OnDisable()
		{
			eventDispatcher.RemoveListener<ExampleEvent>(OnExampleEvent);
		}
		
		protected void Update()
		{
			if(Input.GetKeyDown(key))
			{
				eventDispatcher.Invoke(new ExampleEvent(key));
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
