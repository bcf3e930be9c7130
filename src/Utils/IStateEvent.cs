/*
 * Empty marker interface; GameboardCompletion's type dropdown filters on its implementers.
 */
namespace Utils
{
	public interface IStateEvent
	{
	}
}
