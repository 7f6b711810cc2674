/*
 * Runs the shared check for RFID reader slots already in use on extension-unit device types. The
 * base OnDeviceSelected and RuleType are kept, and Then is delegated to
 * StepThroughDevicesWithExtensionRacks.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;


namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class RfidReaderSlotsAlreadyTakenRule : BaseRfidReaderSlotsAlreadyTakenRule
    {
        protected override IEnumerable<string> GetDeviceTypes()
        {
            return ExtensionUnitHelper.GetDeviceTypeWithExtensionUnits();
        }

        public override void Then()
        {
            StepThroughDevicesWithExtensionRacks();
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => GetDeviceTypes().Contains(d.DeviceTypeId));
        }
    }
}
