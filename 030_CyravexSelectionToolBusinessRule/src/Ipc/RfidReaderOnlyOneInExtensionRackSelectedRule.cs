/*
 * Raises an Error through the shared check for one RFID reader per extension rack, limited to
 * extension-unit device types. Unlike the other RFID rules here, it keeps the base
 * OnDeviceSelected, and Then delegates to StepThroughDevicesWithExtensionRacks.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;


namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class RfidReaderOnlyOneInExtensionRackSelectedRule : BaseRfidReaderOnlyOneInExtensionRackSelectedRule
    {
        public RfidReaderOnlyOneInExtensionRackSelectedRule()
        {
            RuleType = "Error";
        }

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
