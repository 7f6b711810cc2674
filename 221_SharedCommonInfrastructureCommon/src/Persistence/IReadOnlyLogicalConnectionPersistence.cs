/*
 * Two reads of reference-type values by property key; ReadObjectFromLogicalConnection is the read
 * counterpart of WriteObjectToLogicalConnection.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.Persistence;

public interface IReadOnlyLogicalConnectionPersistence
{
    T ReadFromLogicalConnectionTarget<T>(SizerLogicalConnection logicalConnection, string propertyKey) where T : class;
    T ReadObjectFromLogicalConnection<T>(SizerLogicalConnection logicalConnection, string propertyKey) where T : class;
}
