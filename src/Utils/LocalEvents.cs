using System;
using UnityEngine;

namespace Utils
{	
	public class LocalEvents : MonoBehaviour, IEventDispatcher 
	{
		#region Properties

		#region Public

		#endregion

		#region Private

		private IEventDispatcher eventDispatcher;
		private IEventDispatcher EventDispatcher
		{
			get
			{
				if (eventDispatcher == null)
				{
					eventDispatcher = new EventDispatcher();
				}
				
				return eventDispatcher;
			}
		}

		#endregion

		#endregion
		
		#region Methods

		#region Public
		
		/// <summary>
		/// Adds the listener.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="handler">Handler.</param>
		public void AddListener(Type type, Action handler)
		{
			EventDispatcher.AddListener(type, handler);
		}
		
		/// <summary>
		/// Adds the listener.
		/// </summary>
		/// <param name="handler">Handler.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public void AddListener<T>(Action<T> handler) where T : IEvent
		{
			EventDispatcher.AddListener<T>(handler);
		}
		
		/// <summary>
		/// Removes the listener.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="handler">Handler.</param>
		public void RemoveListener(Type type, Action handler)
		{
			EventDispatcher.RemoveListener(type, handler);
		}
		
		/// <summary>
		/// Removes the listener.
		/// </summary>
		/// <param name="handler">Handler.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public void RemoveListener<T>(Action<T> handler) where T : IEvent
		{
			EventDispatcher.RemoveListener(handler);
		}
		
		/// <summary>
		/// Invoke the specified type and evt.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="evt">Evt.</param>
		public void Invoke(Type type, object evt)
		{
			EventDispatcher.Invoke(type, evt);
		}
		
		/// <summary>
		/// Invoke the specified evt.
		/// </summary>
		/// <param name="evt">Evt.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public void Invoke<T>(T evt) where T : IEvent
		{
			EventDispatcher.Invoke(evt);
		}

		#endregion

		#endregion
	}
}
