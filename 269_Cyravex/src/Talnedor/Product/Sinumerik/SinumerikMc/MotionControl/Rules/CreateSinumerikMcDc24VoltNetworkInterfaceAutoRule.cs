/*
 * Adapts the base DC 24 V network interface auto rule to SinumerikMc devices. It selects devices
 * with that type id and offers every article the device holds in the solution graph for checking.
 * It answers false to all three rack-kind questions.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

// ReSharper disable CheckNamespace

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Rules;

internal class CreateSinumerikMcDc24VoltNetworkInterfaceAutoRule
    : BaseCreateDc24VoltNetworkInterfaceAutoRule
{
    protected override IEnumerable<Article> GetArticlesToCheck(
        ISolutionGraph deviceGraph,
        Device device)
    {
        return device.GetArticlesAll<Article>(deviceGraph);
    }

    /// <summary>
    /// The three rack predicates ignore both arguments and return false for every MC device.
    /// </summary>
    protected override bool IsDeviceWithNormalRacks(
        ISolutionGraph solutionGraph,
        Device device)
    {
        return false;
    }

    protected override bool IsDeviceWithoutRacks(
        ISolutionGraph solutionGraph,
        Device device)
    {
        return false;
    }

    protected override bool IsDeviceWithSwitchRacks(
        ISolutionGraph solutionGraph,
        Device device)
    {
        return false;
    }

    public override bool When()
    {
        // As with the other rules, no device is iterated and nothing is marked done unless the
        // base precondition holds.
        if (!base.When()) return false;

        IterateDevices(d => d.DeviceTypeId == "SinumerikMc");

        MarkAsDone<CreateSinumerikMcDc24VoltNetworkInterfaceAutoRule>();
        return true;
    }
}
