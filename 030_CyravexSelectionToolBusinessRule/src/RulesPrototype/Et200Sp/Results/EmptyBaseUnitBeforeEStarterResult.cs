/*
 * A result that carries the associated business object, through BaseResult, and the slot affected
 * by an empty base unit placed ahead of an e-starter. The slot is fixed at construction and is
 * read-only afterwards.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results
{
    public class EmptyBaseUnitBeforeEStarterResult : BaseResult
    {
        public EmptyBaseUnitBeforeEStarterResult(IBusinessObject associatedObject,
                                                 ISlot affectedSlot) : base(associatedObject)
        {
            AffectedSlot = affectedSlot;
        }

        public ISlot AffectedSlot { get; }
    }
}
