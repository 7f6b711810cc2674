/*
 * Sets article properties for ET200_SP_HA devices, but only after the device-property and
 * periphery-carrier auto rules are marked done. It then filters devices by type, ignores that
 * result, marks itself done and returns true however many devices matched.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto
{
    /// <summary>
    ///     Set properties and values of current module
    /// </summary>
    public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IsDone<SetDevicePropertiesAutoRule>())
            {
                return false;
            }

            if (!IsDone<CreatePeripheryCarrierModuleAutoRule>())
            {
                return false;
            }

            IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);

            MarkAsDone<SetArticlePropertiesAutoRule>();
            return true;
        }
    }
}
