using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Siplus.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200.Auto
{
    /// <summary>
    /// Siplus temperature classification from the base rule, limited to S7_1200 devices.
    /// </summary>
    public class SetTemperatureBySiplusClassificationAutoRule : SiplusRailTypeBaseAutoRule
    {
        #region Overrides of BaseDeviceRule

        /// <summary>
        /// Gets a value indicating whether the rules condition is satisfied
        /// and therefore the consequence can be executed.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Das Device im Netzwerk ist die Steuerung!
            return this.IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }

        #endregion Overrides of BaseDeviceRule
    }
}
