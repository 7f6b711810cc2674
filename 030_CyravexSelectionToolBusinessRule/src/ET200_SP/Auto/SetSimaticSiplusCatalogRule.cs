using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;

using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    /// <summary>
    /// SIPLUS catalog rule for ET200_SP with a lowest allowed temperature of -30.
    /// </summary>
    public class SetSimaticSiplusCatalogRule : BaseSetSimaticSiplusCatalogRule
    {
        #region construction

        public SetSimaticSiplusCatalogRule() : base()
        {
            AllowedMinTemperature = -30;
        }

        #endregion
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

        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new RulePassedFact<SetSimaticSiplusCatalogRule>(), this);
        }

        #endregion
    }
}
