/*
 * Fixes up the rack of each selected LOGO8 device. OnDeviceSelected stores a (device, graph) pair
 * for each device that resolves. Then() checks every unplugged rack by its "RackLength" property,
 * then inserts RackExistsFact and the rule's passed fact. Both facts are inserted even when no
 * pair was stored.
 */
using System;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto
{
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
            // The device is stored with its graph so Then() need not resolve it again; devices
            // that resolve to null are left out here.
            WhenResults.Add(new RuleConstraint(Tuple.Create(device, deviceGraph), this));
        }

        public override void Then()
        {
            base.Then();

            foreach (var entry in GetWhenResultObjects<Tuple<Device, ISolutionGraph>>())
            {
                var device = entry.Item1;
                var deviceGraph = entry.Item2;
                if (device == null)
                {
                    throw new RuleException(this, "Device ist null");
                }

                var deviceType = new DeviceType(device.DeviceTypeId, new DeviceFamily("Controller"));
                // A missing calculation service aborts the rule with an exception. The service
                // itself is not used further in this method.
                var calculationService = CalculationServiceLocator.GetCalculationService(deviceType, ProductService);
                if (calculationService == null)
                {
                    throw new RuleException(this, "calculation service is null.");
                }
				var racks =device.GetArticlesUnplugged<Rack>(deviceGraph);
                foreach (var rack in racks)
                {
                    // "Auto" means the rack takes the shortest fitting length: the total width of
                    // the plugged modules is converted to metres and passed as a double to pick
                    // among the racks possible for this device type.
                    if (rack["RackLength"] as string == "Auto")
                    {
                        var rackWidth = CalculationHelper.CalculateDimensionModulesWidth(device, deviceGraph, ProductService).ValueWithUnit;
                        var possibleRacks = RuleHelper.GetPossibleRacksForDeviceType(ProductService, deviceType, false, true);
                        RuleHelper.SetToShortestPossibleRack(rack, possibleRacks, rackWidth.AsUnit(Unit.Meter).AsDouble());
                        continue;
                    }

                    // An empty or missing length is filled from the article's catalogue "Width",
                    // written as a millimetre string.
                    if (string.IsNullOrEmpty(rack["RackLength"] as string))
                    {
                        rack.AddProperty("RackLength", ProductService.GetArticlePropertyValue(rack.Mlfb, "Width").AsUnit(Unit.MilliMeter).AsString(null));
                        continue;
                    }

                    // Any other value is read as millimetres, and the first rack article of this
                    // device type with that exact Width is looked up.
                    var curretnRackWidth = ValueWithUnit.Create(rack["RackLength"] as string, Unit.MilliMeter);
                    var newMlfb = ProductService.GetArticlesByProperties(deviceType.Name, "Rack", EditionsFilterMode.Use, properties: new Dictionary<string, ValueWithUnit>() { { "Width", curretnRackWidth } }).FirstOrDefault();
                    // The MLFB is swapped only when a different matching article exists. No match,
                    // or the same article, leaves the rack unchanged.
                    if (!string.IsNullOrEmpty(newMlfb) && newMlfb != rack.Mlfb)
                    {
                        rack.Mlfb = newMlfb;
                        continue;
                    }
                }
            }

            FactLocator.Insert(new RackExistsFact(), this);
            FactLocator.Insert(new RulePassedFact<MustChangedRackLengthAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "LOGO8" == d.DeviceTypeId);
        }
    }
}
