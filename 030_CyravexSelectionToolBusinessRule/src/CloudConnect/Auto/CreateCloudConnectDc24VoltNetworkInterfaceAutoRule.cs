namespace Cyravex.SelectionTool.Business.Rules.CloudConnect.Auto;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Collections.Generic;

/// <summary>
/// Creates <see cref="Dc24VoltNetworkInterface"/> to connect CloudConnects.
/// </summary>
public class CreateCloudConnectDc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule
{
    /// <summary>
    /// Gets the articles to check in add plugable network interface.
    /// </summary>
    /// <param name="deviceGraph">The device <see cref="ISolutionGraph" />.</param>
    /// <param name="device">The device<see cref="Device" />.</param>
    /// <returns>type of the <see cref="IEnumerable{Article}" /> .</returns>
    protected override IEnumerable<Article> GetArticlesToCheck(ISolutionGraph deviceGraph, Device device)
    {
        // We need to check all articles in CloudConnect device, because normal BRARIDEX remote connect module is not in racks.
        return device.GetArticlesAll<Article>(deviceGraph);
    }

    /// <summary>
    /// Determines whether [is device with normal racks] [the specified solution graph].
    /// </summary>
    /// <param name="solutionGraph">The solution graph<see cref="ISolutionGraph" />.</param>
    /// <param name="device">The device<see cref="Device" />.</param>
    /// <returns><c>true</c> if [is device with normal racks] [the specified solution graph]; otherwise, <c>false</c>.</returns>
    protected override bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device)
    {
        // CloudConnect devices are treated only as devices without racks, so the other two checks
        // are always false.
        return false;
    }

    /// <summary>
    /// Determines whether [is device without racks] [the specified solution graph].
    /// </summary>
    /// <param name="solutionGraph">The solution graph<see cref="ISolutionGraph" />.</param>
    /// <param name="device">The device<see cref="Device" />.</param>
    /// <returns>
    ///   <c>true</c> if [is device without racks] [the specified solution graph]; otherwise, <c>false</c>.
    /// </returns>
    protected override bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device)
    {
        // Always true, so the base rule takes its rackless path for every CloudConnect device.
        return true;
    }

    /// <summary>
    /// Determines whether [is device with switch racks] [the specified solution graph].
    /// </summary>
    /// <param name="solutionGraph">The solution graph<see cref="ISolutionGraph" />.</param>
    /// <param name="device">The device<see cref="Device" />.</param>
    /// <returns><c>true</c> if [is device with switch racks] [the specified solution graph]; otherwise, <c>false</c>.</returns>
    protected override bool IsDeviceWithSwitchRacks(ISolutionGraph solutionGraph, Device device)
    {
        return false;
    }

    /// <summary>
    /// Determine if the rule should trigger
    /// </summary>
    /// <returns>
    /// <c>True</c> if the rule was triggered, otherwise <c>false</c>.
    /// </returns>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // The iteration result is ignored; the rule always reports as triggered once the base
        // condition passes.
        IterateDevices(x => x.DeviceTypeId == "CloudConnect7");

        // Marked done even when no CloudConnect7 device is present, so the completion rule is not
        // blocked.
        MarkAsDone<CreateCloudConnectDc24VoltNetworkInterfaceAutoRule>();

        return true;
    }
}
