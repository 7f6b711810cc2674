/*
 * Checks that deleting a gantry group through GantryStructureManipulator.RemoveGroupStructure
 * dispatches a DcLinkComponentChange that puts the leading axis back on its former DC link. The
 * fakes answer each call by member name. Once the graph's Move has run, the axis reports no
 * logical connections, so the DC link id can only come from a read made before the move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup;
using Shared.Common.Infrastructure.Globalization;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Axis.Tests;

/// <summary>
/// 100's load distribution structure manipulator, as LoadDistributionSettings calls it when a gantry is deselected.
/// </summary>
public class LoadDistributionGroupRemovalTests
{
    [Fact]
    public void Removing_a_gantry_puts_its_leading_axis_back_on_the_dc_link_it_was_on()
    {
        // The leading axis sits in the gantry and is connected to dc link "dclink-1"; moving it out of the gantry cuts that connection, as the graph does.
        bool moved = false;
        IReadOnlyAccessor dcLink = Fake<IReadOnlyAccessor>.Of((m, _) => m == "get_Id" ? "dclink-1" : null);
        ILogicalConnection dcLinkConnection = Fake<ILogicalConnection>.Of((m, _) => m == "get_Source" ? dcLink : null);
        // The overload with one argument returns the DC link connection only until Move sets the
        // flag; every other overload returns an empty array.
        IExtensibleGroup primaryAxis = Fake<IExtensibleGroup>.Of((m, args) => m switch
        {
            "get_Id" => "axis-1",
            "GetName" => "X [G_Leading]",
            "GetLogicalConnections" when args.Length == 1 => moved ? Array.Empty<ILogicalConnection>() : new[] { dcLinkConnection },
            "GetLogicalConnections" => Array.Empty<ILogicalConnection>(),
            _ => null
        });
        IGroup parent = Fake<IGroup>.Of();
        // The gantry has a parent, no subgroups and no connections of its own, so the leading axis
        // is the only source of a DC link.
        IExtensibleGroup gantry = Fake<IExtensibleGroup>.Of((m, _) => m switch
        {
            "get_Type" => GantryGroupType.GetInstance(),
            "GetParent" => parent,
            "GetGroups" => Array.Empty<IGroup>(),
            "GetLogicalConnections" => Array.Empty<ILogicalConnection>(),
            _ => null
        });
        // Only Move has an effect, and it cuts the axis from its DC link.
        IGraph graph = Fake<IGraph>.Of((m, _) =>
        {
            if (m == "Move")
            {
                moved = true;
            }

            return null;
        });
        var dispatched = new List<object>();
        // Every dispatched change is recorded from the call's first argument, whatever method was
        // called.
        IGraphChangeDispatcher dispatcher = Fake<IGraphChangeDispatcher>.Of((m, args) =>
        {
            dispatched.Add(args[0]);
            return null;
        });

        new GantryStructureManipulator(dispatcher, Fake<ISizerGlobalization>.Of()).RemoveGroupStructure(graph, gantry, primaryAxis);

        // OfType ignores any other kinds of change that were dispatched, but exactly one DC link
        // change must be among them.
        DcLinkComponentChange change = Assert.Single(dispatched.OfType<DcLinkComponentChange>());
        Assert.Equal("dclink-1", change.DcLinkId);
        Assert.Equal(["axis-1"], change.AddedAxes);
    }
}
