/*
 * Result for one accessory that the rule found invalid on a device. The device goes to BaseResult,
 * and the accessory is kept so the enforcer can read its Id.
 */
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules.Results
{
    internal class InvalidAccessoryResult : BaseResult
    {
        public InvalidAccessoryResult(IArticleSelectorDevice device, Accessory accessory)
            : base(device)
        {
            Accessory = accessory;
        }

        public Accessory Accessory { get; }
    }
}
