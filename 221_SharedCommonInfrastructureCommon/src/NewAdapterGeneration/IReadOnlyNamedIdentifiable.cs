/*
 * An identifiable object that also exposes a read-only Name.
 */
namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

public interface IReadOnlyNamedIdentifiable : IReadOnlyIdentifiable
{
    string Name { get; }
}
