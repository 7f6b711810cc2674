using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al
{
    /// <summary>
    /// Check for a device if modules are unplugged and if yes notify the user. This doesn't account for
    /// interface modules and doesn't mean that this device is invalid.
    /// </summary>
    public class UnpluggedModulesInDeviceRule : BaseUnpluggedModulesInDeviceRule
    {
        #region Constructor

        /// <summary>
        /// Reported as a warning, so unplugged modules do not mark the device as invalid.
        /// </summary>
        public UnpluggedModulesInDeviceRule()
        {
            RuleType = "Warning";
        }

        #endregion

        #region Protected Methods

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_AL" == d.DeviceTypeId);
        }
        #endregion
    }
}
