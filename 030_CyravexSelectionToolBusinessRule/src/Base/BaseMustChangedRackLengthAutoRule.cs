/*
 * Sets the article numbers and the "RackLength" of a device's unplugged racks while auto rules
 * run. If "InsertInto19InchCabinet" parses as true, every unplugged rack is forced to
 * "6ES7590-1AE80-0AA0" and nothing else happens. Otherwise a calculation service for the device
 * type must exist, and each rack is handled according to its "RackLength". "Auto" picks the
 * shortest rack that fits the computed module width. An empty value is filled from the catalogue
 * width in millimetres. An explicit length selects the catalogue rack of that width, except that
 * with an active backplane bus of at least four slots a 160 or 245 mm rack is resized
 * automatically and set back to "Auto".
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    public abstract class BaseMustChangedRackLengthAutoRule : BaseDeviceAutoRule
    {
        private const int SlotCount0 = 0;
        private const int SlotCount4 = 4;
        private const int Length160Mm = 160;
        private const int Length245Mm = 245;
        /// <summary>
        /// This is 482 mm written in metres, because it is compared against the rack dictionary
        /// values in SetRackForActiveBackplaneBus.
        /// </summary>
        private const double Length482Mm = 0.482;

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var insert19Inch = device["InsertInto19InchCabinet"] as string;

            var shouldInsert19Inch = false;
            if (!String.IsNullOrEmpty(insert19Inch))
            {
                // TryParse accepts only "True" or "False", ignoring case and surrounding
                // whitespace. Any other text leaves shouldInsert19Inch false, so the length logic
                // below runs.
                Boolean.TryParse(insert19Inch, out shouldInsert19Inch);
            }

            if (shouldInsert19Inch)
            {
                var unpluggedRacks = device.GetArticlesUnplugged<Rack>(deviceGraph);

                foreach (var rack in unpluggedRacks)
                {
                    if (rack.Mlfb != "6ES7590-1AE80-0AA0")
                        rack.Mlfb = "6ES7590-1AE80-0AA0";
                }

                // In 19-inch mode, RackLength handling and the calculation service lookup are
                // skipped entirely.
                return;
            }

            var calcService = CalculationServiceLocator.GetCalculationService(device.DeviceTypeId, ProductService);
            // The service is needed only outside 19-inch mode, so a missing service throws only in
            // that case.
            if (calcService is null)
                throw new Rule.RuleException(this, "calculation service is null.");

            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
            foreach (var rack in racks)
            {
                if (rack["RackLength"] as string == "Auto")
                {
                    // The module width is recalculated for every "Auto" rack, so several Auto
                    // racks on one device each get the same width.
                    var widthInMeter = calcService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph);
                    var activeBackplaneBus = IsActiveBackplaneBus(device);
                    var possibleRacksWithWidth = RuleHelper.GetPossibleRacksForDeviceType(ProductService, device.DeviceTypeId, activeBackplaneBus, true);

                    if (activeBackplaneBus)
                    {
                        SetRackForActiveBackplaneBus(device, possibleRacksWithWidth, rack, widthInMeter);
                    }
                    else
                    {
                        // Without an active backplane bus, all candidate racks are considered, and
                        // the width is passed in metres.
                        RuleHelper.SetToShortestPossibleRack(rack, possibleRacksWithWidth, widthInMeter.AsUnit(Unit.Meter).AsDouble());
                    }
                }
                else if (String.IsNullOrEmpty(rack["RackLength"] as string))
                {
                    // Stores the catalogue "Width" as a millimetre string, so the next run takes
                    // the explicit-length branch.
                    rack.AddProperty("RackLength", ProductService.GetArticlePropertyValue(rack.Mlfb, "Width").AsUnit(Unit.MilliMeter).AsString());
                }
                else
                {
                    var articlesInRackWidth = ValueWithUnit.Create(rack["RackLength"] as string, Unit.MilliMeter);

                    var activeBackplaneBus = IsActiveBackplaneBus(device);
                    var slots = device.GetKeyValueAsInt("ActiveBackplaneBusSlots");
                    // Example: with the bus active, "ActiveBackplaneBusSlots" at 4 and a length of
                    // 245 mm, the rack is resized and reset to "Auto". With 3 slots, or with a
                    // length of 482 mm, the catalogue lookup below runs instead.
                    if (activeBackplaneBus && (slots >= SlotCount4)
                        && (articlesInRackWidth.AsInt().Equals(Length160Mm) || articlesInRackWidth.AsInt().Equals(Length245Mm)))
                    {
                        var widthInMeter = calcService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph);
                        var possibleRacksWithWidth = RuleHelper.GetPossibleRacksForDeviceType(ProductService, device.DeviceTypeId, true, true);
                        SetRackForActiveBackplaneBus(device, possibleRacksWithWidth, rack, widthInMeter);
                        rack["RackLength"] = "Auto";
                    }
                    else
                    {
                        // Takes the first catalogue rack of this device type whose Width equals
                        // the stored length. If nothing is found, the rack stays unchanged.
                        var rackMlfb = ProductService.GetArticlesByProperties(device.DeviceTypeId, "Rack", Cyravex.Business.EditionsFilterMode.Use, new Dictionary<string, ValueWithUnit>
                                                                                                                                                            {
                                                                                                                                                                { "Width", articlesInRackWidth },
                                                                                                                                                            })
                                                .FirstOrDefault();

                        if (!String.IsNullOrEmpty(rackMlfb) && rackMlfb != rack.Mlfb)
                        {
                            rack.Mlfb = rackMlfb;
                        }
                    }
                }
            }
        }

        private static bool IsActiveBackplaneBus(Device device)
        {
            return device.GetProperty("ActiveBackplaneBus").IsTruthy();
        }

        private void SetRackForActiveBackplaneBus(Device device, Dictionary<string, double> rackMlfbs, Rack rack, ValueWithUnit articlesInRackWidth)
        {
            var activeBackplaneSlots = device.GetKeyValueAsInt("ActiveBackplaneBusSlots");

            // More than four slots, for example 5, limits candidates to racks with a value of at
            // least 0.482. Exactly four keeps all candidates, so a 4-slot device resized from 160
            // mm may land on a shorter rack.
            var rackMlfbsFiltered = activeBackplaneSlots > SlotCount4
                                        ? rackMlfbs.Where(mlfb => mlfb.Value >= Length482Mm)
                                        : rackMlfbs;

            // The parameter named articlesInRackWidth receives the calculated module width from
            // the callers, converted here to metres.
            RuleHelper.SetToShortestPossibleRack(rack, rackMlfbsFiltered, articlesInRackWidth.AsUnit(Unit.Meter).AsDouble());
        }
    }
}
