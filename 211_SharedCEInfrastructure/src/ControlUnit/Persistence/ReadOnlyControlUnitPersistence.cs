/*
 * Reads a control unit's id, type and generation from a read-only property store. Missing values
 * fall back to the type's default. The generation is read only while the EnableCU3203 feature
 * toggle is on, matching the gate in ControlUnitPersistence.
 */
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence;
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.ControlUnit.Persistence;

/// <summary>
///     Class for managing persistence of the ControlUnit as an entity
/// </summary>
public class ReadOnlyControlUnitPersistence : IReadOnlyControlUnitPersistence
{
    private readonly IReadOnlyPropertyPersistence _propertyPersistence;
    private readonly IFeatureToggleState _featureToggleState;

    public ReadOnlyControlUnitPersistence(
        IReadOnlyPropertyPersistence propertyPersistence,
        IFeatureToggleState featureToggleState)
    {
        _propertyPersistence = propertyPersistence;
        _featureToggleState = featureToggleState;
    }

    /// <inheritdoc />
    public int GetControlUnitId(SizerDevice controlUnit)
        => _propertyPersistence.ReadInt(controlUnit, "ControlUnitId").GetValueOrDefault();

    /// <inheritdoc />
    public PersistedControlUnitType GetControlUnitType(SizerDevice controlUnit)
        => _propertyPersistence.ReadEnum<PersistedControlUnitType>(controlUnit, "ControlUnitType").GetValueOrDefault();

    /// <inheritdoc />
    public PersistedControlUnitGeneration GetControlUnitGeneration(SizerDevice controlUnit)
    {
        // While the toggle is off, default is returned without reading the store, even if a
        // generation was stored earlier.
        if (_featureToggleState.EnableCU3203)
        {
            return _propertyPersistence.ReadEnum<PersistedControlUnitGeneration>(controlUnit, "ControlUnitGeneration").GetValueOrDefault();
        }

        return default;
    }
}
