/*
 * An auto rule whose When always returns true. It contains a helper that removes from the solution
 * graph the Device key of each grouping it is given. The network interfaces in those groups are
 * not removed by that helper itself.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared;
using Cyravex.Shared.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

[RulePriority(98)]
[AutoRule]
public class DeleteOrphanedIoLinkDevicesAutoRule : BaseDeviceAutoRule
{
    private void RemoveIoLinkDevices(List<IGrouping<Device, NetworkInterface>> ioLinkDeviceMap)
    {
        foreach (var dev in ioLinkDeviceMap)
            SolutionGraph.Remove(dev.Key);
    }

    public override bool When()
    {
        return true;
    }
}
