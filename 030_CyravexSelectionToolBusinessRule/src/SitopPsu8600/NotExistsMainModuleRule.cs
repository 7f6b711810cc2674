using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600
{
    /// <summary>
    /// Checks if there is no main module for the devie anymore.
    /// </summary>
    public class NotExistsMainModuleRule : BaseDeviceRule
    {
        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NotExistsMainModuleRule"/> class.
        /// </summary>
        public NotExistsMainModuleRule() : base()
        {
            this.RuleType = Cyravex.Rule.RuleTypes.Error;
        }
        #endregion
        #region methods
        private bool IsMainModule(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, ArticleGroupNames.SitopPsu8600MainModule20A) ||
               ProductService.IsMemberOfArticleGroup(article.Mlfb, ArticleGroupNames.SitopPsu8600MainModule40A);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (deviceGraph is null)
            {
                return;
            }

            var device = GetDevice(deviceGraph);
            if (null == (Identifiable)device)
            {
                return;
            }

            foreach (var rack in deviceGraph.GetRacks(device))
            {
                // Extension racks carry no main module, so they are skipped; any other rack type,
                // including an empty RackType, is checked.
                if ("Extension" == rack.RackType)
                    continue;// don't check extension racks for this rule

                // Only the slot at position 0 is searched for a main module; a main module plugged
                // into any other slot does not satisfy the rule. FirstOrDefault yields null when
                // the rack has no slot 0, so a rack that reached this point must already have its
                // slots.
                var mainArticles = rack.GetSlots(deviceGraph, false)
                    .FirstOrDefault(slot => slot.SlotPositionInRack == 0)
                    .GetArticlesAll(deviceGraph, article => true).Where(IsMainModule);
                if (mainArticles.Any())
                {
                    continue;
                }

                ConstraintViolations.Add(new Cyravex.Rule.RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this
                });

                // Invalidate the condition so that all other nested rules will never be able to fire this rule again.
                base.FactLocator.Retract(device);
                // Both facts are retracted after the first violation. The loop still visits the
                // remaining racks, so a second rack without a main module adds a second violation.
                base.FactLocator.Retract(deviceGraph);
            }
        }

        /// <summary>
        /// Checks if the rule shall be executed.
        /// </summary>
        /// <returns>True if the business rule method Then() shall be executed.</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // To check this rule, the rule AllAutoRulesCompletedRule must have been fired successfully.
            var previousRuleResults = FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this);
            // Until the auto rules have filled in racks and slots, slot 0 may not exist yet, so
            // the check waits for their completion fact.
            if (!previousRuleResults.Any())
            {
                return false;
            }
            return IterateDevices(d => "SitopPsu8600" == d.DeviceTypeId);
        }
        #endregion
    }
}
