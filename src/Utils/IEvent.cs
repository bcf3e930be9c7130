/*
 * Marker for every event that travels through an IEventDispatcher; it carries no members.
 */
namespace Utils
{
	public interface IEvent
	{
	}
}
