/*
 * Adds writing to the read-only logical connection persistence: a reference-type value is stored
 * as a named property of a logical connection through the store taken from the accessor at
 * construction.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons.Persistence
{
    public class LogicalConnectionPersistence : ReadOnlyLogicalConnectionPersistence, ILogicalConnectionPersistence
    {
        public LogicalConnectionPersistence(IPersistenceAccessor persistenceAccessor) : base(
            persistenceAccessor.Current)
        {
            PropertyPersistence = persistenceAccessor.Current;
        }

        private IPropertyPersistence PropertyPersistence { get; }

        public void WriteObjectToLogicalConnection<T>(SizerLogicalConnection sizerLogicalConnection, string propertyName,
            T value) where T : class
        {
            PropertyPersistence.WriteObject(sizerLogicalConnection, propertyName, value);
        }
    }
}
