/*
 * Picks the rack article for each ET200_ISP device according to its RackLength property. When
 * waits for AdaptDoRelayModuleAutoRule and then iterates ISP devices. OnDeviceSelected handles
 * each selected device by resolving a calculation service for its type and passing it to
 * ChangeRackLength. The rack choice combines the needed module width, the candidate racks for the
 * device type, a housing constraint and the count of terminal-module accessories. The rule marks
 * itself done inside When and returns true whether or not any device matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto
{
    public class MustChangedRackLengthAutoRule : BaseDeviceAutoRule
    {
        public MustChangedRackLengthAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Handles three RackLength cases for each unplugged rack. "Auto" picks a rack from the
        /// accessory count or the needed width. An empty or missing value stores the current rack's
        /// width in millimetres. Any other value is read as millimetres and mapped back to a rack
        /// article of that width.
        /// </summary>
        internal void ChangeRackLength(
            ISolutionGraph solutionGraph,
            ICalculationService calculationService,
            Device device)
        {
            foreach (var rack in device.GetArticlesUnplugged<Rack>(solutionGraph))
                if ((rack["RackLength"] as string) == "Auto")
                {
                    // The needed width is computed only in the Auto case, from the calculation
                    // service's module-dimension width limit for this device.
                    var neededWidth = calculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width",
                        device, solutionGraph);

                    var rackMlfbs =
                        RuleHelper.GetPossibleRacksForDeviceType(ProductService, device.DeviceTypeId, false, false);
                    // The housing filter may narrow the candidates to one rack. The usable-length
                    // filter is lazy, so its product lookups only run when
                    // SetToShortestPossibleRack enumerates it.
                    rackMlfbs = FilterRacksForHousing(device, solutionGraph, rackMlfbs);
                    var filteredRackMlfbs = FilterRacksForUsableLength(rackMlfbs, neededWidth);

                    // Counts accessories in the device's racks that belong to the Terminalmodule
                    // group but not to the PseudoArticle group.
                    var accessoryCount = device
                        .GetArticlesAllPluggedInRacks<Accessory>(solutionGraph)
                        .Count(tm => ProductService.IsMemberOfArticleGroup(tm.Mlfb, "Terminalmodule")
                                     && !ProductService.IsMemberOfArticleGroup(tm.Mlfb, "PseudoArticle"));

                    // With six or more terminal modules, the count alone chooses the rack,
                    // ignoring width and housing: 14 or more, 13, 9 to 12, 8, 7 and 6 each map to
                    // a fixed article. For example, 10 terminal modules fall into the 9 to 12
                    // branch, while 5 modules go to the width-based path below.
                    if (accessoryCount >= 6)
                    {
                        if (accessoryCount >= 14)
                            rack.Mlfb = "6ES7390-1BC00-0AA0";
                        else if (accessoryCount == 13)
                            rack.Mlfb = "6ES7390-1AJ85-0AA0";
                        else if (accessoryCount >= 9)
                            rack.Mlfb = "6ES7390-1AJ30-0AA0";
                        else if (accessoryCount == 8)
                            rack.Mlfb = "6ES7390-1AF85-0AA0";
                        else if (accessoryCount == 7)
                            rack.Mlfb = "6ES7390-1AF30-0AA0";
                        else
                            rack.Mlfb = "6ES7390-1AE80-0AA0";
                    }
                    else
                    {
                        // Below six terminal modules, the shortest candidate that passed both
                        // filters is chosen, with the needed width passed in metres.
                        RuleHelper.SetToShortestPossibleRack(rack, filteredRackMlfbs,
                            neededWidth.AsUnit(Unit.Meter).AsDouble());
                    }
                }
                else if (string.IsNullOrEmpty((rack["RackLength"] as string)))
                {
                    // The rack's catalog Width is stored in millimetres. Because the value is then
                    // non-empty and not "Auto", later runs take the explicit-length branch.
                    rack.AddProperty("RackLength",
                        ProductService.GetArticlePropertyValue(rack.Mlfb, "Width")
                            .AsUnit(Unit.MilliMeter).AsString());
                }
                else
                {
                    // A stored length is parsed as millimetres, and the first rack article of the
                    // device type with exactly that Width is looked up.
                    var currentRackLength =
                        ValueWithUnit.Create(rack["RackLength"] as string, Unit.MilliMeter);

                    var newRack = ProductService.GetArticlesByProperties(device.DeviceTypeId, "Rack", default,
                            new Dictionary<string, ValueWithUnit>
                                { { "Width", currentRackLength }, })
                        .FirstOrDefault();
                    
                    // If no rack has that width, or the match is already the current article, the
                    // rack is left unchanged.
                    if (!string.IsNullOrEmpty(newRack))
                    {
                        if (newRack != rack.Mlfb)
                        {
                            rack.Mlfb = newRack;
                        }
                    }
                }
        }

        /// <summary>
        /// Returns the candidates unchanged when the device has no housing accessory or the housing
        /// maps to no specific rack. Otherwise it returns a single-entry dictionary with that rack
        /// and its value read from the candidates, so the needed rack must be among them.
        /// </summary>
        private Dictionary<string, double> FilterRacksForHousing(
            Device device,
            ISolutionGraph deviceGraph,
            Dictionary<string, double> rackMlfbs)
        {
            var housing = device
                .GetArticlesAll<Accessory>(deviceGraph)
                .FirstOrDefault(IsHousing);

            if (null == housing)
            {
                return rackMlfbs;
            }

            var neededRack = GetNeededRackBasedOnHousing(housing);

            if (string.IsNullOrEmpty(neededRack))
            {
                return rackMlfbs;
            }

            return new Dictionary<string, double> { { neededRack, rackMlfbs[neededRack] } };
        }

        /// <summary>
        /// Keeps a rack when it has no LengthUsable property, or when the needed width is at most
        /// its usable length. A width equal to the usable length still passes.
        /// </summary>
        private IEnumerable<KeyValuePair<string, double>> FilterRacksForUsableLength(
            Dictionary<string, double> rackMlfbs,
            ValueWithUnit articlesInRackWidth)
        {
            foreach (var rackMlfb in rackMlfbs)
            {
                var usableLength = ProductService.GetArticlePropertyValue(rackMlfb.Key, "LengthUsable");

                if (!usableLength.IsNull)
                {
                    if (articlesInRackWidth <= usableLength)
                    {
                        yield return rackMlfb;
                    }
                }
                else
                {
                    yield return rackMlfb;
                }
            }
        }

        /// <summary>
        /// Chooses a rack from the eleventh character of the upper-cased housing article number, so
        /// that number must have at least eleven characters. WithHeating counts as false when it is
        /// missing or not a parsable bool. D/F and E/G depend on heating, while K/M and U/V do not.
        /// Any other character yields an empty string, which FilterRacksForHousing treats as no
        /// constraint.
        /// </summary>
        private string GetNeededRackBasedOnHousing(Accessory housing)
        {
            var mlfb = housing.Mlfb.ToUpper();
            var neededRackId = "";
            var withHeating = bool.TryParse(housing.GetProperty("WithHeating")?.ToString(), out var bRes) ? bRes : false;
            switch (mlfb[10])
            {
                case 'D':
                case 'F':
                    if (withHeating)
                    {
                        neededRackId = "6ES7390-1AF30-0AA0";
                    }
                    else
                    {
                        neededRackId = "6ES7390-1AF85-0AA0";
                    }

                    break;
                case 'E':
                case 'G':
                    if (withHeating)
                    {
                        neededRackId = "6ES7390-1AJ30-0AA0";
                    }
                    else
                    {
                        neededRackId = "6ES7390-1AJ85-0AA0";
                    }

                    break;
                case 'K':
                case 'M':
                    neededRackId = "6ES7390-1AJ30-0AA0";
                    break;
                case 'U':
                case 'V':
                    neededRackId = "6ES7390-1AJ85-0AA0";
                    break;
            }

            return neededRackId;
        }

        private bool IsHousing(Accessory acc)
        {
            return ProductService.IsMemberOfArticleGroup(acc.Mlfb, "Housing");
        }

        /// <summary>
        /// The calculation service is looked up by device type for every selected device.
        /// </summary>
        protected override void OnDeviceSelected(Device device)
        {
            var calculationService =
                CalculationServiceLocator.GetCalculationService(device.DeviceTypeId, ProductService);

            ChangeRackLength(SolutionGraph, calculationService, device);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IsDone<AdaptDoRelayModuleAutoRule>())
            {
                return false;
            }

            // The result of IterateDevices is not used. The rule reports true once its
            // prerequisites hold.
            IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);

            MarkAsDone<MustChangedRackLengthAutoRule>();

            return true;
        }
    }
}
