// The rest of LoadDeviceValidatorBase: which electrical load devices a change set asks to validate.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load;

public abstract partial class LoadDeviceValidatorBase<TStandard>
{
    /// <summary>
    /// Validates the loads of the standard that were created or changed, that point to a SITOP which
    /// was created or removed, and the loads of every infeed whose settings changed.
    /// </summary>
    protected virtual void ValidateElectricalLoadDevices(IGraph graph, GraphChangeSet changes)
    {
        var removedDeviceIds = changes.RemovedDevices.Select(removal => removal.Device?.Id).ToHashSet();
        var loadsOfRemovedSitops = changes.RemovedDevices
            .Select(removal => removal.Device)
            .Where(m_Standard.IsPowerSupplyLoadDevice)
            .SelectMany(GetElectricalLoadFromRemovedSitop);
        var loadsOfChangedInfeeds = m_GraphHelper.GetInfeedChanges<TStandard>(changes)
            .SelectMany(GetDevicesBelow);

        var loads = m_GraphHelper.GetElectricalLoadDeviceChanges<TStandard>(changes)
            .Concat(m_GraphHelper.GetElectricalLoadFromCreatedSitop<TStandard>(changes))
            .Concat(loadsOfRemovedSitops)
            .Concat(loadsOfChangedInfeeds)
            .Where(m_Standard.IsElectricalLoadDevice)
            .Where(device => !removedDeviceIds.Contains(device.Id))
            .DistinctBy(device => device.Id)
            .ToList();

        foreach (var electricalLoadDevice in loads)
        {
            ValidateElectricalLoadDevice(graph, electricalLoadDevice);
        }
    }

    private static IEnumerable<IReadOnlyDevice> GetDevicesBelow(IReadOnlyGroup group)
    {
        return group.GetDevices().Concat(group.GetGroups().SelectMany(GetDevicesBelow));
    }
}
