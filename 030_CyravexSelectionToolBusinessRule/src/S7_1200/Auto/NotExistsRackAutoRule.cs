/*
 * Makes sure each S7_1200 device has a rack with slots. OnDeviceSelected fills racks that have no
 * slots and, for a device with no rack at all, stores its device graph as a result. Then creates a
 * rack and its slots for each stored graph. Both paths copy the device subgraph into the global
 * solution graph only when slots were created, and Then records the passed fact.
 */
using System;
using System.Linq;

using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.Controller.S71200;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200.Auto
{
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        #region Constructors

        public NotExistsRackAutoRule() : base()
        {
            this.RuleType = "Auto";
        }
        #endregion // Constructors

        #region Methods
        #region Overrides of BaseDeviceRule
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

            // Das Device im Netzwerk ist die Steuerung!
            return this.IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();

            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (ISolutionGraph deviceGraph in this.GetWhenResultObjects<ISolutionGraph>())
            {
                Device device = this.GetDevice(deviceGraph);
                // The rack is created in the global graph; ReplaceDeviceSubGraph below brings the
                // device graph into line with it.
                Rack rack = S71200Helper.CreateRack(solutionGraph, device);
                // If no slots could be created for the new rack, the subgraph is not replaced.
                if (S71200Helper.CreateSlots(ProductService, solutionGraph, rack, device.DeviceTypeId).Any())
                {
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                }
            }

            this.FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
        }

        #endregion

        #region Overrides of BaseDeviceRule

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = this.GetDevice(deviceGraph);

            var racks = deviceGraph.GetRacks(device).ToList();
            bool hasSlots = false;

            foreach (Rack rack in racks)
            {
                // Only racks without any slot get new slots; racks that already have slots are
                // left as they are.
                if (!rack.GetSlots(deviceGraph).Any())
                {
                    if (S71200Helper.CreateSlots(this.ProductService, this.SolutionGraph, rack, device.DeviceTypeId).Any())
                    {
                        hasSlots = true;
                    }
                }
            }

            if (hasSlots)
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, this.SolutionGraph, FactLocator);
            }

            // Only a device without racks produces a WhenResult, so Then runs its rack creation
            // just for such devices.
            if (!(racks).Any())
            {
                this.WhenResults.Add(new RuleConstraint() { Object = deviceGraph, Rule = this });
            }
        }
        #endregion Overrides of BaseDeviceRule
        #endregion // Methods
    }
}
