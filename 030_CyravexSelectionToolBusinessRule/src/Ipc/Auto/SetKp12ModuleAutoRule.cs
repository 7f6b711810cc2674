/*
 * Runs the shared Kp12 module auto rule for extension-unit device types, but only after
 * SetRackInfosAutoRule has marked itself done. Then marks this rule done once the base work
 * completes.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;


namespace Cyravex.SelectionTool.Business.Rules.Ipc.Auto
{
    public class SetKp12ModuleAutoRule : BaseSetKp12ModuleAutoRule
    {
        private IEnumerable<string> GetDeviceTypes()
        {
            return ExtensionUnitHelper.GetDeviceTypeWithExtensionUnits();
        }

        public override void Then()
        {
            base.Then();

            this.MarkAsDone<SetKp12ModuleAutoRule>();
        }
        
        public override bool When()
        {
            if (!base.When())
                return false;

            // Rack slot data must be set first. Until then When returns false and the rule waits.
            if (!this.IsDone<SetRackInfosAutoRule>())
                return false;

            // The result is ignored, so When returns true once both checks pass.
            IterateDevices(d => GetDeviceTypes().Contains(d.DeviceTypeId));

            return true;
        }
    }
}
