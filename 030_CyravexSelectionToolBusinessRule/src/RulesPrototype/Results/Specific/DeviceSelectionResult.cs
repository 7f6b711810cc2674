/*
 * Result for a selected device. DeviceTypeId reads through to a DeviceBusinessObject and falls
 * back to an empty string for any other associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    public class DeviceSelectionResult(IBusinessObject associatedObject) : BaseResult(associatedObject)
    {
        public string DeviceTypeId => (AssociatedObject as DeviceBusinessObject)?.DeviceTypeId ?? string.Empty;
    }
}
