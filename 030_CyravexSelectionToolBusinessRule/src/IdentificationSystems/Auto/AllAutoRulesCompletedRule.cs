/*
 * Gate rule that fires only after two other auto rules have recorded success in the shared fact
 * store. When looks up a passed fact for SetNetworkInterfaceAutoRule and one for
 * ChangeIoLinkDeviceNameAutoRule, and fails if either is missing. Then records its own passed
 * fact, so later rules can depend on this one alone instead of on both.
 */
using Cyravex.Business;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems;
using Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.SelectionTool.Business.Rules.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IndustrialCommunication;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Microsoft.VisualBasic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.IdentificationSystems.Auto
{
    /// <summary>
    /// Checks if all auto rules are completed
    /// </summary>
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();
            // Inserted only after base.Then has run, so this success fact appears only once the
            // rule has actually fired.
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Each check takes the first matching fact, so one passed fact is enough no matter how
            // many times the other rule inserted it.
            if (FactLocator.Resolve<IRulePassedFact<SetNetworkInterfaceAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            if (FactLocator.Resolve<IRulePassedFact<ChangeIoLinkDeviceNameAutoRule>>(this).FirstOrDefault() == null)
            {
                return false;
            }

            return true;
        }
    }
}
