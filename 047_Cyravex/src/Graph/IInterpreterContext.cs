/*
 * Exposes the input an interpreter works on; TIn is covariant, so it is only returned.
 */
namespace Cyravex.Graph
{
    public interface IInterpreterContext<out TIn>
    {
        TIn Input { get; }
    }
}
