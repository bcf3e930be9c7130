using System;
using UnityEngine;

namespace Utils
{	
	public class GlobalEvents
	{
		#region Properties

		#region Public

		#endregion

		#region Private

		private static IEventDispatcher eventDispacher;

		#endregion

		#endregion
		
		#region Methods

		#region Public

		static GlobalEvents()
		{
			eventDispacher = new EventDispatcher();
		}

		/// <summary>
		/// Adds the listener.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="handler">Handler.</param>
		public static void AddListener(Type type, Action handler)
		{
			eventDispacher.AddListener(type, handler);
		}
		
		/// <summary>
		/// Adds the listener.
		/// </summary>
		/// <param name="handler">Handler.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static void AddListener<T>(Action<T> handler) where T : IEvent
		{
			eventDispacher.AddListener<T>(handler);
		}
		
		/// <summary>
		/// Removes the listener.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="handler">Handler.</param>
		public static void RemoveListener(Type type, Action handler)
		{
			eventDispacher.RemoveListener(type, handler);
		}
		
		/// <summary>
		/// Removes the listener.
		/// </summary>
		/// <param name="handler">Handler.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static void RemoveListener<T>(Action<T> handler) where T : IEvent
		{
			eventDispacher.RemoveListener(handler);
		}
		
		/// <summary>
		/// Invoke the specified type and evt.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="evt">Evt.</param>
		public static void Invoke(Type type, object evt)
		{
			eventDispacher.Invoke(type, evt);
		}
		
		/// <summary>
		/// Invoke the specified evt.
		/// </summary>
		/// <param name="evt">Evt.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static void Invoke<T>(T evt) where T : IEvent
		{
			eventDispacher.Invoke(evt);
		}

		#endregion

		#endregion
	}
}
