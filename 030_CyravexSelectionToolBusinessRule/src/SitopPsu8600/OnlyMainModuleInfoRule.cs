using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600
{
    using Cyravex.Business.Rules;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Rule.Fact;
    using Cyravex.SelectionTool.Business.Rules.Base;
    using Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto;

    /// <summary>
    /// Checks if there are just main modules in the device.
    /// </summary>
    public class OnlyMainModuleInfoRule : BaseDeviceRule, IAcknowledgeableRule
    {
        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlyMainModuleInfoRule"/> class.
        /// </summary>
        public OnlyMainModuleInfoRule() : base()
        {
            // This is an info finding that can be acknowledged, not an error, so it never blocks
            // the configuration.
            this.RuleType = Rule.RuleTypes.Info;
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

            // Only the first unplugged rack, the master, is inspected; modules on any further
            // racks are ignored. A device without any rack raises nothing.
            var unpluggedMaster = device.GetArticlesUnplugged<Rack>(deviceGraph)
                .FirstOrDefault();
            if (null == (Identifiable)unpluggedMaster)
            {
                return;
            }

            // All() is true for an empty sequence, so a master rack with no plugged modules is
            // also reported as holding only main modules.
            var result = unpluggedMaster.GetPluggedModules(deviceGraph).All(IsMainModule);

            if (result)
            {
                ConstraintViolations.Add(new Cyravex.Rule.RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this,
                });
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
            if (!previousRuleResults.Any())
            {
                return false;
            }
            return IterateDevices(d => "SitopPsu8600" == d.DeviceTypeId);
        }
        #endregion
    }
}
