/*
 * Lets objects receive an event dispatcher. The helper hands one dispatcher to every argument that
 * implements ICommunicant and skips the rest, so mixed arrays can be passed.
 */
namespace Utils
{
	public static class ICommunicantUtils
	{
		public static void RegisterEventDispatcher(IEventDispatcher eventDispatcher, params object[] objects)
		{
			foreach (object obj in objects)
			{
				if (obj is ICommunicant)
				{
					(obj as ICommunicant).RegisterEventDispatcher(eventDispatcher);
				}
			}
		}
	}

	public interface ICommunicant
	{
		void RegisterEventDispatcher(IEventDispatcher eventDispatcher);
	}
}
