/*
 * Brings the racks of each S7_1200 device in line with their "RackLength" property.
 * OnDeviceSelected stores each found device with its graph as a tuple. Then walks those tuples and
 * handles each unplugged rack in one of three ways. For "Auto" it picks the shortest rack that
 * fits the modules. For no value it fills the length from the rack's own width. For any other
 * value it swaps the order number for one whose width matches. Afterwards RackExistsFact and the
 * passed fact are inserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200.Auto
{
    /// <summary>
    /// Passt die Racks des Devices an die eingestellte RackLength an
    /// </summary>
    public class MustChangedRackLengthAutoRule : BaseDeviceAutoRule
    {
        #region Constructors

        public MustChangedRackLengthAutoRule() : base()
        {
            this.RuleType = "Auto";
        }

        #endregion // Constructors
        #region Overrides of BaseDeviceRule
        /// <summary>
        /// Das Device wurde gefunden, hier werden Device und Graph als Ergebnis gemerkt
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // A device that cannot be found produces no result, so Then never sees it.
            Device device = this.GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            this.WhenResults.Add(new RuleConstraint(
                              new Tuple<Device, ISolutionGraph>(device, deviceGraph),
                                 (IRule)this));
        }

        public override void Then()
        {
            base.Then();

            foreach (Tuple<Device, ISolutionGraph> derivedObjects in this.GetWhenResultObjects<Tuple<Device, ISolutionGraph>>())
            {
                Device device = derivedObjects.Item1;
                ISolutionGraph deviceGraph = derivedObjects.Item2;

                if (device == null)
                {
                    // A null device in a stored tuple aborts the whole rule.
                    throw new RuleException(this, "Device ist null");
                }

                // The device type is built fresh for S7_1200 rather than read from the device; it
                // selects the calculation service and filters the candidate racks.
                var DeviceFamily = SolutionFactory.CreateDeviceFamily("Controller");
                var DeviceType = SolutionFactory.CreateDeviceType("S7_1200", DeviceFamily);
                

                ICalculationService calculationService = CalculationServiceLocator.GetCalculationService(DeviceType, ProductService);

                if (null == calculationService)
                {
                    throw new RuleException(this, "calculation service is null.");
                }

                // Hier die Racks holen und einstecken
                var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
                foreach (Rack rack in racks)
                {
                    string rackLength = rack["RackLength"] as string;
                    if (rackLength == "Auto")
                    {
                        // Total width of the modules on this rack; it is converted to meters
                        // before the shortest fitting rack is chosen from the possible racks.
                        var sumWidthRackModules = Business.Calculation.CalculationHelper.CalculateRackWidth(rack, device, deviceGraph, this.ProductService);

                        Dictionary<string, double> possibleRacksInfos = RuleHelper.GetPossibleRacksForDeviceType(ProductService, DeviceType, false, true);
                        RuleHelper.SetToShortestPossibleRack(rack, possibleRacksInfos, sumWidthRackModules.AsUnit(Shared.Units.Unit.Meter).AsDouble());
                        continue;
                    }
                    
                    // An empty or missing length is set from the article's "Width" property in
                    // millimetres, and the rack's order number is left unchanged.
                    if (string.IsNullOrEmpty(rackLength))
                    {
                        rack.AddProperty("RackLength", ProductService.GetArticlePropertyValue(rack.Mlfb, "Width").AsUnit(Shared.Units.Unit.MilliMeter).AsString(null, false));
                        continue;
                    }

                    // Passendes Rack neu Holen? Wenn RackLength und Width nicht übereinstimmen dann nach anderer Mlfb suchen
                    var rackWidthValueExpectedByUser = Shared.Units.ValueWithUnit.Create(rack["RackLength"] as string, Shared.Units.Unit.MilliMeter);
                    // The requested length is read as millimetres, and the first rack article of
                    // this device type with that exact Width is chosen, with the editions filter
                    // applied.
                    var mlfb = ProductService.GetArticlesByProperties(DeviceType.Name, "Rack", editionsFilterMode: EditionsFilterMode.Use, new Dictionary<string, Shared.Units.ValueWithUnit>()
                    {
                        { "Width", rackWidthValueExpectedByUser }
                    }).FirstOrDefault();

                    // The order number is changed only when a match exists and differs from the
                    // current one; otherwise the rack keeps its article.
                    if (!string.IsNullOrEmpty(mlfb) && mlfb != rack.Mlfb)
                    {
                        rack.Mlfb = mlfb;
                    }
                }
            }

            // RackExistsFact is inserted even when no tuple was processed.
            this.FactLocator.Insert(new RackExistsFact(), this);
            this.FactLocator.Insert(new RulePassedFact<MustChangedRackLengthAutoRule>(), this);
        }

        /// <summary>
        /// Gets a value indicating whether the rules condition is satisfied
        /// and therefore the consequence can be executed.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }
        #endregion
    }
}
