/*
 * Event bus contract in which listeners register by event type, either without arguments or typed
 * to an IEvent, and invocation can use a runtime Type or a generic type.
 */
using System;

namespace Utils
{
	public interface IEventDispatcher
	{
		void AddListener(Type type, Action handler);
		void AddListener<T>(Action<T> handler) where T : IEvent;

		void RemoveListener(Type type, Action handler);
		void RemoveListener<T>(Action<T> handler) where T : IEvent;

		void Invoke(Type type, object evt);
		void Invoke<T>(T evt) where T : IEvent;
	}
}
