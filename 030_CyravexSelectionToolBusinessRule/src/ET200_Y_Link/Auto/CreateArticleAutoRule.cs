/*
 * Adds a base module to each "Y_LINK" device that has no module yet. OnDeviceSelected records the
 * device graph and device of each device that needs one. Then reads each device type's "BasicMlfb"
 * property, creates a module with that name, attaches it with its network interfaces and ports,
 * and replaces the device's subgraph.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_Y_Link.Auto;

/// <summary>
/// Diese Regel legt für ein ET200 Y-Link Gerät ohne Modul das Basismodul an.
/// Die Bestellnummer des Moduls wird aus der Eigenschaft "BasicMlfb" des Gerätetyps gelesen.
/// </summary>
public class CreateArticleAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// Records a pending module creation for this device. The work itself waits until Then.
    /// </summary>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        if (null == device)
        {
            return;
        }

        // If the device already has a module, nothing is recorded, so a device never gets a second
        // base module.
        if (device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).Any())
        {
            return;
        }

        // The graph and the device are packed together as a two-element object array, which Then
        // unpacks by position.
        WhenResults.Add(new RuleConstraint(new object[]{ deviceGraph, device } , this));
    }

    /// <inheritdoc />
    public override void Then()
    {
        // The new module is added to the global solution graph, while the device's own graph is
        // only used for the subgraph replacement.
        var results = GetWhenResultObjects<object[]>();
        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        foreach (var whenResult in results)
        {
            if (whenResult.Length != 2)
            {
                continue;
            }

            // Skips any result that is not exactly a device graph followed by a device.
            if (whenResult[0] is not ISolutionGraph deviceGraph || whenResult[1] is not Device device)
            {
                continue;
            }

            var basicMlfb = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "BasicMlfb");

            // Device types without a "BasicMlfb" property get no module.
            if (basicMlfb.IsNull)
                continue;

            var articlePropertyValue = basicMlfb;


            var articleName = articlePropertyValue.AsString();

            var module = SolutionFactory.CreateModule(articleName);
            // Copies the device's order flag so the module is ordered exactly when the device is.
            module.IsOrder = device.IsOrder;

            device.Add(module, solutionGraph);

            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(module, solutionGraph, ProductService);

            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
        }

        // Set after the loop even when every result was skipped.
        MarkAsDone<CreateArticleAutoRule>();
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "Y_LINK" == d.DeviceTypeId);
    }
}
