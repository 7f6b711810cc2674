/*
 * Graph rule that gives the internal 24V device of a DC link the DC link's name. When fires on a
 * Name property change of a DC link group, and Then copies each changed DC link's name onto its
 * 24V device.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using System;
using System.Linq;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V;

/// <summary>
/// Rename the internal 24 V device of a DC link to the name of the DC link.
/// </summary>
public sealed class RenameDcLink24VDevice : IGraphManipulationRule
{
    public string Name => nameof(RenameDcLink24VDevice);

    public bool When(GraphChangeSet? changeSet)
    {
        if (changeSet is null)
        {
            return false;
        }

        return changeSet.AreExtensibleGroupPropertiesChanged<DcLinkGroupType>("Name");
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        // All name and device pairs are collected with ToList before any SetName call. A DC link
        // listed in several group changes is renamed once per entry, each time to the same name.
        changeSet.GroupChanges.Select(x => x.Group)
            .OfType<IReadOnlyExtensibleGroup>()
            .Where(x => x.Type is DcLinkGroupType)
            .Select(GetDcLinkNameAnd24VDevice(graph))
            .ToList()
            .ForEach(value => value.Item2.SetName(value.Item1));
    }

    /// <summary>
    /// Returns a selector bound to the graph, so Select can map a read-only DC link to its current
    /// name and writable 24V device.
    /// </summary>
    private static Func<IReadOnlyExtensibleGroup, (string, IDevice)> GetDcLinkNameAnd24VDevice(IGraph graph)
    {
        return readOnlyDcLink =>
        {
            IExtensibleGroup dcLink = graph.GetWriter(readOnlyDcLink);
            // Single throws unless the DC link holds exactly one device whose type id string
            // matches the DC link 24V device type.
            IDevice dcLink24VDevice = dcLink.GetDevices().Single(x => x.DeviceType.DeviceTypeId == Guids4Plugin.DcLink24VDeviceTypeId.ToString());
            return (dcLink.GetName(), dcLink24VDevice);
        };
    }
}
