/*
 * Reports that a device of any business-object type has no rack.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class NotExistsRackResult<T> : BaseResult where T : IBusinessObject
    {
        public T Device { get; }

        public NotExistsRackResult(T device) : base(device)
        {
            // Typed copy of the same device that is also passed to BaseResult.
            Device = device;
        }
    }
}
