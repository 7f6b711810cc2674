/*
 * Provides read-only lookups of axes, an axis's multi-axis group and an axis's converter device.
 * Each method is a thin wrapper that turns object ids from IReadOnlyObjectManager into SizerAxis,
 * SizerMultiAxis or SizerDevice values, and no state is kept beyond that manager.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Axis.Infrastructure.Interfaces.Axis.ObjectManager;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.MultiAxis.Infrastructure.Interfaces.Navigation;

namespace Shared.Axis.Infrastructure.Axis.ObjectManager;

public sealed class ReadOnlyAxisObjectManager : IReadOnlyAxisObjectManager
{
    private readonly IReadOnlyObjectManager _readOnlyObjectManager;

    public ReadOnlyAxisObjectManager(IReadOnlyObjectManager readOnlyObjectManager)
    {
        _readOnlyObjectManager = readOnlyObjectManager;
    }

    public IEnumerable<SizerAxis> GetAxes()
    {
        var projectId = _readOnlyObjectManager.GetProjectId();
        // The id query runs when the method is called, but the Select is deferred, so each
        // enumeration of the result creates new SizerAxis wrappers.
        return _readOnlyObjectManager.GetExtensibleGroupIds(projectId, Guids4Plugin.AxisGroupTypeId.ToString())
            .Select(id => new SizerAxis(id));
    }

    public bool TryGetAxis(string axisId, [NotNullWhen(returnValue: true)] out SizerAxis? sizerAxis)
    {
        sizerAxis = null;
        // Returns false when no project id is available. The existence check passes no type id, so
        // any existing extensible group id yields an axis.
        if (!(_readOnlyObjectManager.TryGetProjectId(out string _) &&
              _readOnlyObjectManager.ExtensibleGroupExists(axisId)))
        {
            return false;
        }

        sizerAxis = new SizerAxis(axisId);

        return true;
    }

    public SizerMultiAxis? GetMultiAxisGroup(SizerGroup dcLinkGroup)
    {
        // Returns null when no parent of the multi-axis group type is found for the given group.
        if (!_readOnlyObjectManager.TryGetParentOfType(dcLinkGroup, Guids4Plugin.MultiAxisGroupTypeId, out SizerGroup? multiAxisGroup))
        {
            return null;
        }

        return new SizerMultiAxis(multiAxisGroup.ObjectId);
    }

    public SizerDevice? GetConverter(SizerAxis axis)
    {
        // Matches children whose device type is either the motor module or the frequency converter
        // type and gets back a single id string. A null or empty result means there is no
        // converter.
        var deviceIds = _readOnlyObjectManager.FindChildDeviceIdByTypeMatch(axis.ObjectId,
            new[]
            {
                Guids4Plugin.MotorModuleDeviceTypeId.ToString(), Guids4Plugin.FrequencyConverterDeviceTypeId.ToString()
            });
        if (string.IsNullOrEmpty(deviceIds))
        {
            return null;
        }

        return new SizerDevice(deviceIds);
    }
}
