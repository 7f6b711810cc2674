/*
 * Narrows the inherited color-selectable info rule to Comfort Panel Pro devices by adding a
 * device-type filter after the base conditions.
 */
using System.Diagnostics;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;

namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro
{
    public class ColorSelectableInfoRule : BaseColorSelectableInfoRule
    {
        #region Public Instance Methods

        [DebuggerNonUserCode]
        public override bool When()
        {
            if (!base.When())
                return false;

            // The switch accepts exactly two type ids and rejects every other one, including ids
            // that differ only in case, because string patterns compare exactly.
            return IterateDevices(d => d.DeviceTypeId switch
            {
                "ComfortPanelPro" => true,
                "UnifiedComfortPanelPro" => true,
                _ => false,
            });
        }
        #endregion
    }
}
