/*
 * Anything that exposes a string Id.
 */
namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

public interface IReadOnlyIdentifiable
{
    string Id { get; }
}
