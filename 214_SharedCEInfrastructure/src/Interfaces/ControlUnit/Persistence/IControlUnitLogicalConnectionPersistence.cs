/*
 * Declares writes that store persisted axis or line module property containers on a logical
 * connection. The matching getters are in IReadOnlyControlUnitLogicalConnectionPersistence, which
 * this interface does not extend.
 */
using Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence;

public interface IControlUnitLogicalConnectionPersistence
{
    void SetAxisProperties(SizerLogicalConnection connection, PersistedAxisPropertyContainer axisPropertyContainer);

    void SetLineModuleProperties(SizerLogicalConnection connection, PersistedLineModulePropertyContainer lineModulePropertyContainer);
}
