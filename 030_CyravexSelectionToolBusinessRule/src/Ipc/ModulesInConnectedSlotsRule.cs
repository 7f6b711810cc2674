/*
 * Applies the shared connected-slots module rule only to devices whose type is one of the
 * extension-unit types from ExtensionUnitHelper. The base check must pass before the type filter
 * runs.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;


namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class ModulesInConnectedSlotsRule : BaseModulesInConnectedSlotsRule
    {
        private IEnumerable<string> GetDeviceTypes()
        {
            return ExtensionUnitHelper.GetDeviceTypeWithExtensionUnits();
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => GetDeviceTypes().Contains(d.DeviceTypeId));
        }
    }
}
