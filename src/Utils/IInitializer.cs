/*
 * Exposes whether an initializer has finished its work.
 */
namespace Utils
{
    public interface IInitializer
    {
        bool Done { get; }
    }
}
