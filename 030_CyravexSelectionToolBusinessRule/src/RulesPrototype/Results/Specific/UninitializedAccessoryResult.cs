/*
 * Reports an accessory of a device that is not initialized, keeping both references.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class UninitializedAccessoryResult : IResult
    {
        public UninitializedAccessoryResult(IBusinessObject device, IAccessory accessory)
        {
            AssociatedObject = device;
            Accessory = accessory;
        }

        public IBusinessObject AssociatedObject { get; }

        /// <summary>
        /// Get-only, so it is fixed at construction together with AssociatedObject.
        /// </summary>
        public IAccessory Accessory { get; }
    }
}
