namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using Base;
    using Cyravex.Business.SelectionTool.Model.Helper;

    /// <summary>
    /// Rule ensures, the user can_not simply place a PowerSupply instead of CPU to slot 1 of the CPUUnit.
    /// </summary>
    public class PowerSupplyNotAllowedForSelectedSlotRule : BasePowerSupplyNotAllowedForSelectedSlotRule
    {
        /// <summary>
        /// With an active backplane bus the slot check does not apply.
        /// </summary>
        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.Device device)
        {
            if (ActiveBackplaneBusHelper.IsActiveBackplaneBusActive(device))
                return;

            this.CheckSlotForPowerSupply(device);
        }
        public override bool When()
        {
            var when = base.When();
            if (!when) return false;

            return this.IterateDevices(d => d.DeviceTypeId == "S7_1500");
        }
    }
}
