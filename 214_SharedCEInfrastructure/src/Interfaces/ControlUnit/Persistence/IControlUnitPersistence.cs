/*
 * Extends the read-only control unit persistence with setters for a device's integer id, type and
 * generation. Each setter mirrors a getter of the base interface.
 */
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence;

public interface IControlUnitPersistence : IReadOnlyControlUnitPersistence
{
    void SetControlUnitId(SizerDevice controlUnit, int id);

    void SetControlUnitType(SizerDevice controlUnit, PersistedControlUnitType type);

    void SetControlUnitGeneration(SizerDevice controlUnit, PersistedControlUnitGeneration generation);
}
