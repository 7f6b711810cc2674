/*
 * Adds one write to logical-connection persistence: storing a reference-type value under a
 * property name on a SizerLogicalConnection.
 */
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Siemens.Sizer.Significance;

namespace Shared.Common.Infrastructure.Commons.Persistence;

public interface ILogicalConnectionPersistence : IReadOnlyLogicalConnectionPersistence
{
    void WriteObjectToLogicalConnection<T>(SizerLogicalConnection sizerLogicalConnection, string propertyName, T value) where T : class;
}
