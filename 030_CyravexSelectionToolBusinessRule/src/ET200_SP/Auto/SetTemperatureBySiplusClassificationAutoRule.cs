using Cyravex.SelectionTool.Business.Rules.Siplus.Auto;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    /// <summary>
    /// Temperature rule by SIPLUS classification, limited to ET200_SP devices.
    /// </summary>
    public class SetTemperatureBySiplusClassificationAutoRule : SiplusRailTypeBaseAutoRule
    {
        #region IRule

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            // Da wir jetzt jede Regel nur auf bestimmte Produktbereiche anwenden lassen wollen, prüfen wir im when zunächst, ob ein passender Device-Product-Bereich vorhanden ist

            return IterateDevices(device => "ET200_SP" == device.DeviceTypeId);
        }

        #endregion
    }
}
