/*
 * Applies the shared RFID-reader wrong-slot check to the extension-unit device types. Each
 * matching device graph is stored whole as a constraint. Then delegates the checking to
 * StepThroughDevicesWithExtensionRacks in the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;


namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class RfidReaderInWrongSlotRule : BaseRfidReaderInWrongSlotRule
    {
        protected override IEnumerable<string> GetDeviceTypes()
        {
            return ExtensionUnitHelper.GetDeviceTypeWithExtensionUnits();
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            StepThroughDevicesWithExtensionRacks();
        }

        /// <summary>
        /// base.When must pass first, and the type filter then uses the same list that
        /// GetDeviceTypes returns.
        /// </summary>
        public override bool When()
        {
            return base.When() && IterateDevices(d => GetDeviceTypes().Contains(d.DeviceTypeId));
        }
    }
}
