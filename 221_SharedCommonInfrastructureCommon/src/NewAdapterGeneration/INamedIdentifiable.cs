/*
 * An identifiable, named object whose name can be changed through ChangeName.
 */
namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

public interface INamedIdentifiable : IReadOnlyNamedIdentifiable, IReadOnlyIdentifiable
{
    void ChangeName(string name);
}
