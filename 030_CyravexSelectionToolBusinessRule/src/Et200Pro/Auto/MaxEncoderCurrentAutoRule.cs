/*
 * Caps the encoder current set on ET200 PRO modules at a limit taken from the product data. When
 * selects the ET200 PRO devices. For each device, OnDeviceSelected walks the plugged modules that
 * belong to the ET200ProModule group and have an EncoderCurrent property, and it lowers any value
 * above the limit.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Globalization;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto
{
    /// <summary>
    /// Rule to handle the encoder current based on modules used.
    /// </summary>
    public class MaxEncoderCurrentAutoRule : BaseDeviceAutoRule
    {
        /// <inheritdoc cref="IRule.RuleType" />
        public MaxEncoderCurrentAutoRule()
        {
            RuleType = "Auto";
        }

        /// <inheritdoc cref="BaseDeviceAutoRule.OnDeviceSelected(Device)" />
        protected override void OnDeviceSelected(Device device)
        {
            var modules = device.GetArticlesPluggedInRacks<Module>(SolutionGraph)
            .Where(
                    mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "ET200ProModule")
                        && ProductService.HasProperty(mod.Mlfb, "EncoderCurrent")).ToList();

            // With no such module the method returns before MarkAsDone is reached.
            if (!modules.Any())
            {
                return;
            }

            foreach (var mod in modules)
            {
                float moduleValue;
                if (!float.TryParse(
                        ProductService.GetArticlePropertyValue(mod.Mlfb, "EncoderCurrent")
                            .AsDisplayValue(null, false),
                        out moduleValue))
                {
                    // A module is left unchanged if its catalogue value does not parse as a float.
                    continue;
                }

                var currentValue = mod.GetProperty("EncoderCurrent");
                float currentCurrentValue;
                if (!float.TryParse(currentValue?.ToString(), out currentCurrentValue))
                {
                    // A module is also left unchanged if its current property is missing or does
                    // not parse as a float.
                    continue;
                }

                // The catalogue value is scaled by 1000. A catalogue value of 0.5 gives a limit of
                // 500, so a module set to 700 is rewritten to 500, while one set to 400 stays as
                // it is.
                var maxValue = moduleValue * 1000f;
                if (currentCurrentValue > maxValue)
                {
                    mod.SetProperty("EncoderCurrent", maxValue.ToString(CultureInfo.InvariantCulture), true);
                }
            }

            MarkAsDone<MaxEncoderCurrentAutoRule>();
        }

        /// <inheritdoc cref="IRule.When" />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
