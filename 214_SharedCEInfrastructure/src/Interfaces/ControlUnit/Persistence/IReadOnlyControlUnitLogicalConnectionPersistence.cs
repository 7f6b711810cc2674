/*
 * Declares reads of persisted axis and line module property containers from a logical connection.
 * The getters match the setters in IControlUnitLogicalConnectionPersistence.
 */
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence;

public interface IReadOnlyControlUnitLogicalConnectionPersistence
{
    PersistedAxisPropertyContainer GetAxisProperties(SizerLogicalConnection sizerLogicalConnection);
    
    PersistedLineModulePropertyContainer GetLineModuleProperties(SizerLogicalConnection sizerLogicalConnection);
}
