/*
 * Contract for types that produce a copy of themselves typed as T.
 */
namespace Shared.Common.DomainModel;

public interface ICloneable<out T>
{
    T Clone();
}
