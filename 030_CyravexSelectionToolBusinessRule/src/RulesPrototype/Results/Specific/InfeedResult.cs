/*
 * Reports whether the associated object has an infeed.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class InfeedResult : BaseResult
    {
        /// <summary>
        /// The flag is passed in by the rule, so the result can state either outcome.
        /// </summary>
        public bool HasInfeed { get; }

        public InfeedResult(IBusinessObject associatedObject, bool hasInfeed) : base(associatedObject)

        {
            HasInfeed = hasInfeed;
        }
    }
}
