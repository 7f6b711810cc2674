/*
 * Writes the axis and line module property containers of a logical connection as whole objects. It
 * stores them under the "AxisProperties" and "LineModuleProperties" keys, which the inherited
 * reader uses to read them back. As with the other writable classes, the accessor's current store
 * serves both the base reader and this writer.
 */
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence;
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.ControlUnit.Persistence;

public sealed class ControlUnitLogicalConnectionPersistence :
    ReadOnlyControlUnitLogicalConnectionPersistence, IControlUnitLogicalConnectionPersistence
{
    private readonly IPropertyPersistence _propertyPersistence;

    /// <summary>
    /// A null accessor leaves both stores null, and calls then throw NullReferenceException.
    /// </summary>
    public ControlUnitLogicalConnectionPersistence(IPersistenceAccessor persistenceAccessor)
        : base(persistenceAccessor?.Current)
    {
        _propertyPersistence = persistenceAccessor?.Current;
    }

    /// <summary>
    /// The whole container is written under one key, so callers must pass a complete container.
    /// Individual axis properties are not merged.
    /// </summary>
    public void SetAxisProperties(SizerLogicalConnection connection, PersistedAxisPropertyContainer axisPropertyContainer)
        => _propertyPersistence.WriteObject(connection, "AxisProperties", axisPropertyContainer);

    public void SetLineModuleProperties(SizerLogicalConnection connection, PersistedLineModulePropertyContainer lineModulePropertyContainer)
        => _propertyPersistence.WriteObject(connection, "LineModuleProperties", lineModulePropertyContainer);
}
