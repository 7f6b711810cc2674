/*
 * Error rule for DalrilinRelais devices. For each unplugged rack, it compares the width the rack's
 * contents need with the catalog Width of the rack article. Each rack that is too narrow adds a
 * violation. The device and its graph are retracted only when at least one violation was found.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.SignalConverter
{
    public class RackWidthExceededRule : PureBaseDeviceRule
    {
        #region Constructors

        public RackWidthExceededRule()
        {
            RuleType = RuleTypes.Error;
        }

        #endregion

        #region Override Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var racks = deviceGraph.GetArticlesUnplugged<Rack>(device).ToList();
            var violationsFound = false;

            for (int i = 0; i < racks.Count; i++)
            {
                var rack = racks[i];

                var calculatedRackWidth = CalculationHelper.CalculateRackWidth(rack, device, deviceGraph, ProductService);

                var rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");

                // A rack without a catalog width passes, as does one at least as wide as required;
                // equal widths are allowed.
                if (rackWidth.IsNull || rackWidth >= calculatedRackWidth)
                {
                    continue;
                }

                violationsFound = true;
                var rackName = rack.Name;

                if (string.IsNullOrEmpty(rack.Name))
                {
                    // Unnamed racks get a zero-based label, so an unnamed third rack becomes "Rack
                    // 2".
                    rackName = $"Rack {i}";
                }

                // The involved objects carry the name, the catalog width, the required width and
                // the rack itself, in that order.
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = [rackName, rackWidth, calculatedRackWidth, rack]
                });               
            }

            if (!violationsFound)
            {
                return;
            }

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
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
