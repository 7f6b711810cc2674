/*
 * Declares reads of a device's stored control unit id, type and generation.
 * IControlUnitPersistence extends this interface with the matching setters.
 */
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence;

public interface IReadOnlyControlUnitPersistence
{
    int GetControlUnitId(SizerDevice controlUnit);

    PersistedControlUnitType GetControlUnitType(SizerDevice controlUnit);
    
    PersistedControlUnitGeneration GetControlUnitGeneration(SizerDevice controlUnit);
}
