/*
 * Anything Spine updates through a single parameterless call.
 */
namespace Spine {
public interface IUpdatable {
	void Update ();
}
}
