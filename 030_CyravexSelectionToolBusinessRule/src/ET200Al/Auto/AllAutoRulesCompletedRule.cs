/*
 * Acts as a gate that signals the end of the ET200 AL automatic stage. When succeeds only if the
 * base check passes and a passed fact exists for each of nine listed auto rules. Then records this
 * rule's own passed fact, so dependent rules can wait on one fact instead of checking each auto
 * rule.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.GeneralInitial;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        #region Constructors

        public AllAutoRulesCompletedRule()
        {
            RuleType = "Auto";
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Inserting this passed fact is what lets rules such as the phase current check see that
        /// the auto stage has finished.
        /// </summary>
        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // Each check returns false while its named rule has no passed fact yet, so a single
            // missing fact keeps this rule from firing.
            if (FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<ConnectSecondRackAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<RemoveInterfaceConnectionAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<RenameSlotsAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<SlotDistanceAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<DisableRackOrderAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).FirstOrDefault() == null)
                return false;

            if (FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).FirstOrDefault() == null)
                return false;
            
            return true;
        }
        #endregion
    }
}
