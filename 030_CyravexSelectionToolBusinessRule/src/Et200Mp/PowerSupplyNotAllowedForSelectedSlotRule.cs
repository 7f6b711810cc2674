/*
 * Runs the inherited CheckSlotForPowerSupply on each device whose DeviceTypeId is "ET200_MP". It
 * adds no logic of its own beyond the device filter.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class PowerSupplyNotAllowedForSelectedSlotRule : BasePowerSupplyNotAllowedForSelectedSlotRule
    {
        protected override void OnDeviceSelected(Device device)
        {
            CheckSlotForPowerSupply(device);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => d.DeviceTypeId == "ET200_MP");
        }
    }
}
