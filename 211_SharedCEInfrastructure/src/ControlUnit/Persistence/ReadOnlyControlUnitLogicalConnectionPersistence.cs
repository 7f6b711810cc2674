/*
 * Reads a logical connection's axis and line module property containers as whole objects. It uses
 * the keys that ControlUnitLogicalConnectionPersistence writes.
 */
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence;
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.ControlUnit.Persistence;

public class ReadOnlyControlUnitLogicalConnectionPersistence : IReadOnlyControlUnitLogicalConnectionPersistence
{
    private readonly IReadOnlyPropertyPersistence _propertyPersistence;

    public ReadOnlyControlUnitLogicalConnectionPersistence(IReadOnlyPropertyPersistence readOnlyPropertyPersistence)
    {
        _propertyPersistence = readOnlyPropertyPersistence;
    }

    /// <summary>
    /// Returns whatever ReadObject gives for a missing key. Unlike the int and enum reads in
    /// ReadOnlyControlUnitPersistence, no fallback value is applied here.
    /// </summary>
    public PersistedAxisPropertyContainer GetAxisProperties(SizerLogicalConnection sizerLogicalConnection)
        => _propertyPersistence.ReadObject<PersistedAxisPropertyContainer>(
              sizerLogicalConnection, "AxisProperties");

    /// <summary>
    /// Reads under the same "LineModuleProperties" key that SetLineModuleProperties writes.
    /// </summary>
    public PersistedLineModulePropertyContainer GetLineModuleProperties(SizerLogicalConnection sizerLogicalConnection)
        => _propertyPersistence.ReadObject<PersistedLineModulePropertyContainer>(
              sizerLogicalConnection,
              "LineModuleProperties");
}
