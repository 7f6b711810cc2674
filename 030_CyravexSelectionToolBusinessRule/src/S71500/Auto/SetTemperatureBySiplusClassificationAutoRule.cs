/*
 * Applies the SIPLUS rail-type base rule to S7_1500 devices only. When requires the base checks to
 * pass before it iterates devices filtered by type id.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Siplus.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class SetTemperatureBySiplusClassificationAutoRule : SiplusRailTypeBaseAutoRule
    {
        public override bool When()
        {
            if (!base.When()) return false;
            
            return IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }
    }
}
