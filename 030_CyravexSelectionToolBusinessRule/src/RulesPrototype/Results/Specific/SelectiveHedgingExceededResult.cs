/*
 * Reports that a 24 V DC circuit exceeds its selective protection limits.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class SelectiveHedgingExceededResult : IResult
    {
        public SelectiveHedgingExceededResult(IDc24VoltCircuit associatedObject)
        {
            AssociatedObject = associatedObject;
            Circuit = associatedObject;
        }

        /// <summary>
        /// Holds the same circuit as AssociatedObject, but typed as IDc24VoltCircuit so callers
        /// need no cast.
        /// </summary>
        public IDc24VoltCircuit Circuit { get; }

        public IBusinessObject AssociatedObject { get;}
    }
}
