/*
 * Aligns the rack articles of ET200_S devices with the "InsertInto19InchCabinet" device property
 * and each rack's "RackLength" property. OnDeviceSelected records a tuple of device and device
 * graph for each non-null device. Then reads the tuples back. Racks in a 19-inch cabinet are
 * forced to one fixed rack article. Otherwise each rack's length setting picks its article: "Auto"
 * sizes the rack to its contents, an empty value records the current article's width, and an
 * explicit value selects the rack article with that width.
 */
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto;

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

        // The tuple order, device first and graph second, is what Then reads back as Item1 and
        // Item2.
        WhenResults.Add(new RuleConstraint(new Tuple<Device, ISolutionGraph>(device, deviceGraph), this));
    }

    public override void Then()
    {
        base.Then();
        foreach (var result in GetWhenResultObjects<Tuple<Device, ISolutionGraph>>())
        {
            var device = result.Item1;
            var solutionGraph = result.Item2;

            // OnDeviceSelected never stores a null device, so this throw only guards tuples added
            // elsewhere.
            if (device == null)
            {
                throw new RuleException(this, "Device ist null");
            }

            var insertInto19InchCabinet = device["InsertInto19InchCabinet"] as string;
            var isIn19InchCabinet = false;
            // A missing or unparsable value leaves the flag false, so such devices take the
            // rack-length path.
            if (!string.IsNullOrEmpty(insertInto19InchCabinet))
            {
                bool.TryParse(insertInto19InchCabinet, out isIn19InchCabinet);
            }

            if (isIn19InchCabinet)
            {
                var racks = device.GetArticlesUnplugged<Rack>(solutionGraph);
                foreach (var rack in racks)
                {
                    // Any rack with a different article is switched to the fixed 19-inch rack
                    // article, whatever its length setting.
                    if (rack.Mlfb is not "6ES5710-8MA11")
                    {
                        rack.Mlfb = "6ES5710-8MA11";
                    }
                }
            }
            else
            {
                // The device type is built once per device and serves both the possible-rack
                // lookup and the width query.
                var deviceFamily = ProductService.GetDeviceFamily(device.DeviceTypeId);
                var deviceType = SolutionFactory.CreateDeviceType(device.DeviceTypeId, deviceFamily);
                var racks = device.GetArticlesUnplugged<Rack>(solutionGraph);
                foreach (var rack in racks)
                {
                    var rackLengthValue = rack["RackLength"] as string;
                        
                    if (rackLengthValue == "Auto")
                    {
                        // The width the rack's contents need is converted to meters before
                        // RuleHelper picks the shortest possible rack that fits.
                        var width = CalculationHelper.CalculateRackWidth(rack, device, solutionGraph, ProductService);
                        // The two boolean arguments are passed to
                        // RuleHelper.GetPossibleRacksForDeviceType as they stand.
                        var rackWidths = RuleHelper.GetPossibleRacksForDeviceType(ProductService, deviceType, false, true);
                        RuleHelper.SetToShortestPossibleRack(rack, rackWidths, width.AsUnit(Unit.Meter).AsDouble());
                    }
                    else if (string.IsNullOrEmpty(rackLengthValue))
                    {
                        // With no setting yet, the current article's catalog width is stored in
                        // millimeters, so later runs treat it as an explicit length.
                        rack.AddProperty("RackLength", ProductService.GetArticlePropertyValue(rack.Mlfb, "Width").AsUnit(Unit.MilliMeter).AsString());
                    }
                    else
                    {
                        // An explicit value is read as millimeters. For example, "480" becomes 480
                        // mm, and the first rack article of the device type whose "Width" equals
                        // that value is looked up.
                        var valueWithUnit = ValueWithUnit.Create(rackLengthValue, Unit.MilliMeter);
                        var mlfb = ProductService.GetArticlesByProperties(deviceType.Name, "Rack", EditionsFilterMode.Use, new Dictionary<string, ValueWithUnit> { { "Width", valueWithUnit } }).FirstOrDefault();
                        // If no article matches that width, the rack keeps its current article.
                        if (!string.IsNullOrEmpty(mlfb) && mlfb != rack.Mlfb)
                        {
                            rack.Mlfb = mlfb;
                        }
                    }
                }
            }
        }

        // Unlike the other auto rules here, this rule does not replace the device subgraph after
        // changing rack articles.
        FactLocator.Insert(new RulePassedFact<MustChangedRackLengthAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
