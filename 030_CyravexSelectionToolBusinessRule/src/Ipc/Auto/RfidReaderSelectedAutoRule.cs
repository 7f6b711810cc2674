/*
 * Applies the shared RFID-reader auto rule to the device types that take extension units. Each
 * selected device graph is stored whole as a constraint. Then hands the work to
 * StepThroughDevicesWithExtensionRacks in the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;


namespace Cyravex.SelectionTool.Business.Rules.Ipc.Auto
{
    public class RfidReaderSelectedAutoRule : BaseRfidReaderSelectedAutoRule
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

        public override bool When()
        {
            // GetDeviceTypes builds a new sequence on each predicate call, so Contains rescans the
            // six ids for every device.
            return base.When() && IterateDevices(d => GetDeviceTypes().Contains(d.DeviceTypeId));
        }
    }
}
