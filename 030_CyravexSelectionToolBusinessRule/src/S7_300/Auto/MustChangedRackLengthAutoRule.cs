/*
 * Brings each rack's article number in line with its RackLength property on S7-300 devices.
 * OnDeviceSelected only collects each device with its graph as a when-result. The work happens in
 * Then(), which walks every unplugged rack of each collected device. "Auto" selects the shortest
 * rack that fits the calculated used width. An empty value is filled from the rack article's Width
 * in millimeters. Any other value is read as millimeters and used to look up a matching rack
 * article.
 */
using System;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_300.Auto;

public class MustChangedRackLengthAutoRule : BaseDeviceAutoRule
{
    public MustChangedRackLengthAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }

        // Then() unpacks this tuple through GetWhenResultObjects, so the order device, graph must
        // match there.
        WhenResults.Add(new RuleConstraint(
            new Tuple<Device, ISolutionGraph>(device, deviceGraph),
            this));
    }
    public override void Then()
    {
        base.Then();

        foreach (var (device, solutionGraph) in GetWhenResultObjects<Tuple<Device, ISolutionGraph>>())
        {
            if (device == null)
            {
                throw new RuleException(this, "Device ist null");
            }
            var deviceFamily = ProductService.GetDeviceFamily(device.DeviceTypeId);
            // The device type is built from the id and its family so that both the possible rack
            // widths and the article lookup below are filtered by it.
            var deviceType = SolutionFactory.CreateDeviceType(device.DeviceTypeId, deviceFamily);
            var racks = device.GetArticlesUnplugged<Rack>(solutionGraph);
            foreach (var rack in racks)
            {
                if (rack["RackLength"] as string == "Auto")
                {
                    var usedLengthOfRack = CalculationHelper.CalculateRackWidth(rack, device, solutionGraph, ProductService);
                    var possibleWidths = RuleHelper.GetPossibleRacksForDeviceType(ProductService, deviceType);
                    // The used width is converted to meters before it is compared with the
                    // possible rack widths.
                    RuleHelper.SetToShortestPossibleRack(rack, possibleWidths, usedLengthOfRack.AsUnit(Unit.Meter).AsDouble());
                }
                else if (string.IsNullOrEmpty(rack["RackLength"] as string))
                {
                    rack.SetProperty("RackLength", ProductService.GetArticlePropertyValue(rack.Mlfb, "Width").AsUnit(Unit.MilliMeter).AsString());
                }
                else
                {
                    var rackLength = ValueWithUnit.Create((rack["RackLength"] as string)!, Unit.MilliMeter);

                    var rackMlfb = ProductService.GetArticlesByProperties(deviceType.Name, "Rack", EditionsFilterMode.Use, new Dictionary<string, ValueWithUnit>()
                    {
                        { "Width", rackLength }
                    }).FirstOrDefault();

                    // No match, or a match equal to the current article, leaves the rack
                    // unchanged. For example, RackLength "530" changes the Mlfb only if a rack
                    // article for this device type has a Width of 530 mm.
                    if (!string.IsNullOrEmpty(rackMlfb) && rackMlfb != rack.Mlfb)
                    {
                        rack.Mlfb = rackMlfb;
                    }
                }
            }
        }
        // Inserted after the loop however many devices were collected, so
        // AllAutoRulesCompletedRule can find it.
        FactLocator.Insert(new RulePassedFact<MustChangedRackLengthAutoRule>(), this);
    }
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => "S7_300" == d.DeviceTypeId);
    }
}
