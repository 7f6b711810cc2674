namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.SelectionTool.Business.Rules.Base;

    /// <summary>
    /// Rule to check that there are enough empty slots next to a valve terminal.
    /// </summary>
    public class NotEnoughEmptySlotsForValveTerminalRule : NotEnoughEmptySlotsForValveTerminalRuleBase
    {
        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Restricts the shared valve terminal check from the base class to ET200_SP devices.
            return this.IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
