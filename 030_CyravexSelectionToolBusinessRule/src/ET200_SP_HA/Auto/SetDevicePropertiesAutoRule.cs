/*
 * Auto rule that applies default device properties to ET200_SP_HA devices through the product
 * service. When marks the rule done after filtering devices, and SetArticlePropertiesAutoRule
 * waits on that mark.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto
{
    /// <summary>
    ///     This rule sets the device properties to their default values.
    /// </summary>
    public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
    {
        public SetDevicePropertiesAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // If GetDevice yields null, the handler ends without setting any properties.
            if (null == device)
            {
                return;
            }

            RuleHelper.SetDefaultDeviceProperties(ProductService, device, null);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The result of IterateDevices is not used, so the done mark is set whenever the base
            // conditions hold.
            IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);

            MarkAsDone<SetDevicePropertiesAutoRule>();
            return true;
        }
    }
}
