/*
 * Generic result that keeps the device as the base result's associated object and also in the
 * typed Device field, together with the ModuleMlfb string it was given.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class ClockSynchronousOnlyImResult<TDevice>(TDevice device, string moduleMlfb) 
        : BaseResult(device)
        where TDevice : IBusinessObject
    {
        public string ModuleMlfb = moduleMlfb;
        public readonly TDevice Device = device;
    }
}
