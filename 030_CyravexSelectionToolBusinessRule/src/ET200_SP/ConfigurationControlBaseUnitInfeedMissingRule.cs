/*
 * Warns on ET200SP devices that use configuration control and for which the helper finds a base
 * unit. OnDeviceSelected first asks ConfigurationControlHelper whether the device uses
 * configuration control, then asks it for the first base unit in the graph. The violation is
 * raised only when both answers are positive, with the base unit as the reported and involved
 * object and the device as parent. It retracts no facts.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    /// Sobald die Configuration Control verwendet wird, <br />
    /// muss zwingend eine Basiseinheit in der Einspeisevariante vorhanden sein.
    /// </summary>
    [SlotDependency]
    public class ConfigurationControlBaseUnitInfeedMissingRule : BaseDeviceRuleEt200Sp
    {
        public ConfigurationControlBaseUnitInfeedMissingRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            var configurationControlHelper = new ConfigurationControlHelper(ProductService);
            // Devices without configuration control end the check here, so the graph lookup below
            // is never made for them.
            if (!configurationControlHelper.UseConfigurationControl(device))
            {
                return;
            }

            Article baseModuleVariantInfeed = configurationControlHelper.GetFirstOrNullBaseUnit(deviceGraph, device);
            // A null result means no base unit was found, and no violation is raised.
            if (baseModuleVariantInfeed == null)
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Parent = device,
                Object = baseModuleVariantInfeed,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    baseModuleVariantInfeed
                }
            });
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
