/*
 * Looks up a control unit by id and wraps it in a SizerControlUnit if the object manager reports
 * that a device with that id exists.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.CE.Infrastructure.Interfaces.ControlUnit.ObjectManager;
using Shared.CE.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.ObjectManager;

namespace Shared.CE.Infrastructure.ControlUnit.ObjectManager;

public class ReadOnlyControlUnitObjectManager : IReadOnlyControlUnitObjectManager
{
    private readonly IReadOnlyObjectManager _readOnlyObjectManager;

    public ReadOnlyControlUnitObjectManager(IReadOnlyObjectManager readOnlyObjectManager)
    {
        _readOnlyObjectManager = readOnlyObjectManager;
    }

    /// <inheritdoc />
    public bool TryGetControlUnit(string controlUnitId, [NotNullWhen(true)] out SizerControlUnit? sizerControlUnit)
    {
        // The out parameter must be assigned on every path, so it is set to null first. Callers
        // get null whenever the method returns false.
        sizerControlUnit = null;
        if (!_readOnlyObjectManager.DeviceExists(controlUnitId))
        {
            return false;
        }

        // The result is built from the id alone. Only the existence check reads from the object
        // manager.
        sizerControlUnit = new SizerControlUnit(controlUnitId);
        return true;
    }
}
