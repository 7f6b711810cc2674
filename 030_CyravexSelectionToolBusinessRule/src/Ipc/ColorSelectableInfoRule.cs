/*
 * Limits the inherited color-selectable info rule. When also needs IterateDevices to succeed with
 * a predicate that accepts only device types in the extension-unit list.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class ColorSelectableInfoRule : BaseColorSelectableInfoRule
    {
        public override bool When() => base.When() && IterateDevices(d => ExtensionUnitHelper.GetDeviceTypeWithExtensionUnits().Contains(d.DeviceTypeId));
    }
}
