/*
 * Groups info entries by Identifiable under one fixed Device. The device is set once in the
 * constructor. AddEntryForIdentifiable creates a list for an unseen key before appending, so every
 * key in Infos maps to a list with at least one entry.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects;

/// <summary>
/// Stores <see cref="Device"/> and resolve Infos for <see cref="Identifiable"/> of Device. 
/// </summary>
public class DeviceInfoEntry
{
    private readonly Device _device;

    public DeviceInfoEntry(Device device)
    {
        _device = device;

        Infos = new Dictionary<Identifiable, List<InfoEntry>>();
    }

    public Device Device
    {
        get
        {
            return _device;
        }
    }

    public Dictionary<Identifiable, List<InfoEntry>> Infos { get; private set; }

    public void AddEntryForIdentifiable(Identifiable identifiable, InfoEntry infoEntry)
    {
        if (!Infos.ContainsKey(identifiable))
        {
            Infos[identifiable] = new List<InfoEntry>();
        }

        Infos[identifiable].Add(infoEntry);
    }
}
