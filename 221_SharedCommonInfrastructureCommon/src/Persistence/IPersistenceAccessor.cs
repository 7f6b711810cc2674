/*
 * Exposes the current IPropertyPersistence through Current and replaces it through Set.
 */
namespace Shared.Common.Infrastructure.Commons.Persistence;

public interface IPersistenceAccessor
{
    IPropertyPersistence Current { get; }
    void Set(IPropertyPersistence propertyPersistence);
}
