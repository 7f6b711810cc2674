/*
 * Reports an error for each rack of an ET200_S device whose calculated width is larger than its
 * permitted width. The limit is the rack's LengthUsable property, with Width used when
 * LengthUsable is null, and a rack with neither is skipped. Every over-wide rack gets its own
 * violation, and the device and graph are not retracted.
 */
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class RackWidthExceededRule : BaseDeviceRuleEt200S
    {
        public RackWidthExceededRule() => this.RuleType = "Error";

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // Racks are numbered from 1 in enumeration order, and the counter advances for every
            // rack, flagged or not. So an unnamed third rack is reported as "Rack 3".
            int index = 1;
            foreach (Rack rack in device.GetArticlesUnplugged<Rack>(deviceGraph))
            {
                var rackWidthInMm = CalculationHelper.CalculateRackWidth(rack, device, deviceGraph, ProductService);
                var maxWidthInMm = ProductService.GetArticlePropertyValue(rack.Mlfb, "LengthUsable");
                if (maxWidthInMm.IsNull)
                {
                    maxWidthInMm = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");
                }

                // The comparison is strict, so a rack whose width exactly equals the limit passes.
                if (!maxWidthInMm.IsNull && maxWidthInMm < rackWidthInMm)
                {
                    string rackName = "Rack " + index;
                    // A rack's own name, when set, replaces the positional name.
                    if (!string.IsNullOrEmpty(rack.Name))
                    {
                        rackName = rack.Name;
                    }

                    // The involved objects carry the rack name, the limit and the calculated
                    // width, in that order.
                    ConstraintViolations.Add
                    (new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { rackName, maxWidthInMm, rackWidthInMm }
                    });
                }
                ++index;
            }
        }

        public override bool When() =>
            base.When() &&
            IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
