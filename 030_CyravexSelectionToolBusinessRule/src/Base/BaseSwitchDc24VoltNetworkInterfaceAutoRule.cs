/*
 * Classifies devices for the inherited network interface logic. A device never counts as having
 * normal racks. It counts as having switch racks when it has any unplugged rack, and otherwise as
 * having no racks, so exactly one of the last two holds.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BaseSwitchDc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule
{
    protected override bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device)
    {
        return false;
    }

    protected override bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device)
    {
        return !IsDeviceWithSwitchRacks(solutionGraph, device);
    }

    protected override bool IsDeviceWithSwitchRacks(ISolutionGraph solutionGraph, Device device)
    {
        return device.GetArticlesUnplugged<Rack>(solutionGraph).Any();
    }
}
