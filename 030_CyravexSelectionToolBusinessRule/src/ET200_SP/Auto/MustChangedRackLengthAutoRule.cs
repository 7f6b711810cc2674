/*
 * Auto rule that settles the rack article for each selected ET200_SP device. OnDeviceSelected
 * queues a device/graph tuple. Then handles each tuple in one of two ways. A device flagged for a
 * 19-inch cabinet has all its racks forced to one fixed article. Otherwise every rack not listed
 * for the ET200_AL device type is resolved from its RackLength: "Auto" picks the shortest fitting
 * rack, an empty value is filled from the article's width, and any other value is looked up as an
 * exact width. It ends by inserting RackExistsFact and a RulePassedFact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    [SlotDependency]

    public class MustChangedRackLengthAutoRule : BaseDeviceAutoRule
    {
        public MustChangedRackLengthAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Devices that cannot be resolved from the graph are not queued; the graph travels with
        /// the device because the rack lookups in Then need it.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (device == null)
            {
                return;
            }
            WhenResults.Add(new RuleConstraint(new Tuple<Device, ISolutionGraph>(device, deviceGraph), this));
        }

        public override void Then()
        {
            base.Then();
            foreach (var whenResultTuple in GetWhenResultObjects<Tuple<Device, ISolutionGraph>>())
            {
                var device = whenResultTuple.Item1;

                var deviceGraph = whenResultTuple.Item2;

                // The property is parsed with bool.TryParse, which ignores case: "True" or "true"
                // enable the cabinet path, while a missing, empty or unparsable value such as
                // "yes" leaves it false.
                var insertInCupboardProperty = device["InsertInto19InchCabinet"] as string;
                bool insertInTheCupboard = false;
                if (!string.IsNullOrEmpty(insertInCupboardProperty))
                {
                    bool.TryParse(  insertInCupboardProperty, out insertInTheCupboard);
                }

                // In the cabinet path every unplugged rack gets the fixed article, written only
                // where it differs, and the length logic below is skipped for this device.
                if (insertInTheCupboard)
                {
                    var cupboardRacks = device
                        // Nur Racks
                        .GetArticlesUnplugged<Rack>(deviceGraph);
                    foreach (var cupboardRack in cupboardRacks)
                    {
                        if (cupboardRack.Mlfb != "6ES7590-1AE80-0AA0")
                        {
                            cupboardRack.Mlfb = "6ES7590-1AE80-0AA0";
                        }
                    }
                    continue;
                }

                // The calculation service is resolved for an ET200_SP device type in the
                // "IoSystems" family; without it no rack width can be computed, so the rule fails
                // with a RuleException.
                var deviceFamily = SolutionFactory.CreateDeviceFamily("IoSystems");
                var deviceType = SolutionFactory.CreateDeviceType("ET200_SP", deviceFamily);
                var calculationService = CalculationServiceLocator.GetCalculationService(deviceType, ProductService);
                if (calculationService == null)
                {
                    throw new RuleException(this, "calculation service is null.");
                }
                // Racks whose article is listed for the ET200_AL device type are left untouched.
                var notCupboardRacks = device
                        // Nur Racks
                        .GetArticlesUnplugged<Rack>(deviceGraph)
                    .Where(
                        ra => !ProductService.GetDeviceTypeIdsForArticle(ra.Mlfb).Any(dt => dt == "ET200_AL")
                    );

                var isRedundancy = device.GetProperty("Redundancy").IsTruthy();

                foreach (var rack in notCupboardRacks)
                {
                    // For "Auto", the device-wide module width is computed in meters, and the rack
                    // gets the shortest candidate of that size. With redundancy the candidates
                    // come from the "Redundant" group and the order quantity is 1; without it, all
                    // other racks for the device type are candidates and the quantity is 0.
                    if (rack["RackLength"] as string == "Auto")
                    {
                        var value = calculationService.CalculateValueWithUnit(
                            "Limits.DeviceDimensionModules.Width",
                            device,
                            deviceGraph);
                        if (isRedundancy)
                        {
                            var possibleRedundantRacks = RuleHelper
                                .GetPossibleRacksForDeviceType(ProductService, deviceType)
                                .Where(r => ProductService.IsMemberOfArticleGroup(r.Key, "Redundant"));
                            RuleHelper.SetToShortestPossibleRack(rack, possibleRedundantRacks,
                                value.AsUnit(Unit.Meter).AsDouble());
                            rack.ProposedOrderQuantity = 1;
                        }
                        else
                        {
                            var possibleRacks = RuleHelper
                                .GetPossibleRacksForDeviceType(ProductService, deviceType)
                                .Where(r => !ProductService.IsMemberOfArticleGroup(r.Key, "Redundant"));
                            RuleHelper.SetToShortestPossibleRack(rack, possibleRacks,
                                value.AsUnit(Unit.Meter).AsDouble());
                            rack.ProposedOrderQuantity = 0;
                        }
                    }
                    else if (string.IsNullOrEmpty(rack["RackLength"] as string))
                    {
                        // An empty RackLength is filled from the current article's "Width",
                        // converted to millimetres, so later passes take the explicit-width
                        // branch.
                        rack.AddProperty(
                            "RackLength",
                            ProductService.GetArticlePropertyValue(
                                rack.Mlfb,
                                "Width").AsUnit(Unit.MilliMeter)
                            .AsString(null, false));
                    }
                    else
                    {
                        // Any other value is read as a width in millimetres and matched exactly
                        // against the "Rack" group, or the "Redundant" group when redundancy is
                        // set. The first match replaces the article, and an empty result keeps the
                        // current one.
                        var desiredWidth = ValueWithUnit.Create(
                            rack["RackLength"] as string,
                            Unit.MilliMeter);
                        if (!isRedundancy)
                        {
                            var newMlfb = ProductService.GetArticlesByProperties(
                                deviceType.Name,
                                "Rack",
                                EditionsFilterMode.None,
                                new Dictionary<string, ValueWithUnit>
                                {
                                    {"Width", desiredWidth}
                                }).FirstOrDefault();
                            if (!string.IsNullOrEmpty(newMlfb) && newMlfb != rack.Mlfb)
                            {
                                rack.Mlfb = newMlfb;
                            }
                        }
                        else
                        {
                            var newMlfb = ProductService.GetArticlesByProperties(
                                deviceType.Name,
                                "Redundant",
                                EditionsFilterMode.None,
                                new Dictionary<string, ValueWithUnit>
                                {
                                    {"Width", desiredWidth}
                                }).FirstOrDefault();
                            if (!string.IsNullOrEmpty(newMlfb) && newMlfb != rack.Mlfb)
                            {
                                rack.Mlfb = newMlfb;
                            }
                        }
                    }
                }
            }

            // Both facts are inserted even when no rack changed or none was queued.
            FactLocator.Insert(new RackExistsFact(), this);
            FactLocator.Insert(new RulePassedFact<MustChangedRackLengthAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
