using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{	
	public class EventDispatcher : IEventDispatcher 
	{
		#region Properties

		#region Public

		#endregion

		#region Private

		Dictionary<Type, Action<object>> eventCallbacks;
		Dictionary<object, Action<object>> delegateLookup;

		#endregion

		#endregion
		
		#region Methods

		#region Public

		public EventDispatcher()
		{
			eventCallbacks = new Dictionary<Type, Action<object>> ();
			delegateLookup = new Dictionary<object, Action<object>> ();
		}

		/// <summary>
		/// Adds the listener.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="handler">Handler.</param>
		public void AddListener(Type type, Action handler)
		{
			if(eventCallbacks.ContainsKey(type) == false)
			{
				eventCallbacks.Add(type, (a) => {});
			}
			
			// Create the internal delegate.
			Action<object> internalDelegate = (obj) => handler();
			eventCallbacks[type] += internalDelegate;
			
			// Save a ref to the handler so that we can remove it later on.
			delegateLookup[handler] = internalDelegate;
		}

		/// <summary>
		/// Adds the listener.
		/// </summary>
		/// <param name="handler">Handler.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public void AddListener<T>(Action<T> handler) where T : IEvent
		{
			Type type = typeof(T);
			if(eventCallbacks.ContainsKey(type) == false)
			{
				eventCallbacks.Add(type, (a) => {});
			}
			
			// Create the internal delegate.
			Action<object> internalDelegate = (obj) => handler((T)obj);
			eventCallbacks[type] += internalDelegate;
			
			// Save a ref to the handler so that we can remove it later on.
			delegateLookup[handler] = internalDelegate;
		}
		
		/// <summary>
		/// Removes the listener.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="handler">Handler.</param>
		public void RemoveListener(Type type, Action handler)
		{
			if(eventCallbacks.ContainsKey(type) && delegateLookup.ContainsKey(handler))
			{
				eventCallbacks[type] -= delegateLookup[handler];
				
				// Remove the lookup so that we don't have redundant delegates.
				delegateLookup.Remove(handler);
				
				// If that was the last handler, then remove the event.
				if (eventCallbacks[type].GetInvocationList().Length == 1)
				{
					eventCallbacks.Remove(type);
				}
			}
		}
		
		/// <summary>
		/// Removes the listener.
		/// </summary>
		/// <param name="handler">Handler.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public void RemoveListener<T>(Action<T> handler) where T : IEvent
		{
			Type type = typeof(T);
			if(eventCallbacks.ContainsKey(type) && delegateLookup.ContainsKey(handler))
			{
				eventCallbacks[type] -= delegateLookup[handler];
				
				// Remove the lookup so that we don't have redundant delegates.
				delegateLookup.Remove(handler);
				
				// If that was the last handler, then remove the event.
				if (eventCallbacks[type].GetInvocationList().Length == 1)
				{
					eventCallbacks.Remove(type);
				}
			}
		}
		
		/// <summary>
		/// Removes all listeners.
		/// </summary>
		public void RemoveAllListeners()
		{
			eventCallbacks.Clear();
			delegateLookup.Clear();
		}
		
		/// <summary>
		/// Invoke the specified type and evt.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="evt">Evt.</param>
		public void Invoke(Type type, object evt)
		{
			Action<object> callback;
			if (eventCallbacks.TryGetValue(type, out callback))
			{
				if (callback != null)
				{
					callback(evt);
				}
			}
		}
		
		/// <summary>
		/// Invoke the specified evt.
		/// </summary>
		/// <param name="evt">Evt.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public void Invoke<T>(T evt) where T : IEvent
		{
			Type type = typeof(T);
			Invoke(type, evt);
		}

		#endregion

		#endregion
	}
}
