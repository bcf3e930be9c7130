/*
 * Contract of the shared objects kept by Dependencies: each one frees what it holds when
 * Dependencies.Dispose is called.
 */
namespace Utils
{
	public interface IDependency
	{
		void Dispose();
	}
}
