/*
 * Chooses the rack order number for each rack of an ET200 PRO device from its RackLength and
 * RackHeight properties. OnDeviceSelected pairs each device it finds with its graph. Then walks
 * every rack of those devices and narrows the candidate racks by height group through FilterRacks.
 * For an "Auto" length, RuleHelper picks the shortest rack that fits the computed module width;
 * otherwise the rule picks a rack whose catalogue length matches the given one. After all devices
 * it inserts the passed fact that AllAutoRulesCompletedRule requires.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto
{
    /// <summary>
    /// Rule to adjust the rack length and height of a DeviceConfiguration
    /// </summary>
    public class MustChangedRackLengthAndHeightAutoRule : BaseDeviceAutoRule
    {
        #region const

        /// <summary>
        /// Max width of a rack
        /// </summary>
        public const int MaxRackLenght = 2000;
        #endregion
        /// <inheritdoc cref="IRule.RuleType" />
        public MustChangedRackLengthAndHeightAutoRule()
        {
            RuleType = "Auto";

        }

        /// <summary>
        /// Technical calculation
        /// </summary>
        protected ICalculationService CalculationService
        {
            // Resolved anew on every read and always built for the ET200_PRO family. Throws
            // RuleException if no product service is registered globally.
            get
            {
                var productService = FactLocator.ResolveGlobal<IProductService>();
                if (productService == null)
                {
                    throw new RuleException(this, "No IProductService");
                }

                var deviceType = new DeviceType("ET200_PRO", productService.GetDeviceFamily("ET200_PRO"));
                return CalculationServiceLocator.GetCalculationService(deviceType, productService);
            }
        }

        private Dictionary<string, double> FilterRacks(string rackHeight, Dictionary<string, double> rackDictionary, bool has400VModules)
        {
            var possibleRacksForDevice = new Dictionary<string, double>();
            // Each explicit height maps to one rack article group. Any other value, including
            // "Auto", picks the wide group when 400 V modules are present and the small group
            // otherwise.
            switch (rackHeight)
            {
                case "Small":
                    possibleRacksForDevice.AddRange(
                            rackDictionary.Where(
                                r => ProductService.IsMemberOfArticleGroup(r.Key, "RackSmall")), true);
                    break;
                case "Wide":
                    possibleRacksForDevice.AddRange(
                            rackDictionary.Where(
                                r => ProductService.IsMemberOfArticleGroup(r.Key, "RackWide")), true);
                    break;
                case "SmallCompact":
                    possibleRacksForDevice.AddRange(
                            rackDictionary.Where(
                                r => ProductService.IsMemberOfArticleGroup(r.Key, "RackSmallCompact")), true);
                    break;
                case "WideCompact":
                    possibleRacksForDevice.AddRange(
                        rackDictionary.Where(r => ProductService.IsMemberOfArticleGroup(r.Key, "RackWideCompact")),
                        true);
                    break;
                default:
                    possibleRacksForDevice.AddRange(
                        has400VModules
                            ? rackDictionary.Where(r => ProductService.IsMemberOfArticleGroup(r.Key, "RackWide"))
                            : rackDictionary.Where(r => ProductService.IsMemberOfArticleGroup(r.Key, "RackSmall")),
                        true);
                    break;
            }
            // The result can be empty when no candidate belongs to the chosen group.
            return possibleRacksForDevice;
        }

        /// <inheritdoc cref="BaseDeviceAutoRule.OnDeviceSelected(ISolutionGraph)" />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // A device that GetDevice cannot find adds no constraint.
            WhenResults.Add(new RuleConstraint(new Tuple<Device, ISolutionGraph>(device, deviceGraph), this));
        }

        /// <inheritdoc cref="IRule.Then" />
        public override void Then()
        {
            base.Then();

            foreach (var tuple in GetWhenResultObjects<Tuple<Device, ISolutionGraph>>())
            {
                var device = tuple.Item1;
                var deviceGraph = tuple.Item2;
                if (device == null)
                {
                    throw new RuleException(this, "Device ist null");
                }

                var deviceFamily = ProductService.GetDeviceFamily(device.DeviceTypeId);
                var deviceType = SolutionFactory.CreateDeviceType(device.DeviceTypeId, deviceFamily);
                var calculationService = CalculationServiceLocator.GetCalculationService(deviceType, ProductService);
                // Throws rather than skipping the device, so a missing calculation service aborts
                // the whole Then before the passed fact is inserted.
                if (calculationService == null)
                {
                    throw new RuleException(this, "calculation service is null.");
                }

                foreach (var rack in device.GetArticlesUnplugged<Rack>(deviceGraph))
                {
                    double value;

                    // Any module on this rack from the Module400V group steers the default height
                    // choice in FilterRacks towards wide racks.
                    var has400VModules = rack.GetPluggedModules(deviceGraph).Any(m =>
                        ProductService.IsMemberOfArticleGroup(m.Mlfb, "Module400V"));

                    var lengthInCentimeters = (rack["RackLength"] as string);
                    // The value stays 0 when the length is not numeric. It is only read in the
                    // explicit-length branch.
                    double.TryParse(lengthInCentimeters, out value);
                    var rackHeight = rack["RackHeight"] as string;
                    // A missing or empty property counts as "Auto", the same value
                    // NotExistsRackAutoRule writes on the racks it creates.
                    if (string.IsNullOrEmpty(lengthInCentimeters))
                    {
                        lengthInCentimeters = "Auto";
                    }

                    if (string.IsNullOrEmpty(rackHeight))
                    {
                        rackHeight = "Auto";
                    }

                    if (lengthInCentimeters == "Auto")
                    {
                        double ValueWithUnit;
                        var devWidth = CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph);
                        // Without a computed width, the rule falls back to MaxRackLenght (2000) as
                        // the required length.
                        if (null == devWidth)
                        {
                            ValueWithUnit = MaxRackLenght;
                        }
                        else
                        {
                            ValueWithUnit = devWidth.AsDouble();
                        }
                        var possibleRacks = RuleHelper.GetPossibleRacksForDeviceType(ProductService, deviceType, false, true);
                        var possibleRacksForDevice = FilterRacks(rackHeight, possibleRacks, has400VModules);

                        RuleHelper.SetToShortestPossibleRack(rack, possibleRacksForDevice, ValueWithUnit);
                    }
                    else
                    {
                        // Lengths are compared as invariant strings after dividing by 1000. A
                        // RackLength of 500 yields "0.5", which keeps only the candidates whose
                        // value prints as 0.5.
                        var possibleRacks = RuleHelper.GetPossibleRacksForDeviceType(ProductService, deviceType, false, false).Where(ra => ra.Value.ToString(CultureInfo.InvariantCulture) == (value / 1000).ToString(CultureInfo.InvariantCulture)).ToDictionary(
                            pair => pair.Key,
                            pair => pair.Value);

                        var possibleRacksForDevice = FilterRacks(rackHeight, possibleRacks, has400VModules);

                        // With no match, FirstOrDefault returns a default pair with a null key, so
                        // the rack keeps its order number. A matching rack is assigned only when
                        // its order number differs from the current one.
                        var possibleRack = possibleRacksForDevice.FirstOrDefault();

                        if (!string.IsNullOrEmpty(possibleRack.Key)
                            && possibleRack.Key != rack.Mlfb)
                        {
                            rack.Mlfb = possibleRack.Key;
                        }
                    }
                }
            }

            FactLocator.Insert(new RulePassedFact<MustChangedRackLengthAndHeightAutoRule>(), this);
        }

        /// <inheritdoc cref="IRule.When" />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
