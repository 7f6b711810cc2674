/*
 * A result that names the business object it concerns and the slot affected by an incompatibility
 * between a basic interface module and e-starter modules. The base class holds the associated
 * object, and this class keeps the slot.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results
{
    public class BasicIMIncompatibleWithEStarterModulesResult : BaseResult
    {
        public BasicIMIncompatibleWithEStarterModulesResult(IBusinessObject associatedObject,
                                                            ISlot affectedSlot) : base(associatedObject)
        {
            AffectedSlot = affectedSlot;
        }

        public ISlot AffectedSlot { get; }
    }
}
