/*
 * Reports that a device of any business-object type has a rack, and keeps both.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class ExistsRackResult<T>(T device, IRack rack) : BaseResult(device) where T : IBusinessObject
    {
        /// <summary>
        /// Typed copy of the same device that the primary constructor also passes to BaseResult.
        /// </summary>
        public T Device { get; } = device;
        public IRack Rack { get; } = rack;
    }
}
