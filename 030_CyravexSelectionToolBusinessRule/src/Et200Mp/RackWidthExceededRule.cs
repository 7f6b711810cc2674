/*
 * Flags an error for each rack of an "ET200_MP" device whose summed module width, from
 * CalculationHelper.CalculateRackWidth, exceeds the rack's allowed width. The limit comes from the
 * article property LengthUsable, falling back to Width when that is null. Each violation carries
 * the rack label, the limit and actual width in millimetres, and the rack itself.
 */
using System;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class RackWidthExceededRule : BaseDeviceRuleEt200Mp
    {
        public RackWidthExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var unpluggedModules = device.GetArticlesUnplugged<Rack>(deviceGraph);
            // One-based counter for the fallback label; e.g. the third rack, if unnamed, becomes
            // "Rack 3".
            var rackPosition = 1;
            foreach (var resultRack in unpluggedModules)
            {
                //Berechnung der in das Rack verbauten Module in Summe
                var rackWidth = CalculationHelper.CalculateRackWidth(resultRack, device, deviceGraph, ProductService);

                var allowedRackWidth = ProductService.GetArticlePropertyValue(resultRack.Mlfb, "LengthUsable");

                //In alten Einträgen ist DimensionArticle mit Usable-Wert nicht gesetzt
                if (allowedRackWidth.IsNull)
                    allowedRackWidth = ProductService.GetArticlePropertyValue(resultRack.Mlfb, "Width");

                // The actual width is converted to millimetres and rounded to three decimals
                // before the strict comparison. So e.g. 482.6004 mm becomes 482.600 and does not
                // exceed a limit of 482.6; equal widths pass.
                if (allowedRackWidth < rackWidth.AsUnit(Unit.MilliMeter).Round(3, MidpointRounding.AwayFromZero))
                {
                    string rackName = "Rack " + rackPosition;
                    if (!String.IsNullOrEmpty(resultRack.Name))
                        rackName = resultRack.Name;
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { rackName, allowedRackWidth.AsUnit(Unit.MilliMeter), rackWidth.AsUnit(Unit.MilliMeter), resultRack }
                    });
                }
                // Incremented for every rack, named or not, so fallback labels follow rack order.
                rackPosition++;
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }
    }
}
