/*
 * For DalrilinRelais devices, collects every graph that has a device. In Then, it reconciles the
 * RackLength property of each unplugged rack with the rack article. Racks whose article maps to
 * the ET200_AL device type are left alone. After all devices are handled, it inserts a
 * RackExistsFact and its own pass fact, even if no rack was touched.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Shared.Units;
using Cyravex.Business;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.SignalConverter.Auto
{
    /// <summary>
    /// Adjusts rack length for DalrilinRelais devices: "Auto" picks the shortest fitting rack, an
    /// empty length is filled from the catalog width, and an explicit length swaps in a rack
    /// article of that width.
    /// </summary>
    public class MustChangedRackLengthAutoRule : BaseDeviceAutoRule
    {
        #region Constructors

        public MustChangedRackLengthAutoRule()
        {
            RuleType = RuleTypes.Auto;
        }

        #endregion

        #region Override Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Graphs without a device are skipped.
            if (null == device)
            {
                return;
            }

            WhenResults.Add(new RuleConstraint(new Tuple<Device, ISolutionGraph>(device, deviceGraph), this));
        }

        public override void Then()
        {
            base.Then();

            foreach (var whenItem in GetWhenResultObjects<Tuple<Device, ISolutionGraph>>())
            {
                var device = whenItem.Item1;
                var productType = device.ProductType;
                var graph = whenItem.Item2;

                // Each device's product type selects its calculation service; a missing service
                // stops the rule with a RuleException.
                var calculationService = CalculationServiceLocator.GetCalculationService(productType, ProductService);

                if (calculationService == null)
                {
                    throw new RuleException(this, "calculation service is null.");
                }

                // All is true on an empty list, so racks with no listed device type are processed
                // too.
                foreach (var rack in device.GetArticlesUnplugged<Rack>(graph).Where(ra =>
                             ProductService
                                 .GetDeviceTypeIdsForArticle(ra.Mlfb, EditionsFilterMode.Use)
                                 .All(dt => dt != "ET200_AL")))
                {
                    // A null property value gives a null length, which falls into the empty branch
                    // below.
                    var rackLength = ((object)rack.GetProperty("RackLength"))?.ToString();

                    if ("Auto" == rackLength)
                    {
                        // The required width comes from the device's modules and is converted to
                        // meters before the shortest catalog rack that fits is chosen.
                        var calculatedRackWidth = calculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, graph);

                        var availableRack = RuleHelper.GetPossibleRacksForDeviceType(ProductService, productType, false, true);

                        RuleHelper.SetToShortestPossibleRack(rack, availableRack, calculatedRackWidth.AsUnit(Unit.Meter).AsDouble());
                    }
                    else if (string.IsNullOrEmpty(rackLength))
                    {
                        var rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");

                        // The catalog width is stored as a millimeter string, so the rack length
                        // then reflects the current article.
                        rackLength = rackWidth.AsUnit(Unit.MilliMeter).AsString(null);

                        rack.SetProperty("RackLength", rackLength);
                    }
                    else
                    {
                        var availableRacks = new Dictionary<string, ValueWithUnit>
                        {
                            {"Width", ValueWithUnit.Create(rackLength, Unit.MilliMeter)},
                        };

                        // Searches rack articles of the product type whose Width equals the given
                        // length in millimeters and takes the first one that differs from the
                        // current article; if none is found, the Mlfb stays as it is.
                        var foundRackMlfb = ProductService.GetArticlesByProperties(productType, "Rack", EditionsFilterMode.Use, availableRacks).FirstOrDefault(mlfb => mlfb != rack.Mlfb);

                        if (!string.IsNullOrEmpty(foundRackMlfb))
                        {
                            rack.Mlfb = foundRackMlfb;
                        }
                    }
                }
            }

            // Both facts are inserted once per run, after all devices have been handled.
            FactLocator.Insert(new RackExistsFact(), this);

            FactLocator.Insert(new RulePassedFact<MustChangedRackLengthAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => DeviceTypes.DalrilinRelais == d.DeviceTypeId);
        }

        #endregion
    }
}
