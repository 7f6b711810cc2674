/*
 * Checks the arrangement adapter's repair of axis positions. Each axis is a faked logical
 * connection whose arrangement properties live in a plain dictionary, so the adapter's writes can
 * be read straight back from it. The faked DC link hands out those connections only for DC link
 * axis queries, returns empty arrays for every other child query, and logs the keys of its own
 * SetProperty calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.DCLink.PlugIn.Types;
using Shared.Common.Infrastructure.Commons;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.DCLink.Tests;

/// <summary>
/// 149's arrangement adapter mends an arrangement order that the arrangement can't lay out (148's arrangement order
/// rule calls it after each change of a DC link): a row left empty, or two axes on one position.
/// </summary>
public class ArrangementFixTests
{
    /// <summary>
    /// The returned dictionary is the one the fake reads and writes, so after the repair it holds
    /// the new position. A connected id ties the axis to another axis, whose position it may share.
    /// </summary>
    private static (ILogicalConnection Connection, Dictionary<string, string> Properties) Axis(string id, int column, int row, string connectedId = null)
    {
        var properties = new Dictionary<string, string>
        {
            ["DcLinkArrangementColumn"] = column.ToString(),
            ["DcLinkArrangementRow"] = row.ToString()
        };
        if (connectedId != null)
            properties["DcLinkArrangementConnectedDeviceId"] = connectedId;
        var target = Fake<IReadOnlyAccessor>.Of((name, _) => name == "get_Id" ? id : null);
        var connection = Fake<ILogicalConnection>.Of((name, args) =>
        {
            switch (name)
            {
                case "get_Target": return target;
                case "GetProperty": return properties.GetValueOrDefault((string)args[0]);
                case "SetProperty": properties[(string)args[0]] = (string)args[1]; return null;
                case "RemoveProperty": properties.Remove((string)args[0]); return null;
                default: return null;
            }
        });
        return (connection, properties);
    }

    /// <summary>
    /// The parent must be non-null, or the DC link would count as deleted and be left alone.
    /// </summary>
    private static IExtensibleGroup DcLink(List<string> writes, params ILogicalConnection[] axisConnections)
        => Fake<IExtensibleGroup>.Of((name, args) => name switch
        {
            "SetProperty" => Record(writes, (string)args[0]),
            "GetParent" => Project,
            "GetLogicalConnections" when args.Length == 1 && (Guid)args[0] == LogicalConnectionGuids.DcLinkAxisConnection => axisConnections,
            "GetLogicalConnections" => Array.Empty<ILogicalConnection>(),
            "GetDevices" => Array.Empty<IDevice>(),
            "GetContainers" => Array.Empty<IArticleContainer>(),
            "GetGroups" => Array.Empty<IGroup>(),
            _ => null
        });

    // The DC link sits in the project (a DC link without a parent counts as deleted).
    private static readonly IGroup Project = Fake<IGroup>.Of();

    private static object Record(List<string> writes, string key)
    {
        writes.Add(key);
        return null;
    }

    private static (string, string) Position(Dictionary<string, string> properties)
        => (properties["DcLinkArrangementColumn"], properties["DcLinkArrangementRow"]);

    [Fact]
    public void AnEmptyRowCloses_AndTheSecondAxisOnAPositionMovesRight_WhileAnAxisSharingItsConnectedAxisPositionStays()
    {
        // Row 1 is empty and row 2 holds second and third on one position. The rows close up to
        // row 1, third moves right to column 1 and pushes fourth on to column 2, while the twin
        // keeps axis-1's position and its link.
        var first = Axis("axis-1", 0, 0);
        var twin = Axis("axis-1b", 0, 0, connectedId: "axis-1");
        var second = Axis("axis-2", 0, 2);
        var third = Axis("axis-3", 0, 2);
        var fourth = Axis("axis-4", 1, 2);

        new DcLinkArrangementAdapter().FixArrangementIfItHasIssues(DcLink(new List<string>(), first.Connection, twin.Connection, second.Connection, third.Connection, fourth.Connection));

        Assert.Equal(("0", "0"), Position(first.Properties));
        Assert.Equal(("0", "0"), Position(twin.Properties));
        Assert.Equal("axis-1", twin.Properties["DcLinkArrangementConnectedDeviceId"]);
        Assert.Equal(new[] { ("0", "1"), ("1", "1"), ("2", "1") },
            new[] { second, third, fourth }.Select(a => Position(a.Properties)));
    }

    [Fact]
    public void AnArrangementWithoutIssuesIsLeftAsItIs()
    {
        var first = Axis("axis-1", 0, 0);
        var twin = Axis("axis-1b", 0, 0, connectedId: "axis-1");
        var second = Axis("axis-2", 3, 1);
        var writes = new List<string>();

        // Both rows hold axes, and the one shared position belongs to a connected pair, so nothing
        // counts as an issue; the empty columns before column 3 are kept as well.
        new DcLinkArrangementAdapter().FixArrangementIfItHasIssues(DcLink(writes, first.Connection, twin.Connection, second.Connection));

        // Only writes to the DC link itself are logged; the axis position is checked separately.
        Assert.Empty(writes);
        Assert.Equal(("3", "1"), Position(second.Properties));
    }
}
