/*
 * Reports an error for each rack of an S7_300 device whose calculated assembly width exceeds the
 * width the product data allows. The required width comes from
 * CalculationHelper.CalculateRackWidth. The available width is the rack's LengthUsable property,
 * or its Width when LengthUsable is null. Racks with neither value are skipped, and every
 * offending rack adds its own violation.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Attributes;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    /// <summary>
    /// Business: RackWidthExceededRule
    /// </summary>
    [Description("Checks if rack width is exceeded")]
    public class RackWidthExceededRule : BaseDeviceRuleS7300
    {
        /// <summary>
        /// Defines the type of rule
        /// </summary>
        public RackWidthExceededRule()
        {
            RuleType = "Error";
        }

        /// <inheritdoc/>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // get all racks of the device
            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

            // A one-based counter over all racks, including skipped ones, used to name unnamed
            // racks; the second rack without a name is reported as "Rack 2".
            var rackNumber = 1;

            foreach (var rack in racks)
            {
                // calculate rack width
                var calcRackWidth = CalculationHelper.CalculateRackWidth(rack, device, deviceGraph, ProductService);

                // get rack width
                ValueWithUnit rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "LengthUsable");
                if (rackWidth.IsNull)
                {
                    rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");
                }

                if (!rackWidth.IsNull)
                {
                    // compare calculated rack width with rack assembly width
                    if (rackWidth < calcRackWidth)
                    {
                        var rackName = "Rack " + rackNumber;
                        if (!String.IsNullOrEmpty(rack.Name))
                        {
                            rackName = rack.Name;
                        }

                        // InvolvedObjects holds, in order, the name, the Width property, the
                        // available width used for the comparison (which may be LengthUsable) and
                        // the calculated width.
                        var maxWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Object = device,
                            Rule = this,
                            InvolvedObjects = new object[] { rackName, maxWidth, rackWidth, calcRackWidth }
                        });
                    }
                }

                rackNumber++;
            }
        }

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
                return false;

            // check if correct device was selected
            if (!IterateDevices(d => "S7_300" == d.DeviceTypeId))
            {
                return false;
            }

            return true;
        }
    }
}
