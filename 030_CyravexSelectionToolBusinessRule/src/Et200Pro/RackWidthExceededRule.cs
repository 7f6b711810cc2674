/*
 * Reports an error for each rack of an ET200_PRO device whose article Width property is below the
 * module width limit computed for that device. Racks with no Width value are skipped. Each
 * violation lists the rack name, its width and the limit.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    public class RackWidthExceededRule : BaseDeviceRuleEt200Pro
    {
        public RackWidthExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var activeDevice = GetDevice(deviceGraph);
            var racksInDevice = activeDevice.GetArticlesUnplugged<Rack>(deviceGraph);
            // n numbers the racks from 1 in enumeration order and rises for every rack, so the
            // fallback name matches the rack's position, for example Rack 3 for the third.
            var n = 1;
            foreach (var rack in racksInDevice)
            {
                var cabinetWidth = CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", activeDevice, deviceGraph).AsDouble();
                var rackWidth = ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");
                var rackWidthValue = rackWidth.AsDouble();
                // Example: a rack width of 500 against a limit of 650 raises a violation, while a
                // width equal to the limit does not.
                if (!rackWidth.IsNull && rackWidthValue < cabinetWidth)
                {
                    var name = "Rack " + n;
                    if (!string.IsNullOrEmpty(rack.Name))
                        name = rack.Name;
                    
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = activeDevice, Rule = this,
                        InvolvedObjects = new object[]
                        {
                            name, rackWidthValue, cabinetWidth
                        }
                    });
                }
                n++;
            }
        }

        public override bool When()
        {
            if(!base.When()) return false;

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
