/*
 * After library items are inserted, lines up their devices in a row on the configurator view named
 * by Module. The first device is centred horizontally on InsertPosition's X. Every device is
 * centred vertically on its Y and marked placed and visible. Each following device starts at the
 * previous one's width plus 5 further along.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class LibraryCreateInNetworkConfiguratorCommand : LibraryCreateInSolutionCommand
{
    /// <summary>
    /// Centre point (x, y) of the row being inserted.
    /// </summary>
    public (double, double) InsertPosition { get; set; }

    public string Module { get; set; }

    protected override void OnInserted(IEnumerable<object> insertedObjects, object target)
    {
        // Example: widths 40 and 60 at x = 100 give X = 80 for the first device and X = 125 for
        // the second.
        var x = InsertPosition.Item1;
        var isFirst = true;

        foreach (ISolutionGraph subGraph in insertedObjects)
        {
            var devices = subGraph.GetIdentifiables<Device>();

            foreach (var device in devices)
            {
                var placement = NetworkPlacement(device);
                if (null == placement)
                {
                    // The first device without a placement for this Module stops placing for all
                    // devices that remain.
                    return;
                }

                if (isFirst)
                {
                    x -= placement.Width.GetValueOrDefault() * 0.5;
                    isFirst = false;
                }

                placement.X = x;
                placement.Y = InsertPosition.Item2 - placement.Height * 0.5;
                placement.Placement = true;
                placement.Visibility = true;
                x += placement.Width.GetValueOrDefault() + 5;
            }
        }
    }

    private NetworkPlacement NetworkPlacement(Device device)
    {
        switch (Module)
        {
            case "Dc24VoltConfigurator":
                return device.Dc24VoltProperties;

            case "LogicalNetworkConfigurator":
                return device.LogicalNetworkProperties;

            case "PhysicalNetworkConfigurator":
                return device.PhysicalNetworkProperties;

            default:
                return null;
        }
    }
}
