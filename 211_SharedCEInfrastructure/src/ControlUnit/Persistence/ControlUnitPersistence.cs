/*
 * Adds writes for a control unit's id, type and generation on top of the inherited reader. The
 * accessor's current store is shared by the base reader and this writer. The generation is written
 * only while the EnableCU3203 toggle is on. The base reader checks the same toggle, so while it is
 * off, generation is neither stored nor read back.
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
public sealed class ControlUnitPersistence : ReadOnlyControlUnitPersistence, IControlUnitPersistence
{
    private readonly IPropertyPersistence _propertyPersistence;
    /// <summary>
    /// Kept here as well as passed to the base because SetControlUnitGeneration needs it.
    /// </summary>
    private readonly IFeatureToggleState _featureToggleState;

    public ControlUnitPersistence(IPersistenceAccessor persistenceAccessor, IFeatureToggleState featureToggleState)
        : base(persistenceAccessor?.Current, featureToggleState)
    {
        _propertyPersistence = persistenceAccessor?.Current;
        _featureToggleState = featureToggleState;
    }

    /// <inheritdoc />
    public void SetControlUnitId(SizerDevice controlUnit, int id)
        => _propertyPersistence.WriteInt(controlUnit, "ControlUnitId", id);

    /// <inheritdoc />
    public void SetControlUnitType(SizerDevice controlUnit, PersistedControlUnitType type)
        => _propertyPersistence.WriteEnum<PersistedControlUnitType>(controlUnit, "ControlUnitType", type);

    /// <inheritdoc />
    public void SetControlUnitGeneration(SizerDevice controlUnit, PersistedControlUnitGeneration generation)
    {
        // While the toggle is off, the call does nothing and throws no error. Any previously
        // stored generation stays untouched.
        if (_featureToggleState.EnableCU3203)
        {
            _propertyPersistence.WriteEnum<PersistedControlUnitGeneration>(controlUnit, "ControlUnitGeneration", generation);
        }
    }
}
