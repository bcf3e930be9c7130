/*
 * Objects that receive an event dispatcher to communicate through.
 */
namespace Utils
{
	public interface ICommunicant
	{
		void RegisterEventDispatcher(IEventDispatcher eventDispatcher);
	}
}
