/*
 * Reads typed objects from the property store, either from a logical connection itself or from the
 * element that the connection targets. Each read is delegated to the property persistence.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.Persistence;

public class ReadOnlyLogicalConnectionPersistence : IReadOnlyLogicalConnectionPersistence
{
    private IReadOnlyPropertyPersistence ReadOnlyPropertyPersistence { get; }

    public ReadOnlyLogicalConnectionPersistence(IReadOnlyPropertyPersistence readOnlyPropertyPersistence)
    {
        ReadOnlyPropertyPersistence = readOnlyPropertyPersistence;
    }

    public T? ReadFromLogicalConnectionTarget<T>(SizerLogicalConnection logicalConnection, string propertyKey) where T : class
    {
        // GetTarget is called on every read, and the property is read from that target rather than
        // from the connection.
        SizerLogicalConnectable target = logicalConnection.GetTarget();
        return ReadOnlyPropertyPersistence.ReadObject<T>(target, propertyKey);
    }

    public T? ReadObjectFromLogicalConnection<T>(SizerLogicalConnection logicalConnection, string propertyKey) where T : class
    {
        return ReadOnlyPropertyPersistence.ReadObject<T>(logicalConnection, propertyKey);
    }
}
