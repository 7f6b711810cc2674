/*
 * Result carrying an address space value and its maximum, both as values with units, for an
 * associated object. The base result keeps that object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class AddressSpaceInputExceededResult(IBusinessObject associatedObject, ValueWithUnit addressSpace, ValueWithUnit maxAddressSpace) : BaseResult(associatedObject)
    {
        public ValueWithUnit AddressSpace { get; } = addressSpace;

        public ValueWithUnit MaxAddressSpace { get; } = maxAddressSpace;
    }
}
