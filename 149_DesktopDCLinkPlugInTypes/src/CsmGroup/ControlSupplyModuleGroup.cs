using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Desktop.DCLink.PlugIn.Types.CsmDevice;

namespace Desktop.DCLink.PlugIn.Types.CsmGroup;

/// <summary>
/// Resource object for the resource object model - DCLink 24V.
/// </summary>
public sealed class ControlSupplyModuleGroup : IControlSupplyModuleGroup
{
    /// <summary>
    /// Read-only view of the underlying group; modules are derived from its devices on each query.
    /// </summary>
    private readonly IReadOnlyExtensibleGroup _readOnlyControlSupplyModuleGroup;
    private readonly IBackendServiceContainer _tstServices;
    /// <summary>
    /// Cache of wrappers keyed by device id, rebuilt on every GetControlSupplyModules call so
    /// removed devices drop out.
    /// </summary>
    private Dictionary<string, IControlSupplyModule> _csms;

    /// <summary>
    /// Provides the name of the csm-group.
    /// </summary>
    public string Name => _readOnlyControlSupplyModuleGroup.GetName();

    /// <summary>
    /// Provides an id.
    /// </summary>
    public string Id => _readOnlyControlSupplyModuleGroup.Id;

    /// <summary>
    /// Constructor to create a csm-group.
    /// </summary>
    /// <param name="csmGroup">The ReadOnlyExtensibleGroup to use.</param>
    /// <param name="tstServices">The ReadOnlyBackendServiceContainer to use.</param>
    public ControlSupplyModuleGroup(IReadOnlyExtensibleGroup csmGroup, IBackendServiceContainer tstServices)
    {
        _readOnlyControlSupplyModuleGroup = csmGroup;
        _tstServices = tstServices;
        _csms = [];
    }

    /// <summary>
    /// Provides the peripheral devices.
    /// </summary>
    /// <returns>The peripheral devices.</returns>
    public IEnumerable<IControlSupplyModule> GetControlSupplyModules()
    {
        List<IReadOnlyDevice> newDevices = [];
        newDevices.AddRange(_readOnlyControlSupplyModuleGroup.GetDevices().Where(x =>
            x.DeviceType.DeviceTypeId == CsmDeviceType.SizerDeviceTypeId.ToString()));

        IEnumerable<IReadOnlyDevice> readOnlyDevices = newDevices;

        // With no matching devices the cache is emptied too, so a later call never returns a stale
        // wrapper.
        if (!readOnlyDevices.Any())
        {
            _csms.Clear();
            return [];
        }
             
        Dictionary<string, IControlSupplyModule> newCsms = [];
        foreach (IReadOnlyDevice readOnlyCsm in readOnlyDevices)
        {
            // Existing wrappers are reused for ids already seen, so callers keep the same instance
            // across calls; only new ids get a new wrapper.
            if (!_csms.TryGetValue(readOnlyCsm.Id, out IControlSupplyModule? csm))
            {
                csm = new ControlSupplyModule(readOnlyCsm, _tstServices);
            }

            // Indexer assignment rather than Add, so a duplicate device id overwrites instead of
            // throwing.
            newCsms[readOnlyCsm.Id] = csm;
        }

        // Replacing the whole dictionary discards wrappers for devices no longer in the group.
        _csms = newCsms;
        return _csms.Values;
    }

    IEnumerable<IReadOnlyControlSupplyModule> IReadOnlyControlSupplyModuleGroup.GetControlSupplyModules() => GetControlSupplyModules();

    /// <summary>
    /// Provides a csm.
    /// </summary>
    /// <param name="deviceId">The id of the device.</param>
    /// <returns>The csm with the searched id.</returns>
    public IControlSupplyModule? GetControlSupplyModuleById(string deviceId)
    {
        // Rebuilds the cache first, so a lookup always reflects the group's current devices; the
        // null check never fires since the call never returns null.
        IEnumerable<IControlSupplyModule>? csms = GetControlSupplyModules();
        return csms?.FirstOrDefault(d => d.Id.Equals(deviceId));
    }

    IReadOnlyControlSupplyModule? IReadOnlyControlSupplyModuleGroup.GetControlSupplyModuleById(string deviceId) => GetControlSupplyModuleById(deviceId);
}
