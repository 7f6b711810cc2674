using System.Linq;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    /// <summary>
    /// ET200_SP article property rule. It must follow the device property rule, because article
    /// defaults build on device defaults.
    /// </summary>
    public class SetArticlePropertiesAutoRule
        : BaseSetArticlePropertiesAutoRule
    {
        #region IRule

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            // Without a pass fact from SetDevicePropertiesAutoRule the rule does not fire, which
            // fixes the order of the two rules.
            if (false == FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).Any())
            {
                return false;
            }

            // Da wir jetzt jede Regel nur auf bestimmte Produktbereiche anwenden lassen wollen, prüfen wir im when zunächst, ob ein passender Device-Product-Bereich vorhanden ist

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new RulePassedFact<SetArticlePropertiesAutoRule>(), this);
        }

        #endregion
    }
}
